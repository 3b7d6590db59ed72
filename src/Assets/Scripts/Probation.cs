/*
 * Tracks a probation level from 1 to 5, starting at 2, from season-to-season budget swings. A drop
 * larger than probationCeiling may raise the level and a large enough gain may lower it, each by
 * chance. Reaching 0 removes the modifier. Human players see a notification event for each change.
 */
using UnityEngine;

public class Probation : CorporationCharacteristic
{
	public float chanceToChangeProbationLevel = .5f;
	public float probationCeiling;
	public ShowEvent notificationOfProbationIncrease;
	public ShowEvent notificationOfProbationDecrease;
	public ShowEvent notificationOfProbationRemoved;

	const int maxProbationLevel = 5;
	int probationLevel = 2;

	float prevBudget;

	/// <summary>
	/// Level over the maximum, so the starting level 2 gives 0.4.
	/// </summary>
	public float probationThreat
	{
		get { return probationLevel / (float)maxProbationLevel; }
	}

	public override void OnGameStarted(Player player)
	{
		// Sets the first baseline; the season checks compare against this.
		prevBudget = player.budget;
	}

	public override void OnSeasonStarted(Player player)
	{
		// Example: ceiling 5, previous 20, now 14 gives −6 < −5, a candidate increase; the level
		// stops at 5.
		if (player.budget - prevBudget < -probationCeiling && Random.value < chanceToChangeProbationLevel)
		{
			probationLevel = Mathf.Min(probationLevel + 1, maxProbationLevel);

			// Let the dude know what's up
			if (player.bot == false)
				Persistent.data.eventSelection.InspectEvent(notificationOfProbationIncrease);
		}

		// A decrease also needs a positive budget and a separate chance roll.
		if (player.budget - prevBudget > probationCeiling && player.budget > 0 && Random.value < chanceToChangeProbationLevel)
		{
			probationLevel--;

			if (probationLevel == 0)
			{
				if (player.bot == false)
					Persistent.data.eventSelection.InspectEvent(notificationOfProbationRemoved);

				player.corpInstance.RemoveCharacteristic(this);
			}
			else
			{
				if (player.bot == false)
					Persistent.data.eventSelection.InspectEvent(notificationOfProbationDecrease);
			}
		}

		// The baseline moves every season, whether or not the level changed.
		prevBudget = player.budget;
	}
}
