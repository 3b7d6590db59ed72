using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class CorporationCondition : MonoBehaviour
{
	public const int maxVictoryPts = 10;
	// The points met at the season's victory check: scored once a season, shown until the next
	[HideInInspector]
	public int victoryPoints;

	public virtual string info { get { return string.Empty; } }

	/// <summary>
	/// Returns a value 0-10 based on progress towards meeting the condition
	/// </summary>
	/// <returns>The victory progress.</returns>
	public virtual int VictoryPointsMet(Player player)
	{
		return 0;
	}

	/// <summary>
	/// Returns a collection of floats -1 - 1 which represents how bad -> how good each record is in this condition.
	/// </summary>
	/// <returns>The shows.</returns>
	/// <param name="records">Records.</param>
	public virtual List<float> ConsiderShows(List<ShowRecord> records)
	{
		return new List<float>();
	}

	/// <summary>
	/// Positive means raise the budget. For example, an average quality of 0.5 gives 0.2, and above
	/// 0.7 it turns negative.
	/// </summary>
	public virtual float ChangeDevBudget(Player player)
	{
		// Emergency
		if (player.ownedShows.Count == 0)
			return 0.5f;

		float totalQuality = 0;
		foreach (var show in player.ownedShows) 
		{
			totalQuality += show.quality;			
		}
		float averageQuality = totalQuality / player.ownedShows.Count;
		return 0.7f - averageQuality;
	}

	/// <summary>
	/// Each rival adds 0.02 per show it owns beyond this player's count, or subtracts for fewer.
	/// The time term adds 0.08 per minute since the last purchase: 90 s gives 0.12.
	/// </summary>
	public virtual float DevelopShowUt(Player player)
	{
		float bias = 0;
		if(player.budget > 0)
			bias += 0.1f;

		foreach (Player item in Persistent.data.players) 
		{
			if(item == player)
				continue;
			bias += ((float)item.ownedShows.Count - (float)player.ownedShows.Count) * 0.02f;
		}

		bias += Mathf.Round(Time.time - player.stats.lastTimePurchasedShow) / 60f * 0.08f;

		return bias;
	}

	/// <summary>
	/// One score per scheduled show, in showsOnSchedule order. Callers match scores to shows by
	/// index.
	/// </summary>
	public virtual List<float> RescheduleUt(Player player)
	{
		List<float> allScores = new List<float>();
		for (int i = 0; i < player.showsOnSchedule.Count; i++) 
		{
			var mine = player.showsOnSchedule[i];
			float myAverageShare = GetAverageShare(mine);
			float score = -0.1f;
			// If there are other shows in my slot(s), lower
			score += -0.04f * mine.ratingsInThisSlot.Count;
			foreach (var item in Persistent.data.GetAllShowsOnScheduleAtScheduleIndex(mine.scheduleIndex)) 
			{
				if(item == mine)
					continue;
				float othersAverageShare = GetAverageShare(item);
				// Rivals earning a higher share in the same slot push toward rescheduling.
				score += (othersAverageShare - myAverageShare) * 0.01f;
			}

			allScores.Add(score);
		}
		return allScores;
	}

	/// <summary>
	/// Ratio of the average raw ratings to the average totals. Averages of 2 and 8 give 0.25.
	/// DefaultIfEmpty makes an empty list average to 0, and a zero denominator returns 0.
	/// </summary>
	public virtual float GetAverageShare(ShowInSchedule showInSchedule)
	{
		var allRatingsCombined = showInSchedule.ratingsInThisSlot;
		float numerator = allRatingsCombined.Select(x => (float)x.rawRatings).DefaultIfEmpty().Average();
		var allTotalRatingsCombined = showInSchedule.totalRatingsInThisSlot;
		float denominator = allTotalRatingsCombined.Select(x => (float)x.rawRatings).DefaultIfEmpty().Average();
		return denominator == 0 ? 0 : numerator / denominator;
	}

	/// <summary>
	/// schedules the show in the schedule, returns the index.
	/// </summary>
	/// <returns>The show.</returns>
	/// <param name="showToSchedule">Show to schedule.</param>
	public virtual int ScheduleShow(Show showToSchedule, Player player)
	{
		// Rate timeslots
		float[] preferencesByDaypart = new float[Enum.GetValues(typeof(Schedule.Daypart)).Length];
		preferencesByDaypart[(int)Schedule.Daypart.None] = 0f;
		preferencesByDaypart[(int)Schedule.Daypart.Daytime] = 0f;
		preferencesByDaypart[(int)Schedule.Daypart.Fringe] = 0.05f;
		preferencesByDaypart[(int)Schedule.Daypart.Primetime] = 0.08f;
		preferencesByDaypart[(int)Schedule.Daypart.Late_Night] = 0.12f;
		preferencesByDaypart[(int)Schedule.Daypart.Post_Late] = 0.07f;
		preferencesByDaypart[(int)Schedule.Daypart.Early_Morning] = 0f;


		ScheduleUnit[] allUnits = player.schedule.units;
		float[] allRatings = new float[allUnits.Length];
		// Calculate rejected units
		foreach (ShowInSchedule mine in player.showsOnSchedule) 
		{
			int fromIndex = Mathf.Max(0, mine.scheduleIndex - (showToSchedule.duration - 1));
			// Get bounds
			int toIndex = Mathf.Min(mine.scheduleIndex + mine.linkedShow.duration, player.schedule.units.Length-1);

			for (int i2 = fromIndex; i2 < toIndex; i2++) 
			{
				// Negative infinity stays negative infinity through the additions below. A blocked
				// unit can only tie another blocked unit, never beat an open one.
				allRatings[i2] = float.NegativeInfinity;
			}
		}

		// Check the daypart priority
		for (int i = 0; i < allUnits.Length; i++) 
		{
			// Indexed by the Daypart enum's integer value, so the array must cover every enum
			// member.
			allRatings[i] += preferencesByDaypart[(int)allUnits[i].daypart];
		}

		// Check the quality against *all* the shows in the slot
		for (int i = 0; i < allUnits.Length; i++) {
			var showsInSlot = Persistent.data.GetAllShowsOnScheduleAtScheduleIndex(i);
			// Reduce the score based on fragmentation
			allRatings[i] += showsInSlot.Count * -0.05f;
			foreach (var item in showsInSlot) 
			{
				if(item == showToSchedule)
					continue;
				allRatings[i] += (showToSchedule.quality - item.linkedShow.quality) * 0.01f;
			}
		}

		// Return index with best
		int[] bestUnitIndex = allRatings.ToArray().GetHighestValueIndexes();
		// Ties go to a random unit. If no index comes back, DefaultIfEmpty leaves one null entry
		// so Random.Range still gets a non-empty range.
		var bestUnits = bestUnitIndex.Select(x => allUnits[x]).DefaultIfEmpty().ToArray();

		// Prefer to pick random units from the best options.
		ScheduleUnit prefRandomBest = bestUnits[UnityEngine.Random.Range(0, bestUnits.Length)];

		for (int i = 0; i < allUnits.Length; i++) 
		{
			if(allUnits[i] == prefRandomBest)
				return i;
		}

		// -1 when the chosen unit isn't in the schedule's units.
		return -1;
	}

	/// <summary>
	/// One score per owned show, in ownedShows order. Higher means more reason to cancel.
	/// </summary>
	public virtual List<float> CancelShowsUt(Player player)
	{
		List<float> allScores = new List<float>();
		for (int i = 0; i < player.ownedShows.Count; i++) 
		{
			Show mine = player.ownedShows[i];
			float score = -0.1f;
			score += -0.03f * mine.avgRatings.Count;
			// maxVictoryPts (10) doubles as a limit on rating records; beyond it the score drops
			// by a further 1.
			if(mine.avgRatings.Count > maxVictoryPts)
				score--;
			// Penalize for maintenance cost
			score += mine.maintenanceCost * 0.08f;
			score += GetAverageShare(mine) * 0.01f;
			allScores.Add(score);
		}
		return allScores;
	}

	public virtual float GetAverageShare(Show show)
	{
		var allRatingsCombined = show.avgRatings;
		float numerator = allRatingsCombined.Select(x => (float)x.rawRatings).DefaultIfEmpty().Average();
		var allTotalRatingsCombined = show.totalRatings;
		float denominator = allTotalRatingsCombined.Select(x => (float)x.rawRatings).DefaultIfEmpty().Average();
		return denominator == 0 ? 0 : numerator / denominator;
	}
}
