/*
 * Event option effect that fines the player and debits the budget under the Fines credit type. The
 * fine is a random share of the player's non-negative budget plus a random flat amount. Both parts
 * are scaled by numTimesFinedMultiplier and by how many times the player has already been fined.
 * Subclasses can override GetFineAmount, and the base version raises the static FccFinedEvent with
 * the show before computing.
 */
using UnityEngine;
using System;

public class FCCFineOption : EventEffect 
{
	public delegate void FccFinedDelegate(Show finedShow);
	public static event FccFinedDelegate FccFinedEvent;
	
	public float fineMultipleOfWealthMin;
	public float fineMultipleOfWealthMax;
	public float flatFineMin;
	public float flatFineMax;

	public float numTimesFinedMultiplier = 1;

	public override void OptionSelected(Show relevantShow)
	{
		player.CmdIncrementBudget(-GetFineAmount(relevantShow), Stats.CreditType.Fines);
		base.OptionSelected(relevantShow);
	}


	protected virtual float GetFineAmount(Show relevantShow)
	{
		FccFinedEvent(relevantShow);

		float amountToFine = 0;
		// The share is in percent. With a budget of 1000, a 5..10 range that draws 8, multiplier 1
		// and 2 past fines, this gives 1000*0.08*1*2 = 160. A negative budget adds nothing, and
		// with no past fines both parts are 0.
		amountToFine += Mathf.Max(0, player.budget) * UnityEngine.Random.Range(fineMultipleOfWealthMin / 100f, fineMultipleOfWealthMax / 100f) * numTimesFinedMultiplier * player.stats.numTimesFinedByFcc;
		// Same scaling for the flat part: a draw of 300 with 2 past fines adds 600.
		amountToFine += UnityEngine.Random.Range(flatFineMin, flatFineMax) * numTimesFinedMultiplier * player.stats.numTimesFinedByFcc;
		return amountToFine;
	}


	public override string this[string s] 
	{
		get 
		{
			switch(s)
			{
				case "numTimesFinedMultiplier":
					return numTimesFinedMultiplier.ToString();

				case "fineMultipleOfWealthMin":
					return (fineMultipleOfWealthMin * (player.stats.numTimesFinedByFcc + 1)).ToString();

				case "fineMultipleOfWealthMax":
					return (fineMultipleOfWealthMax * (player.stats.numTimesFinedByFcc + 1)).ToString();

				case "flatFineMin":
					return (flatFineMin).ToString();

				case "flatFineMax":
					return (flatFineMax).ToString();

				default:
					return string.Empty;
			}
		}
		set 
		{
			switch(s)
			{
				case "numTimesFinedMultiplier":
					numTimesFinedMultiplier = float.Parse(value);
					break;

				case "fineMultipleOfWealthMin":
					fineMultipleOfWealthMin = float.Parse(value);
					break;

				case "fineMultipleOfWealthMax":
					fineMultipleOfWealthMax = float.Parse(value);
					break;

				case "flatFineMin":
					flatFineMin = float.Parse(value);
					break;

				case "flatFineMax":
					flatFineMax = float.Parse(value);
					break;
			}
		}
	}
}
