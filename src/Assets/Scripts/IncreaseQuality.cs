/*
 * Raises the quality of each purchased show. After lifetime purchases, the modifier removes
 * itself.
 */
using UnityEngine;

public class IncreaseQuality : CorporationCharacteristic
{
	public float increaseQualityOfAllShowsByAmount;

	public int lifetime = 3;

	public override void ShowPurchased(Show show, Player player)
	{
		player.CmdModifyShowQuality(show.gameObject, increaseQualityOfAllShowsByAmount);

		// A lifetime of 0 or less is never counted down, so the boost then applies to every
		// purchase.
		if (lifetime > 0)
		{
			lifetime--;
			if (lifetime == 0)
			{
				player.corpInstance.RemoveCharacteristic(this);
			}
		}
	}
}
