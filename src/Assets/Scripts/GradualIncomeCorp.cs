/*
 * Adds random investment income to the player's budget each day and each season. If maxSeasons is
 * set, the modifier removes itself after that many seasonal payouts.
 */
using System;
using UnityEngine;

public class GradualIncomeCorp : CorporationCharacteristic
{
	public float incomePerDayMin;
	public float incomePerDayMax;
	public float incomePerSeasonMin;
	public float incomePerSeasonMax;
	/// <summary>
	/// −1 means no limit, and the season counter is then never advanced.
	/// </summary>
	public int maxSeasons = -1;
	protected int numSeasons = 0;

	public override void OnDayStarted(int day, Player player)
	{
		float value = UnityEngine.Random.Range(incomePerDayMin, incomePerDayMax);
		player.CmdIncrementBudget(value, Stats.CreditType.Investment);
	}

	public override void OnSeasonStarted(Player player)
	{
		float value = UnityEngine.Random.Range(incomePerSeasonMin, incomePerSeasonMax);
		player.CmdIncrementBudget(value, Stats.CreditType.Investment);

		// Example: maxSeasons 2 pays on two season starts and removes itself during the second,
		// after that season's payment.
		if (maxSeasons > -1)
		{
			numSeasons++;
			if (numSeasons >= maxSeasons)
			{
				player.corpInstance.RemoveCharacteristic(this);
			}
		}
	}
}
