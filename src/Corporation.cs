/*
 * Describes one playable corporation: its display data, starting budget, advertising curves and
 * the conditions that score its victory. CheckForVictory asks each condition for its points and
 * turns the total into a fraction of the maximum.
 */
using UnityEngine;
using System.Collections.Generic;

public class Corporation : MonoBehaviour {
	public string corpName;
	public Sprite corpImage;
	public string corpDescription;
	public Color corpColor;
	public int maxRandomCharacteristics;
	public float startingBudget = 10;
	public float chanceOfRandomCharacteristic = 0.2f;
	/// <summary>
	/// The default curves stay at 1 across their whole range, so the inspector charts show zero
	/// extra value.
	/// </summary>
	public AnimationCurve adModifierByAge = AnimationCurve.EaseInOut(0, 1, 55, 1);
	public AnimationCurve adModifierByIncome = AnimationCurve.EaseInOut(0, 1, 75, 1);
	public List<CorporationCondition> conditions = new List<CorporationCondition>();
	public List<CorporationCharacteristic> startingCharacteristics = new List<CorporationCharacteristic>();

	public void Start()
	{
		name = corpName;
	}

	public float CheckForVictory(Player player)
	{
		int currentPts = 0;
		foreach (var item in conditions) 
        {
			// Stores the points on the condition so the inspector can show them; conditions that
			// keep streaks advance them on every call, so this should run once per season.
			item.victoryPoints = item.VictoryPointsMet(player);
			// Each condition is capped at maxVictoryPts before summing; e.g. two conditions
			// scoring 12 and 4 give (10 + 4) / 20 = 0.7.
			currentPts += Mathf.Min(item.victoryPoints, CorporationCondition.maxVictoryPts);
		}
		int maxPoints = conditions.Count * CorporationCondition.maxVictoryPts;
		// With no conditions the Max with 1 returns 0 instead of dividing by zero.
		float percentVictory = (float)currentPts / Mathf.Max((float)maxPoints, 1);
		print("Checking for victory on player " + player.name + " who has accumulated " + currentPts + " victory points out of " + maxPoints + " which is a percent of " + percentVictory);
		return percentVictory;
	}
}
