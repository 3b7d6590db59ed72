/*
 * Tracks one player's ratings and money history from events rather than by polling. Logged ratings
 * and budget changes collect in running lists. DayStarted folds today's lists into per-weekday
 * histories capped at historyLength. NewSeasonStarted folds the season's lists into per-season
 * averages and sums, then resets them. Report labels are rewritten as values change. Start must
 * run before any event arrives, because it allocates the per-day list arrays and seeds
 * expensesByType. The handlers are unsubscribed in OnDisable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public class Stats : NetworkBehaviour
{
    /// <summary>
    /// This is how many entries each per-weekday history keeps before the oldest is dropped.
    /// </summary>
    public const int historyLength = 5;

    public enum CreditType
    {
        Development = 0,
        Maintenance = 1,
        Fines = 2,
        Commission = 3,
        Syndication = 4,
        Advertising = 5,
        Investment = 6,
        Press = 7,
        Other = 8
    }

    public Player thisPlayer;

    [SyncVar]
    public int numTimesFinedByFcc;

    // Revenue and ratings
    public List<Ratings> ratingsThisSeason = new List<Ratings>();
    public List<Ratings> avgRatings = new List<Ratings>();
    public List<Ratings> totalRatingsThisSeason = new List<Ratings>();
    public List<Ratings> avgTotalRatings = new List<Ratings>();
    
    // Short-term storage data--keep running lists going so the player can retroactively check advertising rates and ratings.
    public List<Ratings> runningRatingsToday = new List<Ratings>();
    public List<Ratings> runningTotalRatingsToday = new List<Ratings>();
    /// <summary>
    /// The seven weekday slots are arrays whose lists are only created in Start.
    /// </summary>
    public List<Ratings>[] ratingsPerDay = new List<Ratings>[7];
    public List<Ratings>[] totalRatingsPerDay = new List<Ratings>[7];
    public List<float> runningIncomeToday = new List<float>();

    // Finance data
    public List<float> runningIncomeThisSeason = new List<float>();
    public List<float> runningExpensesThisSeason = new List<float>();
    public List<float> incomePerSeason = new List<float>();
    public List<float> expensesPerSeason = new List<float>();
    public List<float> maintenanceCosts = new List<float>();
    public List<float> syndicationRevenue = new List<float>();
    public List<float> developmentCosts = new List<float>();

    // Advertising
    public List<float>[] advertisingPerDay = new List<float>[7];
    
    public float lastTimePurchasedShow = 0;

    /// <summary>
    /// These hold the best and worst raw ratings this season. With these starting extremes, the
    /// first logged value becomes the lowest, and any positive value replaces the highest.
    /// </summary>
    private ushort highestRatings = 0;

    private ushort lowestRatings = ushort.MaxValue;

    public Dictionary<CreditType, float> expensesByType = new Dictionary<CreditType, float>();

    /// <summary>
    /// This starts at 0, so the first BudgetChanged treats the whole starting budget as income: a
    /// starting budget of 10 becomes an income entry of 10.
    /// </summary>
    private float previousBudget;

    private GenerateReport report;

    // Use this for initialization
    void Start () {
        for (int i = 0; i < advertisingPerDay.Length; i++)
        {
            advertisingPerDay[i] = new List<float>();
        }

        for (int i = 0; i < ratingsPerDay.Length; i++)
        {
            ratingsPerDay[i] = new List<Ratings>();
        }

        for (int i = 0; i < totalRatingsPerDay.Length; i++)
        {
            totalRatingsPerDay[i] = new List<Ratings>();
        }

        ResetExpenseDistribution();

        // Each subscription made here is removed in OnDisable.
        Needle.DayStarted += DayStarted;
        Needle.NewSeasonStarted += NewSeasonStarted;
        thisPlayer.BudgetChangedEvent += BudgetChanged;
        thisPlayer.RatingsLoggedEvent += LogRatings;

        report = Persistent.data.chartDisplay;
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        // The fine event is subscribed only on the server, so numTimesFinedByFcc is counted there
        // and, being a SyncVar, is sent on to clients.
        FCCFineOption.FccFinedEvent += FccFined;
    }

    public void LogRatings(Ratings deliveredRatings)
    {
        ratingsThisSeason.Add(deliveredRatings);
        // Each delivered entry is paired with the needle's current ratings at the moment of
        // logging.
        totalRatingsThisSeason.Add(Persistent.data.needle.currentRatings);

        runningRatingsToday.Add(deliveredRatings);
        runningTotalRatingsToday.Add(Persistent.data.needle.currentRatings);

        Show current = null;

        var shows = Persistent.data.GetAllShowsOnAir();

        // A show is picked only when this is the local player's stats. If several on-air shows
        // match, the last one wins.
        foreach (var show in shows)
        {
            if (show.isMine && thisPlayer.isLocalPlayer)
            {
                current = show;
            }
        }

        if (current)
        {
            // The label change only happens when a show was picked above, so other players' stats
            // never touch the report labels.
            if (deliveredRatings.rawRatings > highestRatings)
            {
                highestRatings = deliveredRatings.rawRatings;
                report.highestRatedShowLabel.text = current.showName;
            }

            if (deliveredRatings.rawRatings < lowestRatings)
            {
                lowestRatings = deliveredRatings.rawRatings;
                report.lowestRatedShowLabel.text = current.showName;
            }                
        }
    }

    public void DayStarted(int dayOfTheWeek)
    {
        // Maps 1–7 to indexes 0–6, any value above 7 to 0, and 0 to 6.
        int dayIndex = dayOfTheWeek - 1;
        
        if(dayIndex > 6)
        {
            dayIndex = 0;
        }

        if(dayIndex == -1)
        {
            dayIndex = 6;
        }
        
        // The day's figure is the mean of its income increments, or 0 when there were none. For
        // example, increments of 2 and 4 record 3.
        advertisingPerDay[dayIndex].Add(runningIncomeToday.DefaultIfEmpty().Average());

        // Each weekday keeps at most historyLength entries, and the oldest is dropped first.
        if(advertisingPerDay[dayIndex].Count > Stats.historyLength)
        {
            advertisingPerDay[dayIndex].RemoveAt(0);
        }

        ratingsPerDay[dayIndex].Add(Ratings.GetAverage(runningRatingsToday));

        if(ratingsPerDay[dayIndex].Count > historyLength)
        {
            ratingsPerDay[dayIndex].RemoveAt(0);
        }

        totalRatingsPerDay[dayIndex].Add(Ratings.GetAverage(runningTotalRatingsToday));

        if (totalRatingsPerDay[dayIndex].Count > historyLength)
        {
            totalRatingsPerDay[dayIndex].RemoveAt(0);
        }

        // Clearing after the fold means the next day's running lists start empty.
        runningIncomeToday.Clear();
        runningRatingsToday.Clear();
        runningTotalRatingsToday.Clear();
        
    }

    public void NewSeasonStarted()
    {
        // Season ratings are averaged, while season income and expenses are summed.
        avgRatings.Add(Ratings.GetAverage(ratingsThisSeason));
        avgTotalRatings.Add(Ratings.GetAverage(totalRatingsThisSeason));

        incomePerSeason.Add(runningIncomeThisSeason.Sum());
        expensesPerSeason.Add(runningExpensesThisSeason.Sum());

        ratingsThisSeason.Clear();
        totalRatingsThisSeason.Clear();
        runningIncomeThisSeason.Clear();
        runningExpensesThisSeason.Clear();

        // Reset high and low ratings
        highestRatings = 0;
        lowestRatings = ushort.MaxValue;

        // Labels go back to their empty-season text, matching the reset extremes and cleared
        // lists.
        report.highestRatedShowLabel.text = "N/A";
        report.lowestRatedShowLabel.text = "N/A";
        report.expPerSeasonLabel.text = "0";
        report.incPerSeasonLabel.text = "0";

        ResetExpenseDistribution();
    }        

    public void BudgetChanged(float toBudget, CreditType spendingType)
    {
        // Only the change since the last call matters. A move from 100 to 92 gives -8, which is
        // recorded as 8 of expenses and no income. An unchanged budget adds to neither list.
        float difference = toBudget - previousBudget;

        if (previousBudget < toBudget)
        {
            runningIncomeThisSeason.Add(difference);
            runningIncomeToday.Add(difference);
            report.incPerSeasonLabel.text = System.Math.Round(runningIncomeThisSeason.Sum(), 2).ToString();
        }

        if (previousBudget > toBudget)
        {
            runningExpensesThisSeason.Add(Mathf.Abs(difference));
            report.expPerSeasonLabel.text = System.Math.Round(runningExpensesThisSeason.Sum(), 2).ToString();
        }

        if(spendingType == CreditType.Development)
        {
            // Development cost records the size of the change whatever its sign, and keeps the
            // last seven for the average.
            developmentCosts.Add(Mathf.Abs(difference));

            if(developmentCosts.Count > 7)
            {
                developmentCosts.RemoveAt(0);
            }

            report.avgDevelopmentLabel.text = System.Math.Round(developmentCosts.Average(),2).ToString();
        }

        if (spendingType == CreditType.Syndication || spendingType == CreditType.Maintenance)
        {
            // Positive changes count as syndication revenue. Zero or negative changes count as
            // maintenance costs, even when tagged Syndication.
            if(difference > 0)
            {
                syndicationRevenue.Add(difference);

                if (syndicationRevenue.Count > 7)
                {
                    syndicationRevenue.RemoveAt(0);
                }

                report.syndicationLabel.text = System.Math.Round(syndicationRevenue.Average(),2).ToString();
            }
            else
            {
                maintenanceCosts.Add(Mathf.Abs(difference));

                if (maintenanceCosts.Count > 7)
                {
                    maintenanceCosts.RemoveAt(0);
                }

                report.maintenanceLabel.text = System.Math.Round(maintenanceCosts.Average(),2).ToString();
            }
        }

        // Affect changes to spending distribution categories as long as this is one of the tracked expense types.
        if(spendingType < CreditType.Syndication)
        {
            // Only Development, Maintenance, Fines and Commission pass the check above. These are
            // exactly the keys seeded in ResetExpenseDistribution, so the indexer always finds its
            // key.
            expensesByType[spendingType] += Mathf.Abs(difference);
        }

        previousBudget = toBudget;
    }

    public void FccFined(Show finedForShow)
    {
        // If I was fined then log it.
        if(finedForShow.ownerId == thisPlayer.netId)
        {
            // ownerId is compared with this player's network identity, so each Stats counts only
            // its own player's fines.
            numTimesFinedByFcc++;
        }
    }

    // Reset the dictionary of expenses held by the player.
    void ResetExpenseDistribution()
    {
        // The dictionary is replaced rather than cleared, so any reference taken to the old
        // dictionary keeps the previous season's totals.
        expensesByType = new Dictionary<CreditType, float>();

        expensesByType.Add(CreditType.Development, 0);
        expensesByType.Add(CreditType.Maintenance, 0);
        expensesByType.Add(CreditType.Fines, 0);
        expensesByType.Add(CreditType.Commission, 0);
    }

    private void OnDisable()
    {
        Needle.DayStarted -= DayStarted;
        Needle.NewSeasonStarted -= NewSeasonStarted;
        thisPlayer.BudgetChangedEvent -= BudgetChanged;
        thisPlayer.RatingsLoggedEvent -= LogRatings;

        // Removing the fine handler does nothing on clients, where it was never added.
        FCCFineOption.FccFinedEvent -= FccFined;
    }
}
