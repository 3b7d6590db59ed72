/*
 * Pays the player when a show is cancelled: a flat amount and a share of the show's cost, both
 * booked as commission. When mustBeMine is set, only the player's own shows count.
 */
using UnityEngine;

public class CancelShowEffect : CorporationCharacteristic
{

	public float flatBonus;
	public int percentOfDevelopmentCostReturned;
	public bool mustBeMine;


	public override void ShowCancelled(Show showCancelled, Player player)
	{
		// The show's ownerId is compared with the player's network id.
		if (!mustBeMine || showCancelled.ownerId == player.netId)
		{
			if (flatBonus > 0)
			{
				player.CmdIncrementBudget(flatBonus, Stats.CreditType.Commission);
			}

			if (percentOfDevelopmentCostReturned > 0)
			{
				// Float division keeps fractional percentages. Example: cost 4 at 25 percent
				// returns 1.
				player.CmdIncrementBudget(showCancelled.cost * (percentOfDevelopmentCostReturned / 100f), Stats.CreditType.Commission); 
			}
		}

	}



}
