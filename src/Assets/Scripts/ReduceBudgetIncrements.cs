using UnityEngine;

/// <summary>
/// Modifies a certain kind of budget gain or loss by multiplying it. A motherfucking scalar.
/// </summary>

public class ReduceBudgetIncrements : CorporationCharacteristic
{

	public Stats.CreditType modifySpendingOfType;

	public float multiplySpendingBy;

	float previousBudget;
	/// <summary>
	/// Keeps the correcting increment from being scaled again if it re-enters BudgetChanged.
	/// </summary>
	bool scaling;

	public override void OnGameStarted(Player player)
	{
		previousBudget = player.budget;
	}

	public override void BudgetChanged(float newBudget, Stats.CreditType spendingType, Player player)
	{
		if (spendingType == modifySpendingOfType && !scaling)
		{
			scaling = true;
			// Adds the change times (multiplier - 1). A loss of 4 with 0.5 adds 2 back, leaving a
			// loss of 2.
			player.CmdIncrementBudget(
				(newBudget - previousBudget) * (multiplySpendingBy - 1), spendingType);
			scaling = false;
		}
		previousBudget = player.budget;
	}
}
