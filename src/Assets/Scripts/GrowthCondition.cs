/*
 * Sets a goal of growing both budget and owned-show count by more than growthPerSeason percent for
 * consecutive seasons. The previous values are kept between calls as the baseline.
 */
using UnityEngine;

public class GrowthCondition : CorporationCondition
{
	public int numSeasonsBeforeVictory = 3;
	public int growthPerSeason = 10;
	int numSeasonsRunning = 0;
	float prevBudget;
	int prevShowCount;

	public override string info
	{
		get
		{
			return "Grow budget and number of scheduled shows season over season by at least " + growthPerSeason + "% for " + numSeasonsBeforeVictory + " consecutive seasons.";
		}
	}

	public override int VictoryPointsMet(Player player)
	{
		float budget = player.budget;
		int showCount = player.ownedShows.Count;

		int numGrowthMade = 0;

		// A budget of zero or less counts as no growth and resets the streak.
		if (budget > 0)
		{
			// Example: at 10 percent with a previous budget of 20, the budget must beat 22. On the
			// first call the baselines are 0, so any positive budget and at least one show count
			// as growth.
			if (prevBudget * (1 + (growthPerSeason / 100f)) < budget)
			{
				numGrowthMade++;
			}

			if (prevShowCount * (1 + (growthPerSeason / 100f)) < showCount)
			{
				numGrowthMade++;
			}
		}

		if (numGrowthMade == 2)
		{
			numSeasonsRunning++;
		}
		else
		{
			numSeasonsRunning = 0;
		}

		// The baseline moves every call, even when the streak resets.
		prevBudget = budget;
		prevShowCount = showCount;

		print("Growth condition satisfied by " + (numSeasonsRunning * maxVictoryPts / numSeasonsBeforeVictory) + " pts");
		return numSeasonsRunning * maxVictoryPts / numSeasonsBeforeVictory;
	}
}
