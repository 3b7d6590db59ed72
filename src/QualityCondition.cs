/*
 * Scores a goal of owning a number of shows at or above a quality threshold, or at or below it
 * when maximumNotMinimum is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class QualityCondition : CorporationCondition
{
	public bool maximumNotMinimum;
	public float qualityThreshold = 0.5f;
	public int numHighQualityShowsForVictory = 10;

	public override string info
	{
		get 
		{
			return "Maintain at least " + numHighQualityShowsForVictory + (maximumNotMinimum ? " low" : " high") + " quality shows.";
		}
	}

	public override int VictoryPointsMet (Player player)
	{
		List<Show> filteredShows = new List<Show>();
		foreach (var show in Persistent.data.allShowsInPlay) 
		{
			if(show.ownerId != player.netId)
				continue;

			if (maximumNotMinimum)
			{
				if(show.quality > qualityThreshold)
					continue;
			}
			else
			{
				if(show.quality < qualityThreshold)
					continue;
			}

			filteredShows.Add(show);
		}

		// Shows exactly at the threshold count either way; e.g. 4 shows against 10 required give 4
		// points, and 15 give 15 before Corporation's cap.
		return filteredShows.Count * maxVictoryPts / numHighQualityShowsForVictory;
	}
}
