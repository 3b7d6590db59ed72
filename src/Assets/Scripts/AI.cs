/*
 * Runs a computer-controlled player that makes one decision on a fixed timer. Tick asks every
 * corporation condition of the player's corporation for utilities. It averages them into a score
 * for each Decision, picks the highest, and acts through the player's Cmd methods. CommissionShow
 * and BestPlaceToScheduleShow carry out the develop and schedule choices. The devBudget field
 * links the two: it is set by a ChangeDevBudget decision and spent on each later commission.
 * InspectEvent and ChooseEventOption resolve show events for the bot by picking an option and
 * applying its effects.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Bot : MonoBehaviour
{
    /// <summary>
    /// Tick casts the index of the winning decisionMatrix slot straight to this enum, so the member
    /// order must match the slot order used there.
    /// </summary>
    enum Decision
    {
        ChangeDevBudget,
        DevelopShow,
        ScheduleShow,
        RescheduleShow,
        CancelShow,
        DoNothing
    }

    /// <summary>
    /// Indexed by the botDifficulty preference, so a higher difficulty means a shorter gap between
    /// decisions (5, 2 or 1 seconds).
    /// </summary>
    private float[] decisionIntervals = new[] { 5f, 2f, 1f };

    public Player player;
    private const float maxRandomness = 0.1f;
    private const float notWorthItUtilityCutoff = 0f;
    // how worth it is to do nothing
    private const float doNothingUtility = .1f;
    private const float valueOfUnscheduledShows = .10f;
    private const float valueOfDevBudgetDifferencePerMil = .1f;


    private float randomness;
    /// <summary>
    /// Gives a uniform value between -randomness and +randomness, both ends included.
    /// </summary>
    private float randomValue
    {
        get { return UnityEngine.Random.Range(-randomness, randomness); }
    }

    private float devBudget = .5f;
    

    void Start()
    {
        // Each bot gets its own spread, somewhere from 0 to 0.1.
        randomness = UnityEngine.Random.Range(0, maxRandomness);
        // PlayerPrefs.GetInt returns 0 when the key is missing, which picks the 5-second interval;
        // a value above 2 would fall outside decisionIntervals.
        var diff = PlayerPrefs.GetInt("botDifficulty");
        // The first Tick runs after one second, then Tick repeats on the chosen interval.
        InvokeRepeating("Tick", 1, decisionIntervals[diff]);
    }

    void Tick()
    {
        Decision[] decisionTypes = ((Decision[])Enum.GetValues(typeof(Decision)));
        // decisions that require other calculations
        // (b/c # decisions could vary based on number of scheduled shows, etc.)

        // array holds:
        // Change dev budget,
        // Develop show,
        // Schedule show,
        // Reschedule show,
        // Cancel show,
        // Do nothing contemplation

        float[] decisionMatrix = new float[decisionTypes.Length];
        List<CorporationCondition> conditions = player.corpInstance.corporation.conditions;
        List<float> rescheduleUtility = new List<float>();
        // One zeroed slot per owned show, so the per-show utilities from the conditions have a
        // starting list to merge into.
        for (int i = 0; i < player.ownedShows.Count; i++)
        {
            rescheduleUtility.Add(0);
        }
        List<float> cancelUtility = new List<float>();
        for (int i = 0; i < player.ownedShows.Count; i++)
        {
            cancelUtility.Add(0);
        }
        // evaluate all corporation conditions
        float newBudget = 0;
        // Every condition adds a suggested dev budget and a develop-show score, and its per-show
        // reschedule and cancel scores are merged in with CombineWith.
        foreach (var condition in conditions)
        {
            // calcuate best devBudget
            newBudget += condition.ChangeDevBudget(player);

            // calcuate ut of developing a show
            decisionMatrix[1] += condition.DevelopShowUt(player);

            // calcuate ut of rescheduling a show
            rescheduleUtility = rescheduleUtility.CombineWith(condition.RescheduleUt(player));

            cancelUtility = cancelUtility.CombineWith(condition.CancelShowsUt(player));
        }

        for (int i = 0; i < rescheduleUtility.Count; i++)
        {
            // The sums become averages over the conditions; with no conditions the division gives
            // NaN, and a NaN entry never wins the comparison in the selection loop.
            rescheduleUtility[i] = rescheduleUtility[i] / conditions.Count;
        }

        for (int i = 0; i < cancelUtility.Count; i++)
        {
            cancelUtility[i] = cancelUtility[i] / conditions.Count;
        }

        float average = newBudget / conditions.Count;
        // Example: conditions suggest 1.0 and 0.6, so the average is 0.8; with devBudget at 0.5
        // this scores 0.3 × 0.1 = 0.03. The budget gap must exceed 1.0 to beat the 0.1 do-nothing
        // score.
        decisionMatrix[0] = Mathf.Abs(average - devBudget) * valueOfDevBudgetDifferencePerMil;

        // a utility for not having shows in the schedule
        int numOpenSlotsInSchedule = 0;
        foreach (var show in player.ownedShows)
        {
            // Open slots are runs per week not yet scheduled. Example: a show that can run 3 times
            // with 1 scheduled adds 2, giving 0.2 here.
            numOpenSlotsInSchedule += show.timesCanRunPerWeek - show.scheduledInstances;
        }
        decisionMatrix[2] = valueOfUnscheduledShows * numOpenSlotsInSchedule;

        // get reschedule Ut
        float maxReschedule = float.NegativeInfinity;
        for (int i = 0; i < rescheduleUtility.Count; i++)
        {
            if (rescheduleUtility[i] > maxReschedule)
            {
                maxReschedule = rescheduleUtility[i];
            }
        }
        decisionMatrix[3] = maxReschedule;

        // get cancel Ut
        float maxCancel = float.NegativeInfinity;
        for (int i = 0; i < cancelUtility.Count; i++)
        {
            if (cancelUtility[i] > maxCancel)
            {
                maxCancel = cancelUtility[i];
            }
        }
        decisionMatrix[4] = maxCancel;

        // Acts as the bar the other actions must clear.
        decisionMatrix[5] = doNothingUtility;

        Decision decisionToMake = Decision.DoNothing;
        float bestDecision = float.NegativeInfinity;
        // The comparison is strict, so on a tie the earlier decision wins. One open slot (0.1)
        // ties do-nothing, and scheduling is still chosen.
        for (int i = 0; i < decisionMatrix.Length; i++)
        {
            if (decisionMatrix[i] > bestDecision)
            {
                decisionToMake = (Decision) i;
                bestDecision = decisionMatrix[i];
            }
        }

        var log = "Decision matrix is: \n";
        for (int i = 0; i < decisionMatrix.Length; i++)
        {
            log += decisionTypes[i].ToString() + ": " + decisionMatrix[i] + " ";
        }

        switch (decisionToMake)
        {
            case Decision.ChangeDevBudget:
                // Only the stored budget changes here; the money is spent later, when
                // CommissionShow runs.
                devBudget = average;
                break;
            case Decision.DevelopShow:
                CommissionShow();
                break;
            case Decision.ScheduleShow:
                // Only shows with runs left to schedule are picked from, and the length check
                // keeps RandomItem away from an empty array.
                var unscheduledShows = player.ownedShows.Where(x => x.timesCanRunPerWeek > x.scheduledInstances).ToArray();
                if (unscheduledShows.Length > 0)
                {
                    var show = unscheduledShows.RandomItem();
                    player.CmdAddShowToSchedule(show.gameObject, BestPlaceToScheduleShow(show));    
                }
                break;
            case Decision.RescheduleShow:
                // The winning slot index is used to pick from showsOnSchedule. The scheduled entry
                // is removed before its linked show is added again at the day chosen by
                // BestPlaceToScheduleShow.
                var rescheduledShow = player.showsOnSchedule[rescheduleUtility.ToArray().SelectIndexWithHighestValue()];
                Show linkedShow = rescheduledShow.linkedShow;
                player.CmdRemoveShowFromSchedule(rescheduledShow.gameObject);
                player.CmdAddShowToSchedule(linkedShow.gameObject, BestPlaceToScheduleShow(linkedShow));
                break;
            case Decision.CancelShow:
                // The slot with the highest cancel score selects from ownedShows, the same list
                // that sized cancelUtility.
                var cancelThisShow = player.ownedShows[cancelUtility.ToArray().SelectIndexWithHighestValue()];
                player.CmdCancelShow(cancelThisShow.gameObject);
                break;
            case Decision.DoNothing:
                break;
        }

    }

    /// <summary>
    /// Each condition proposes a day for the show, and RandomItem picks one of those proposals.
    /// </summary>
    int BestPlaceToScheduleShow(Show showToSchedule)
    {
        List<CorporationCondition> conditions = player.corpInstance.corporation.conditions;
        int[] days = new int[conditions.Count];
        for (int i = 0; i < conditions.Count; i++)
        {
            days[i] = conditions[i].ScheduleShow(showToSchedule, player);
        }
        return days.RandomItem();
    }

    /// <summary>
    /// Charges devBudget up front as development spending, then draws three candidate records and
    /// gives each random characteristics scaled by devBudget. Each candidate is scored by the sum
    /// of the conditions' ConsiderShows utilities plus its characteristics' aiValue. The top scorer
    /// is bought, with ties broken at random.
    /// </summary>
    void CommissionShow()
    {
        player.CmdIncrementBudget(-devBudget, Stats.CreditType.Development);

        List<int> indexes = NewShowSelection.GetRandomRecordIndexes(3);
        List<ShowRecord> records = new List<ShowRecord>();
        List<List<int>> characteristicIndexes =  new List<List<int>>();
        for (int i = 0; i < indexes.Count; i++)
        {
            ShowRecord record = Persistent.data.GetRecord(indexes[i]);
            records.Add(record);
            characteristicIndexes.Add(ShowInspector.GetRandomCharacteristicIndexes(record, devBudget, player));
        }

        List<float> utilities = new List<float>();
        for (int i = 0; i < records.Count; i++)
        {
            utilities.Add(0);
        }

        foreach (var condition in player.corpInstance.corporation.conditions)
        {
            utilities = utilities.CombineWith(condition.ConsiderShows(records));
        }

        for (int i = 0; i < records.Count; i++)
        {
            float netChar = 0;
            foreach (var charIndex in characteristicIndexes[i])
            {
                netChar += Persistent.data.GetCharacteristic(charIndex).aiValue;
            }

            utilities[i] += netChar;
        }

        // get best valued show
        float highestUt = float.NegativeInfinity;
        for (int i = 0; i < utilities.Count; i++)
        {
            if (utilities[i] > highestUt)
            {
                highestUt = utilities[i];
            }
        }

        // If every candidate scores below zero, nothing is bought, but the budget taken at the
        // start is not returned.
        if (highestUt < 0)
        {
            return;
        }

        List<ShowRecord> highestUtilityRecords = new List<ShowRecord>();
        for (int i = 0; i < utilities.Count; i++)
        {
            if (utilities[i] == highestUt)
            {
                highestUtilityRecords.Add(records[i]);
            }
        }

        // choose randomly in case of ties
        var recordToPurchase = highestUtilityRecords[UnityEngine.Random.Range(0, highestUtilityRecords.Count)];
        // The characteristic lists run parallel to records, so the chosen record's position finds
        // its characteristics.
        int index = records.IndexOf(recordToPurchase);

        player.CmdBuyShow(Persistent.data.GetRecordIndex(recordToPurchase), characteristicIndexes[index].ToArray(),
            new ShowPurchaseOptions()
            {
                developmentCost = devBudget
            });
    }

    /// <summary>
    /// Picks an option and instantiates every effect in it. Each instance's variables are set by
    /// name from varsToSetPerEffect, which is read in parallel with list by index. The effects are
    /// applied in order and destroyed, and then any chained nextEvent is resolved the same way.
    /// </summary>
    public void InspectEvent(ShowEvent showEvent, Show triggeredShow = null)
    {
        EffectsList effectsList = ChooseEventOption(showEvent);
        List<EventEffect> effectInstances = new List<EventEffect>();
        for (int i = 0; i < effectsList.list.Count; i++)
        {
            var effect = Instantiate(effectsList.list[i]);
            // Removing the Unity clone suffix makes the instance's name equal its prefab's name,
            // which GetEffectInstance relies on when matching by name.
            effect.name = effect.name.Replace("(Clone)", string.Empty);
            effect.player = player;
            var setVarsForEffect = effectsList.varsToSetPerEffect[i].vars;
            foreach (var setVar in setVarsForEffect)
            {
                effect[setVar.varName] = setVar.valueToSet;
            }
            effectInstances.Add(effect);
        }

        // want all apply sequentially on host
        foreach (var effectInstance in effectInstances)
        {
            effectInstance.OptionSelected(triggeredShow);
            Destroy(effectInstance.gameObject);
        }

        if (effectsList.nextEvent != null)
        {
            InspectEvent(effectsList.nextEvent, triggeredShow);
        }
    }

    /// <summary>
    /// The bot picks among the event's option effect lists with RandomItem; subclasses can override
    /// this choice.
    /// </summary>
    public virtual EffectsList ChooseEventOption(ShowEvent showEvent)
    {
        return showEvent.optionEffects.RandomItem();
    }

    /// <summary>
    /// Fills both out values: a corporation chosen at random among the available ones, and the
    /// indexes of its random characteristics.
    /// </summary>
    public void ChooseNewCorporation(out Corporation randomCorp, out int[] characteristicIndexes)
    {
        List<Corporation> corporations = new List<Corporation>(Persistent.data.corpCollection.corporations);
        // The flags line up with the corporation collection by index; an unavailable corporation's
        // entry becomes null before Validate runs on the list.
        var availables = Persistent.data.gameState.availableCorporations;
        for (int i = 0; i < availables.Count; i++)
        {
            if (!availables[i])
            {
                corporations[i] = null;
            }
        }

        corporations.Validate();

        randomCorp = corporations[UnityEngine.Random.Range(0, corporations.Count)];
        List<CorporationCharacteristic> characteristics = CorporationInspector.GetRandomCharacteristicsForCorp(randomCorp);
        characteristicIndexes = new int[characteristics.Count];
        for (int i = 0; i < characteristics.Count; i++)
        {
            characteristicIndexes[i] = Persistent.data.GetCorpCharIndex(characteristics[i]);
        }
    }


    /// <summary>
    /// Returns the first instance whose name equals the serialized effect's name, or null if none
    /// does.
    /// </summary>
    private EventEffect GetEffectInstance(EventEffect serializedEffect, List<EventEffect> effectInstances)
    {
        foreach (var effectInstance in effectInstances)
        {
            if (serializedEffect.name == effectInstance.name)
            {
                return effectInstance;
            }
        }
        return null;
    }
}
