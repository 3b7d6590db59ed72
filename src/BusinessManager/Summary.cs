using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Summary : MonoBehaviour {

	public Text budgetLabel;
	public PrefixSuffixLabel numFines;

	// Use this for initialization
	private IEnumerator Start () {
		// Wait until the local player has spawned to register for the event of budget change
		while(Player.local == null) yield return null;
		Player.local.BudgetChangedEvent += BudgetUpdated;

		FCCFineOption.FccFinedEvent += FCCFined;
	}
	
	public void BudgetUpdated(float newBudget, Stats.CreditType spentOn) {
		// Uses the current culture's currency format plus an "M" suffix. For example, 12.5 shows
		// as "$12.50M" in an en-US culture.
		budgetLabel.text = newBudget.ToString("c2") + "M";
	}

	public void FCCFined(Show finedShow) {
		// The fine count lives only in the label text, so the label must hold an integer or
		// int.Parse throws.
		int newFines = int.Parse(numFines.text);
		newFines++;
		numFines.text = newFines.ToString();
	}

	/// <summary>
	/// The fine event is static, so it must be unsubscribed here or it keeps referencing this
	/// destroyed component.
	/// </summary>
	private void OnDestroy() {
		if(Player.local != null)
			Player.local.BudgetChangedEvent -= BudgetUpdated;
		FCCFineOption.FccFinedEvent -= FCCFined;
	}

}
