/*
 * At game start, scales the player's budget by multAmount.
 */
using UnityEngine;

public class MultStartingBudget : CorporationCharacteristic {

	public float multAmount;

	public override void OnGameStarted(Player player)
	{
		print("Starting budget being multiplied on " + player.name);
		// Adds the difference rather than setting the value. Example: 10 × 1.5 − 10 = +5, leaving
		// 15.
		player.CmdIncrementBudget(player.budget * multAmount - player.budget, Stats.CreditType.Investment);
	}
}
