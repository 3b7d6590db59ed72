/*
 * Each day, pays a random amount times the number of players in deficit, the owner included. The
 * seasonal payout and season limit come unchanged from GradualIncomeCorp.
 */
using System;
using UnityEngine;

public class EvilIncomeCorp : GradualIncomeCorp
{
	public override void OnDayStarted(int day, Player player)
	{
		int indebtedPlayers = 0;
		foreach (Player p in Persistent.data.players)
		{
			if(p.budget < 0)
			{
				indebtedPlayers++;
			}
		}

		float value = UnityEngine.Random.Range(incomePerDayMin, incomePerDayMax);
		player.CmdIncrementBudget(value * indebtedPlayers, Stats.CreditType.Investment);
	}
}
