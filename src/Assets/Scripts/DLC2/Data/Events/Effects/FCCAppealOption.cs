/*
 * Fine effect that first rolls an appeal. On success the player pays only the appeal cost; on
 * failure they pay the appeal cost plus the regular fine. The outcome is stored, so
 * confirmationOverride can pick the success or failure text and the indexer can report the fine
 * apart from the appeal cost.
 */
using UnityEngine;
using System;

public class FCCAppealOption : FCCFineOption
{
	public float appealCost;
	public float chanceOfSuccessfulAppeal = 0.5f;
	public float reduceChanceByNumberOfFines;

	private float amountToFine;

	public string successText;
	public string successConfirmation;

	public string failureText;
	public string failureConfirmation;

	private bool succeeded;


	protected override float GetFineAmount (Show relevantShow)
	{
		amountToFine = appealCost;

		// Each past fine lowers the chance. For example, 50 minus 10 per fine with 2 fines gives
		// 30, which is tested as 0.30 against Random.value.
		float knownChance = chanceOfSuccessfulAppeal - reduceChanceByNumberOfFines * player.stats.numTimesFinedByFcc;

		if (UnityEngine.Random.value < knownChance / 100f)
		{
			succeeded = true;
			return amountToFine;
		}
		else
		{
			// Failure adds the regular fine, which also raises FccFinedEvent. Success skips both.
			amountToFine += base.GetFineAmount(relevantShow);
			return amountToFine;
		}
	}


	public override string this [string s]
	{
		get
		{
			switch (s)
			{
				case "appealCost":
					return appealCost.ToString();

				case "chanceOfSuccessfulAppeal":
					return (chanceOfSuccessfulAppeal - reduceChanceByNumberOfFines * player.stats.numTimesFinedByFcc).ToString();

				case "totalFine":
					// Reports only the fine part, using the amount stored by the last
					// GetFineAmount call.
					return StringExtensions.TruncateSignificantDigits((amountToFine - appealCost).ToString(), 2);

				default:
					return base[s];
			}
		}
		set
		{
			switch (s)
			{
				case "appealCost":
					appealCost = float.Parse(value);
					break;

				case "chanceOfSuccessfulAppeal":
					chanceOfSuccessfulAppeal = float.Parse(value);
					break;

				case "reduceChanceByNumberOfFines":
					reduceChanceByNumberOfFines = float.Parse(value);
					break;
			}
			// Every key is also passed to the base setter, which handles the FCCFineOption fields.
			base[s] = value;
		}
	}


	public override EventConfirmation confirmationOverride
	{
		get
		{
			if (succeeded)
			{
				return new EventConfirmation()
				{
					body = successText, 
					buttonText = successConfirmation
				};
			}
			else
			{
				return new EventConfirmation()
				{
					body = failureText, 
					buttonText = failureConfirmation
				};
			}
		}
	}

}
