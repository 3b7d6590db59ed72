/*
 * Fills a show detail panel from a ShowRecord plus a private copy of characteristic indexes,
 * folding each characteristic's modifiers into season cost, syndication bonus, fatigue threshold
 * and purchase cost. FillFields(Show) is the entry for an existing show: it copies that show's
 * characteristics and then runs FillFields(int), which also builds the purchase options and spawns
 * characteristic displays when those fields are assigned. ShowPurchased and ShowCanceled hand
 * results back through the OnPicked and OnCanceled delegates. The chart methods turn the inspected
 * show's per-showing ratings into demographic shares for the shared chart display, so they need a
 * show set by FillFields(Show).
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ShowInspector : MonoBehaviour {

	public PrefixSuffixLabel devCostField;

	// Animation
	public RectTransform rectTransform;

	// Passes back purchase selections to original popup
	public Action<int, int[], ShowPurchaseOptions> OnPicked;

	// Option to exit when a show has been developed
	public Action<Show> OnCanceled;

	// Labels for surfacing stuff
	public Image nameBackground;

	public PrefixSuffixLabel nameLabel;
	public PrefixSuffixLabel descriptionLabel;
	public PrefixSuffixLabel genreLabel;
	public PrefixSuffixLabel lengthLabel;
	public PrefixSuffixLabel initialCostLabel;
	public PrefixSuffixLabel seasonCostLabel;
	public PrefixSuffixLabel syndicationBonusLabel;
	public PrefixSuffixLabel productionRateLabel;
	public PrefixSuffixLabel criticalReception;

	//Characteristics
	public CharacteristicDisplay charDisplayPrefab;
	public RectTransform charPanel;
	public Button cancelButton;
	/// <summary>
	/// Indexes into the persistent characteristic list; FillFields(int) reads this, so it must be
	/// filled before that call.
	/// </summary>
	public List<int> characteristics = new List<int>(0);

	// The final purchase cost of what we're inspecting
	private ShowPurchaseOptions purchaseOptions;
	private float focusGroupModifier;

	// If we're looking at somebody else's show
	private Show show;
	/// <summary>
	/// Stays -1 until FillFields(int) runs; it is the index ShowPurchased reports.
	/// </summary>
	private int recordIndex = -1;

	// Breaks down an existing netid show into current stats
	public void FillFields(Show show) {
		// Kept so ShowCanceled and the chart methods can reach the inspected show.
		this.show = show;
		// Copy these instead of referencing that list, so they don't change anything for the actual show on screen
		characteristics = new List<int>();
		for(int i = 0; i < show.characteristics.Count; i++) {
			characteristics.Add(show.characteristics[i]);
		}

		// Runs the record-based fill after the copy so the derived values use this show's
		// characteristics.
		FillFields(Persistent.data.GetRecordIndex(show.record));

		// Take the most up to date reviews of the show
		if(criticalReception) {
			if(show.seasonsOnAir > 0) {
				// Rounds to the nearest half: 3.7 becomes 7.4, then 7, then 3.5.
				criticalReception.text = (Mathf.Round(show.criticalReception * 2) / 2).ToString();
			} else {
				criticalReception.text = "N/A";
			}
		}

		// If there's nothing to revert to, don't let them cancel
		if(!show.isMine && cancelButton) cancelButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Looks up the record by index; any label left unassigned is skipped, so one panel can show a
	/// subset of fields.
	/// </summary>
	public void FillFields(int showIndex) {
		ShowRecord record = Persistent.data.GetRecord(showIndex);

		if(nameLabel) nameLabel.text = record.name;
		if(nameBackground) nameBackground.color = Persistent.data.LookupColorForShow(record.type);
		if(descriptionLabel) descriptionLabel.text = record.description;
		// The duration is shown multiplied by 30, so 2 displays as 60.
		if(lengthLabel) lengthLabel.text = (record.duration * 30).ToString();
		if(genreLabel) genreLabel.text = record.genre;
		if(seasonCostLabel) {
			// Modifiers multiply: a maintenance cost of 10 with mods 1.5 and 0.8 shows 12.
			float seasonCost = record.maintenanceCost;
			foreach(int i in characteristics) {
				seasonCost *= Persistent.data.GetCharacteristic(i).maintenanceCostMod;
			}
			seasonCostLabel.text = seasonCost.ToString();
		}
		if(syndicationBonusLabel) {
			float syndieBonus = record.syndicationBonus;
			foreach(int i in characteristics) {
				syndieBonus *= Persistent.data.GetCharacteristic(i).syndicationBonusMod;
			}
			syndicationBonusLabel.text = syndieBonus.ToString();
		}
		if(productionRateLabel) {
			int fatigueThreshold = record.fatigueThreshold;
			foreach(int i in characteristics) {
				// Threshold mods add rather than multiply: 4 with mods +1 and -2 shows 3.
				fatigueThreshold += Persistent.data.GetCharacteristic(i).fatigueThresholdMod;
			}
			productionRateLabel.text = fatigueThreshold.ToString();
		}

		recordIndex = showIndex;

		if(initialCostLabel) {
			float newCost = record.purchaseCost;
			foreach(int i in characteristics) {
				ShowCharacteristic toAdd = Persistent.data.GetCharacteristic(i);
				// Every characteristic adds its flat purchaseCostMod before the type check.
				newCost += toAdd.purchaseCostMod;

				if(toAdd.MatchesType(record.type)) {	// If it's a type we're looking for
					if(toAdd.costModByGenre.Count <= 0) continue;	// if we're not looking for a genre either, then add the mod if we're correct
					// The extra is indexed by the record type's enum value; a purchase cost of
					// 100, a flat mod of 5 and an entry of 10 at that index give 115.
					newCost += toAdd.costModByGenre[(int)record.type];	// A not-none show will still add characteristics that are not set on
				}	// a genre gets an extra cost modifier; mostly to make those characteristics not suck to get for the show attached
			}
			initialCostLabel.text = newCost.ToString();
		}

		if(devCostField) {
			// The development cost is read back from the field's text, so the field must hold a
			// number.
			float devCost = float.Parse(devCostField.text);
			// A record minimum of 10 against 20 entered and a bonus of 1 gives 0.5.
			focusGroupModifier = record.developmentCostMin / devCost * Player.local.overdevelopmentBonus;
			purchaseOptions = new ShowPurchaseOptions() {developmentCost = devCost};
		}

		// Characteristics to surface
		if(charPanel) {
			// Adds one display per characteristic under charPanel, in list order.
			DisplayCharacteristics();
		}
	}

	/// <summary>
	/// Appends to the current characteristics rather than replacing them.
	/// </summary>
	public void RandomizeStartingCharacteristics(ShowRecord sourceRecord, float developmentSpent) {
		List<int> newRandomizedCharacteristics = GetRandomCharacteristicIndexes(sourceRecord, developmentSpent, Player.local);
		for(int i = 0; i < newRandomizedCharacteristics.Count; i++) {
			characteristics.Add(newRandomizedCharacteristics[i]);
		}
	}

	/// <summary>
	/// Builds a pool of characteristics that this development budget can produce, then makes
	/// Show.maxCharacteristics rolls. Each roll that passes the player's chance draws one entry
	/// from the pool and removes it, so no index repeats and the result holds anywhere from zero up
	/// to that many entries.
	/// </summary>
	public static List<int> GetRandomCharacteristicIndexes(ShowRecord sourceRecord, float developmentSpent, Player player) {
		List<int> retVal = new List<int>();

		// Filtering works on this copy while the loop walks the original records, so removals
		// never disturb the enumeration.
		List<ShowCharacteristic> relevantCharacteristics = new List<ShowCharacteristic>(Persistent.data.allShowCharacteristics.records);
		foreach(ShowCharacteristic c in Persistent.data.allShowCharacteristics.records) {
			if(c.excludeFromDevelopment) {
				relevantCharacteristics.Remove(c);
				continue;
			}
			if(c.developmentCostMin > developmentSpent) {
				relevantCharacteristics.Remove(c);
				continue;
			}
			// A characteristic tagged with Show.Type.none fits any record type.
			if(!c.types.Contains(sourceRecord.type) && !c.types.Contains(Show.Type.none)) {
				relevantCharacteristics.Remove(c);
				continue;
			}
		}

		for(int i = 0; i < Show.maxCharacteristics; i++) {
			// Random.value lies in 0..1, so a chance of 1 passes every roll and 0.4 passes about
			// 40% of them.
			if(UnityEngine.Random.value > player.chanceForShowToDevelopCharacteristic) continue;
			// Stops early once the pool is empty, since later rolls could add nothing.
			if(relevantCharacteristics.Count == 0) break;
			int randomIndex = UnityEngine.Random.Range(0, relevantCharacteristics.Count);
			// Converts back to an index into the persistent list, which is what characteristics
			// stores.
			retVal.Add(Persistent.data.GetCharacteristicIndex(relevantCharacteristics[randomIndex]));
			relevantCharacteristics.RemoveAt(randomIndex);
		}

		return retVal;
	}


	// Puts in the show panel all the characteristics
	private void DisplayCharacteristics() {
		// Each call instantiates new displays; SetParent with false keeps the prefab's local
		// layout rather than its world position.
		for(int i = 0; i < characteristics.Count; i++) {
			CharacteristicDisplay display = GameObject.Instantiate(charDisplayPrefab);
			display.rectTransform.SetParent(charPanel, false);
			display.nameLabel.text = Persistent.data.GetCharacteristic(characteristics[i]).name;
			display.descriptionLabel.text = Persistent.data.GetCharacteristic(characteristics[i]).description;
		}
	}

	public void ShowPurchased() {
		// characteristics.ToArray() gives the receiver its own array, so later edits here don't
		// reach it.
		OnPicked(recordIndex, characteristics.ToArray(), purchaseOptions);
	}

	public void ShowCanceled() {
		// Does nothing when no show was given, for example when only FillFields(int) was used.
		if(show)
			OnCanceled(show);
	}



	/// <summary>
	/// Each entry in the show's avgRatings becomes a point labelled Showing 1, Showing 2 and so on.
	/// A bracket's share is that showing's rating over the matching total, so 200 of 800 gives
	/// 0.25.
	/// </summary>
	public void ChartShareByAge() {
		List<string> keys = new List<string>();
		List<float> under18Shares 		= new List<float>();
		List<float> age18To34Shares 	= new List<float>();
		List<float> age35To55Shares 	= new List<float>();
		List<float> age55PlusShares 	= new List<float>();

		if(show.avgRatings.Count > 0) {
			for(int i = 0; i < show.avgRatings.Count; i++) {
				keys.Add("Showing " + (i + 1));

				// The cast keeps the division in floating point, so a zero total yields infinity
				// or NaN rather than an exception.
				under18Shares.Add((float)show.avgRatings[i].ratingsUnder18 / show.totalRatings[i].ratingsUnder18);
				age18To34Shares.Add((float)show.avgRatings[i].ratings18To34 / show.totalRatings[i].ratings18To34);
				age35To55Shares.Add((float)show.avgRatings[i].ratings35To55 / show.totalRatings[i].ratings35To55);
				age55PlusShares.Add((float)show.avgRatings[i].ratings55Plus / show.totalRatings[i].ratings55Plus);
			}
		}

		List<string> lineNames = new List<string>() {
			"Share Under 18", "Share 18 to 34", "Share 35 to 55", "Share 55 Plus"
	    };

		// The series order must match lineNames so each list gets the right legend.
		List<List<float>> values = new List<List<float>>();
		values.Add(under18Shares);
		values.Add(age18To34Shares);
		values.Add(age35To55Shares);
		values.Add(age55PlusShares);

		Persistent.data.chartDisplay.GenerateLineGraph("Viewers for past " + 5 + " showings by age", keys, lineNames, values);
	}

	/// <summary>
	/// Same share calculation as ChartShareByAge, over four income brackets.
	/// </summary>
	public void ChartShareByIncome() {
		List<string> keys = new List<string>();
		List<float> under30KShares 		= new List<float>();
		List<float> income30To50KShares = new List<float>();
		List<float> income50To75KShares = new List<float>();
		List<float> income75KPlusShares = new List<float>();

		if(show.avgRatings.Count > 0) {
			for(int i = 0; i < show.avgRatings.Count; i++) {
				keys.Add("Showing " + (i + 1));

				under30KShares.Add((float)show.avgRatings[i].ratingsUnder30K / show.totalRatings[i].ratingsUnder30K);
				income30To50KShares.Add((float)show.avgRatings[i].ratings30To50K / show.totalRatings[i].ratings30To50K);
				income50To75KShares.Add((float)show.avgRatings[i].ratings50To75K / show.totalRatings[i].ratings50To75K);
				income75KPlusShares.Add((float)show.avgRatings[i].ratings75KPlus / show.totalRatings[i].ratings75KPlus);
			}
		}

		List<string> lineNames = new List<string>() {
			"Share Under 30K", "Share 30 to 50K", "Share 50 to 75K", "Share 75K Plus"
		};

		List<List<float>> values = new List<List<float>>();
		values.Add(under30KShares);
		values.Add(income30To50KShares);
		values.Add(income50To75KShares);
		values.Add(income75KPlusShares);

		Persistent.data.chartDisplay.GenerateLineGraph("Viewers for past " + 5 + " showings by income", keys, lineNames, values);
	}

	/// <summary>
	/// Two series, men and women, with the same per-showing share.
	/// </summary>
	public void ChartShareByGender() {
		List<string> keys = new List<string>();
		List<float> menShares 	= new List<float>();
		List<float> womenShares = new List<float>();

		if(show.avgRatings.Count > 0) {
			for(int i = 0; i < show.avgRatings.Count; i++) {
				keys.Add("Showing " + (i + 1));

				menShares.Add((float)show.avgRatings[i].ratingsWithMen / show.totalRatings[i].ratingsWithMen);
				womenShares.Add((float)show.avgRatings[i].ratingsWithWomen / show.totalRatings[i].ratingsWithWomen);
			}
		}

		List<string> lineNames = new List<string>() {
			"Share Among Men", "Share Among Women"
		};

		List<List<float>> values = new List<List<float>>();
		values.Add(menShares);
		values.Add(womenShares);

		Persistent.data.chartDisplay.GenerateLineGraph("Viewers for past " + 5 + " showings by gender", keys, lineNames, values);
	}

	public void ChartShareByPolitics() {
		List<string> keys = new List<string>();
		List<float> conservativeShares 	= new List<float>();
		List<float> liberalShares 		= new List<float>();

		if(show.avgRatings.Count > 0) {
			for(int i = 0; i < show.avgRatings.Count; i++) {
				keys.Add("Showing " + (i + 1));

				// Logs both raw values for each showing before computing the shares.
				print("Avg ratings cons = " + show.avgRatings[i].ratingsWithConservatives + " Total ratings cons = " + show.totalRatings[i].ratingsWithConservatives);
				print("Avg ratings libs = " + show.avgRatings[i].ratingsWithLiberals + " Total ratings libs = " + show.totalRatings[i].ratingsWithLiberals);

				conservativeShares.Add((float)show.avgRatings[i].ratingsWithConservatives / show.totalRatings[i].ratingsWithConservatives);
				liberalShares.Add((float)show.avgRatings[i].ratingsWithLiberals / show.totalRatings[i].ratingsWithLiberals);
			}
		}

		List<string> lineNames = new List<string>() {
			"Share Right Learning", "Share Left Leaning"
		};

		List<List<float>> values = new List<List<float>>();
		values.Add(conservativeShares);
		values.Add(liberalShares);

		Persistent.data.chartDisplay.GenerateLineGraph("Viewers for past " + 5 + " showings by politics", keys, lineNames, values);
	}

	/// <summary>
	/// Three education series, built the same way as the other charts.
	/// </summary>
	public void ChartShareByEducation() {
		List<string> keys = new List<string>();
		List<float> generalEdShares 	= new List<float>();
		List<float> undergradShares 	= new List<float>();
		List<float> gradShares 			= new List<float>();

		if(show.avgRatings.Count > 0) {
			for(int i = 0; i < show.avgRatings.Count; i++) {
				keys.Add("Showing " + (i + 1));

				generalEdShares.Add((float)show.avgRatings[i].ratingsWithGeneralEd / show.totalRatings[i].ratingsWithGeneralEd);
				undergradShares.Add((float)show.avgRatings[i].ratingsWithUndergrads / show.totalRatings[i].ratingsWithUndergrads);
				gradShares.Add((float)show.avgRatings[i].ratingsWithGrads / show.totalRatings[i].ratingsWithGrads);
			}
		}

		List<string> lineNames = new List<string>() {
			"Share No Higher Ed", "Share < 4 Years Higher Ed", "Share 4+ Years Higher Ed"
		};

		List<List<float>> values = new List<List<float>>();
		values.Add(generalEdShares);
		values.Add(undergradShares);
		values.Add(gradShares);

		Persistent.data.chartDisplay.GenerateLineGraph("Viewers for past " + 5 + " showings by education", keys, lineNames, values);
	}

}
