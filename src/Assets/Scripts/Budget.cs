/*
 * Shows a player's budget in the UI. Initialize stores the player, writes the starting amount and
 * subscribes BudgetChanged to the player's budget event. Each change then swaps the caption and
 * colour by sign and shows the amount without its sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class Budget : MonoBehaviour
{

	public string surplusText = "Budget Surplus:";
	public string deficitText = "Budget Deficit:";
	public Color deficitColor;
	public Color surplusColor;
	public PrefixSuffixLabel budgetLabel;
	public Text budgetTypeLabel;

	Player player;

	public void Initialize(Player forPlayer)
	{
		player = forPlayer;
		// The caption and colour stay as set in the editor until the first change event arrives.
		budgetLabel.text = player.budget.ToString();
		player.BudgetChangedEvent += BudgetChanged;
	}

    public void BudgetChanged(float newBudget, Stats.CreditType spentOn)
    {
	    // A budget of exactly zero counts as a surplus.
	    if (newBudget < 0)
	    {
		    budgetTypeLabel.text = deficitText;
				budgetTypeLabel.color = deficitColor;
	    }
			else
			{
				budgetTypeLabel.text = surplusText;
				budgetTypeLabel.color = surplusColor;
			}

			budgetLabel.text = Mathf.Abs(newBudget).ToString();
    }
}
