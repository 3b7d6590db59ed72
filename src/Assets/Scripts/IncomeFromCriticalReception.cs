/*
 * Pays press income scaled by how many owned shows have criticalReception strictly above
 * numStarsRequired. It reuses GradualIncomeCorp's ranges and season limit.
 */
using UnityEngine;

public class IncomeFromCriticalReception : GradualIncomeCorp
{
	public float numStarsRequired = 4.5f;

	public override void OnDayStarted(int day, Player player)
	{
		float value = UnityEngine.Random.Range(incomePerDayMin, incomePerDayMax);
		// Example: 3 qualifying shows at a daily value of 0.2 pay 0.6; with none, the increment is
		// 0.
		player.CmdIncrementBudget(value * QualifiedShows(player), Stats.CreditType.Press);
	}

	public override void OnSeasonStarted(Player player)
	{
		float value = UnityEngine.Random.Range(incomePerSeasonMin, incomePerSeasonMax);
		player.CmdIncrementBudget(value * QualifiedShows(player), Stats.CreditType.Press);

		// The counter advances only when a limit is set, because && stops before ++ when
		// maxSeasons is −1.
		if (maxSeasons > -1 && ++numSeasons >= maxSeasons)
			player.corpInstance.RemoveCharacteristic(this);
	}

	private int QualifiedShows(Player player)
	{
		int qShows = 0;
		foreach (Show show in player.ownedShows)
		{
			if (show.criticalReception > numStarsRequired)
			{
				qShows++;
			}
		}

		return qShows;
	}
}
