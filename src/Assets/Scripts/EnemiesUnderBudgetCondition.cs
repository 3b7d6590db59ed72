/*
 * Awards full points, or none, when enough of the other players have a negative budget.
 */
using System;
using UnityEngine;

public class EnemiesUnderBudgetCondition : CorporationCondition
{
	public int percentOfOtherPlayersUnderBudget;
	public override string info
	{
		get
		{
			return "Force at least " + percentOfOtherPlayersUnderBudget + " percent of other players into a budget deficit.";
		}
	}

	public override int VictoryPointsMet(Player player)
	{
		int playersUnderBudget = 0;
		if (Persistent.data.players.Count == 0) return 0;
		foreach(Player p in Persistent.data.players)
		{
			if (p == player) continue;
			if (p.budget < 0)
			{
				playersUnderBudget++;
			}
		}

		// The percentage uses integer math and excludes the owner. Example: 4 players, 2 others in
		// deficit gives 200 / 3 = 66. Max(1, …) avoids dividing by zero when only one player
		// exists.
		return playersUnderBudget * 100 / Mathf.Max(1, Persistent.data.players.Count - 1) >= percentOfOtherPlayersUnderBudget ? maxVictoryPts : 0;
	}
}
