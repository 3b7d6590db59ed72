/*
 * Scores a goal of keeping shows on the air. On each check, every owned show with scheduled
 * instances extends its own run in seasonsPerShow, and an unscheduled show loses its run. Shows
 * whose run reaches the required length earn points.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class MaintainShowsCondition : CorporationCondition
{
	public int numDifferentShowsOnSchedule = 10;
	public int numSeasonsToKeepShowsOnSchedule = 3;

	Dictionary<Show, int> seasonsPerShow = new Dictionary<Show, int>();

	public override string info
	{
		get 
		{
			return "Keep at least " + numDifferentShowsOnSchedule + " shows on the air for " + numSeasonsToKeepShowsOnSchedule + " consecutive seasons.";
		}
	}

	public override int VictoryPointsMet (Player player)
	{
		int showsSatisfied = 0;

		foreach (var show in Persistent.data.allShowsInPlay) 
		{
			if(show.ownerId != player.netId)
				continue;

			if(show.scheduledInstances == 0)
			{
				if(seasonsPerShow.ContainsKey(show))
					seasonsPerShow.Remove(show);
				continue;
			}

			if(seasonsPerShow.ContainsKey(show))
				seasonsPerShow[show]++;
			else
				seasonsPerShow.Add(show, 1);

			if (seasonsPerShow[show] >= numSeasonsToKeepShowsOnSchedule)
				showsSatisfied += 1;
		}

		// Integer division: with 10 shows required, 7 satisfied shows give 7 points.
		return showsSatisfied * maxVictoryPts / numDifferentShowsOnSchedule;
	}
}
