/*
 * Defines a corporation goal met by keeping the budget at or above idealBudget for several seasons
 * in a row. It also gives the bot a score for each candidate show.
 */
using System.Collections.Generic;
using UnityEngine;

public class BudgetTargetCondition : CorporationCondition
{
	public int numSeasonsBeforeVictory = 3;
	public float idealBudget = 10f;
	int numSeasonsRunning = 0;

	public override string info
	{
		get
		{
			return "Reach a budget surplus of at least $" + idealBudget + "M for " + numSeasonsBeforeVictory + " consecutive seasons.";
		}
	}

	/// <summary>
	/// Each call counts as one season. Example: maxVictoryPts 10 and 3 seasons needed gives 3, 6,
	/// then 10 by integer division. Any season below target resets the streak to 0, and it keeps
	/// counting past numSeasonsBeforeVictory.
	/// </summary>
	public override int VictoryPointsMet(Player player)
	{
		float budget = player.budget;

		if (budget >= idealBudget)
		{
			numSeasonsRunning++;
		}
		else
		{
			numSeasonsRunning = 0;
		}

		print("Budget target condition satisfied by " + (numSeasonsRunning * maxVictoryPts / numSeasonsBeforeVictory) + " points");
		return numSeasonsRunning * maxVictoryPts / numSeasonsBeforeVictory;
	}

	/// <summary>
	/// Returns one score per record, in the same order, so CommissionShow can add them to other
	/// conditions' scores by index. The score is a weighted sum of profit terms and audience
	/// appeal; purchase cost and under-30K appeal lower it.
	/// </summary>
	public override List<float> ConsiderShows(List<ShowRecord> records)
	{
		List<float> utilities = new List<float>();
		for (int i = 0; i < records.Count; i++)
		{
			var record = records[i];
			float utility = 0;
			utility += (record.syndicationBonus - record.maintenanceCost) * .1f;
			utility += -.05f * record.purchaseCost;
			utility += .005f * record.appealUnder18;
			utility += .015f * record.appeal18To34;
			utility += .009f * record.appeal35To54;
			utility += -.01f * record.appealToUnder30K;
			utility += .008f * record.appealTo30KTo50K;
			utility += .01f * record.appealTo50KTo75K;
			utility += .015f * record.appealTo75KPlus;
			utilities.Add(utility);
		}
		return utilities;
	}
} 
