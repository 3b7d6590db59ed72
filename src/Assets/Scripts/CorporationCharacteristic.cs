/*
 * Base class for corporation modifiers. Every hook is an empty virtual method, so a subclass
 * overrides only the game events it reacts to, and each hook is handed the player it affects.
 */
using UnityEngine;

public abstract class CorporationCharacteristic : MonoBehaviour
{
	public string charName;
	public string charDescription;

	public virtual void OnDayStarted(int day, Player player)
	{
	}
	public virtual void OnSeasonStarted(Player player)
	{
	}
	public virtual void OnGameStarted(Player player)
	{
	}
	public virtual void BudgetChanged(float newBudget, Stats.CreditType spendingType, Player player)
	{

	}
	public virtual void ShowCancelled(Show showCancelled, Player player)
	{

	}
	public virtual void ShowsDeveloped(float amountSpent, Player player)
	{

	}
	public virtual void ShowPurchased(Show show, Player player)
	{

	}
}
