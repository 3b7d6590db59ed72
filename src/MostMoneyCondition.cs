/*
 * Scores a goal of holding the highest budget across consecutive seasons, using a streak kept on
 * the component, and rates candidate shows by cost and audience appeal.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class MostMoneyCondition : CorporationCondition
{
	public int numSeasonsBeforeVictory = 3;
	int numSeasonsRunning = 0;

	public override string info
	{
		get 
		{
			return "Maintain the highest budget of all television networks for " + numSeasonsBeforeVictory + " consecutive seasons.";
		}
	}

	public override int VictoryPointsMet (Player player)
	{
		float budget = player.budget;
		// The streak grows first and is zeroed if any other player has strictly more, so ties keep
		// it. With 3 seasons required, runs of 1, 2 and 3 give 3, 6 and 10 points.
		numSeasonsRunning++;

		foreach (var entry in Persistent.data.players) 
		{
			if(entry == player)
				continue;
			if (entry.budget > budget)
				numSeasonsRunning = 0;
		}

		return numSeasonsRunning * maxVictoryPts / numSeasonsBeforeVictory;
	}

	public override List<float> ConsiderShows(List<ShowRecord> records) 
	{
		List<float> values = new List<float>();
		for (int i = 0; i < records.Count; i++) 
		{
			var record = records[i];
			float value = 0;
			// Syndication bonus minus maintenance counts in favour and purchase cost against, and
			// appeal to the lowest income group lowers the score.
			value += (record.syndicationBonus - record.maintenanceCost) * 0.1f;
			value += -0.050f * record.purchaseCost;
			value += 0.005f * record.appealUnder18;
			value += 0.015f * record.appeal18To34;
			value += 0.009f * record.appeal35To54;
			value += -0.010f * record.appealToUnder30K;
			value += 0.008f * record.appealTo30KTo50K;
			value += 0.010f * record.appealTo50KTo75K;
			value += 0.015f * record.appealTo75KPlus;
			values.Add(value);
		}

		return values;
	}
}
