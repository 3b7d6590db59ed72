/*
 * Fills a corporation panel with its name, colour, icon, description, budget, condition lines and
 * characteristic lines, and charts its advertising curves. One overload previews a corporation
 * before it is chosen and rolls random characteristics. The other shows a live instance, reusing
 * its characteristics and adding victory progress and the owning player's budget. Picked hands the
 * shown corporation and characteristics to the handler set on OnPicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CorporationInspector : MonoBehaviour 
{
	const int chartResolution = 10;

	public Text corpLabel;
	public Image corpLabelBackground;
	public Image corpIcon;
	public Text corpDesc;
	public Button chooseButton;
	public RectTransform conditionsList;
	public RectTransform characteristicsList;

	public PrefixSuffixLabel budgetLabel;
	public PrefixSuffixLabel victPointsLabel;
	public PrefixSuffixLabel conditionEntryPrefab;
	public CharacteristicDisplay characteristicEntryPrefab;

	/// <summary>
	/// Translucent black applied to the icon after the sprite is set.
	/// </summary>
	Color iconColor = new Color(0f, 0f, 0f, 0.2f);

	public Corporation currentCorp;
	List<PrefixSuffixLabel> conditionEntries = new List<PrefixSuffixLabel>();
	List<CharacteristicDisplay> characteristicEntries = new List<CharacteristicDisplay>();
	/// <summary>
	/// The characteristics currently shown, kept so Picked passes the same rolled set that was
	/// displayed.
	/// </summary>
	List<CorporationCharacteristic> characteristics = new List<CorporationCharacteristic>();

	public Action<Corporation, List<CorporationCharacteristic>> OnPicked;

	public void GenerateInspector(CorporationInstance instance) 
	{
		// The shared overload fills everything first; the lines below then overwrite the victory
		// label and the starting budget with live values.
		GenerateInspector(instance.corporation, instance);

		if(victPointsLabel)
			victPointsLabel.text = Mathf.Round(instance.victoryProgress * 100).ToString();

		foreach (var player in Persistent.data.players) 
		{
			if(player.corpInstance == instance)
				budgetLabel.text = player.budget.ToString().TruncateSignificantDigits(1);
		}
		chooseButton.gameObject.SetActive(false);
	}

	public void GenerateInspector(Corporation corporation, CorporationInstance instance = null)
	{
		corpLabel.text = corporation.corpName;
		corpLabelBackground.color = corporation.corpColor;
		corpIcon.sprite = corporation.corpImage;
		corpDesc.text = corporation.corpDescription;
		budgetLabel.text = corporation.startingBudget.ToString();
		foreach (var entry in corporation.conditions) 
		{
			PrefixSuffixLabel label = Instantiate(conditionEntryPrefab);
			label.transform.SetParent(conditionsList, false);
			label.text = entry.info;
			if(instance)
			{
				// Shows stored points as a percentage, e.g. 7 points out of 10 gives 70%.
				label.text += " (" + (entry.victoryPoints * 100f / CorporationCondition.maxVictoryPts) + "%)";
			}
			conditionEntries.Add(label);
		}
		// A live instance keeps its own characteristics; a preview rolls a fresh set each time it
		// is generated.
		if(instance)
			characteristics = instance.characteristics;
		else
			characteristics = GetRandomCharacteristicsForCorp(corporation);
		foreach (var item in characteristics) 
		{
			CharacteristicDisplay disp = Instantiate(characteristicEntryPrefab);
			disp.rectTransform.SetParent(characteristicsList, false);
			disp.nameLabel.text = item.charName;
			disp.descriptionLabel.text = item.charDescription;
			characteristicEntries.Add(disp);
		}
		corpIcon.color = iconColor;

		currentCorp = corporation;
	}

    public static List<CorporationCharacteristic> GetRandomCharacteristicsForCorp(Corporation corp)
    {
        // Starting characteristics are always kept; the pool is copied so removing picks leaves
        // the shared collection unchanged.
        List<CorporationCharacteristic> picked = new List<CorporationCharacteristic>(corp.startingCharacteristics);
        List<CorporationCharacteristic> all = new List<CorporationCharacteristic>(Persistent.data.corpCharCollection.characteristics);

        for (int i = 0; i < corp.maxRandomCharacteristics; i++)
        {
            if (all.Count == 0)
                break;
            // Rolling stops at the first miss, so with chance 0.2 the odds of at least one, two or
            // three extras are 0.2, 0.04 and 0.008.
            if (UnityEngine.Random.value > corp.chanceOfRandomCharacteristic)
                break;
            int pickIndex = UnityEngine.Random.Range(0, all.Count);
            CorporationCharacteristic selected = all[pickIndex];
            // Removing the pick means later rolls can't add the same pool entry twice.
            all.RemoveAt(pickIndex);
            picked.Add(selected);
        }

        return picked;
    }

	public void GenerateAdModifierChartByAge()
	{
		List<float> values = new List<float>();
		List<string> labels = new List<string>();
		// Ten samples at 5.5-year steps cover ages 0 to 49.5; each curve value is shown as a
		// percent above or below 1, so 1.2 plots as 20.
		float increment = 55f / chartResolution;
		for (int i = 0; i < chartResolution; i++) 
		{
			float age = increment * i;
			values.Add((currentCorp.adModifierByAge.Evaluate(age) * 100) - 100);
			labels.Add(age.ToString());
		}

		Persistent.data.chartDisplay.GenerateLineGraph("Extra value of advertising on your network (by age / percent)", labels, "Advertising by age", values);
	}

	public void GenerateAdModifierChartByIncome()
	{
		List<float> values = new List<float>();
		List<string> labels = new List<string>();
		// Same as the age chart with 7.5K steps, covering 0K to 67.5K.
		float increment = 75f / chartResolution;
		for (int i = 0; i < chartResolution; i++) 
		{
			float income = increment * i;
			values.Add((currentCorp.adModifierByIncome.Evaluate(income) * 100) - 100);
			labels.Add(income + "K");
		}

		Persistent.data.chartDisplay.GenerateLineGraph("Extra value of advertising on your network (by income / percent)", labels, "Advertising by income", values);
	}

	public void Picked()
	{
		// Needs GenerateInspector to have run and a handler assigned to OnPicked.
		OnPicked(currentCorp, characteristics);
	}
}
