using UnityEngine;

/// <summary>
/// Modifies a certain kind of budget gain or loss by multiplying it. A motherfucking scalar.
/// </summary>

public class ReduceBudgetIncrements : CorporationCharacteristic
{

	public Stats.CreditType modifySpendingOfType;

	public float multiplySpendingBy;

	public override void BudgetChanged(float newBudget, Stats.CreditType spendingType, Player player)
	{
		if (spendingType == modifySpendingOfType)
		{
			player.CallCmdIncrementBudget(
				newBudget * (multiplySpendingBy - 1), spendingType);
		}
	}
}
