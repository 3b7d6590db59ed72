/*
 * Each season, takes taxAmount percent of the current budget as fines, and removes itself after
 * maxSeasons when that limit is set. Example: budget 20 at 10 percent costs 2. A negative budget
 * makes the increment positive.
 */
using UnityEngine;

public class Taxes : CorporationCharacteristic 
{
	public int taxAmount;
	public int maxSeasons = -1;
	int numSeasons = 0;
	public override void OnSeasonStarted(Player player)
	{
		player.CmdIncrementBudget(-player.budget * (taxAmount/100f), Stats.CreditType.Fines);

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
