/*
 * Scores a goal of keeping a required number of the player's shows above an equal-share rating in
 * every chosen demographic, for a run of consecutive seasons. Flags pick the demographics, show
 * types and dayparts, and info and demo turn them into the goal text. VictoryPointsMet filters the
 * player's shows, counts those passing, and advances or resets a season streak held on the
 * component, so each call counts as one season. ConsiderShows scores candidate shows by age
 * appeal.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

[Serializable]
public class HighestRatingsCondition : CorporationCondition
{
	/// <summary>
	/// Consecutive checks in which enough shows passed; it persists between calls and drops to zero
	/// on any failing check.
	/// </summary>
	int numSeasonsRunning = 0;
	[HideInInspector]
	public bool[] enumFlags;
	[HideInInspector]
	public bool[] daypartFlags;
	public bool majorityRawRatings;
	public bool majorityUnder18;
	public bool majority18To34;
	public bool majority35To55;
	public bool majority55Plus;
	public bool majorityMen;
	public bool majorityWomen;
	public bool majorityGeneralEd;
	public bool majorityUndergrads;
	public bool majorityGrads;
	public bool majorityUnder30K;
	public bool majority30To50K;
	public bool majority50To75K;
	public bool majority75KPlus;
	public bool majorityConservatives;
	public bool majorityLiberals;
	public int numSeasonsBeforeVictory = 2;
	public int numShowsRequiringMajority = 10;

	public override string info
	{
		get 
		{
			string info = "Maintain majority ratings among " + demo + " in " + numShowsRequiringMajority + " ";
			var enums = Enum.GetNames(typeof(Show.Type));

			for (int i = 0; i < enumFlags.Length; i++)
			{
				if (enumFlags[i])
					info += enums[i] + " or ";
			}
			// Cuts the last four characters, the length of the " or " separator.
			if (enumFlags.Length > 0)
				info = info.Substring(0, info.Length - 4);
			info += " shows";

			var daypartOpts = Enum.GetNames(typeof(Schedule.Daypart));
			bool anyDaypartFlags = false;
			// Index 0 is not counted when deciding whether to add the daypart clause.
			for(int i = 1; i < daypartFlags.Length; i++)
			{
				if(daypartFlags[i])
					anyDaypartFlags = true;
			}

			if(anyDaypartFlags)
			{
				info += " during the ";
				for (int i = 0; i < daypartFlags.Length; i++)
				{
					if (daypartFlags[i])
						info += daypartOpts[i].Replace("_", " ").ToLower() + " or ";
				}
				if (anyDaypartFlags)
					info = info.Substring(0, info.Length - 4);
				info += " time brackets";
			}

			info += " for " + numSeasonsBeforeVictory + " straight seasons.";

			return info;
		}
	}

	string demo
	{
		get
		{
			string demo = string.Empty;
			if (majorityRawRatings)
				demo += "all demographics";
			if(majorityUnder18)
				demo += "audiences under 18";
			if(majority18To34)
				demo += "audiences 18 to 34";
			if(majority35To55)
				demo += "audiences 35 to 55";
			if(majority55Plus)
				demo += "audiences 55 and above";
			if(majorityMen)
				demo += "men";
			if(majorityWomen)
				demo += "women";
			if(majorityGeneralEd)
				demo += "generally educated viewers";
			if(majorityUndergrads)
				demo += "viewers with a degree";
			if(majorityGrads)
				demo += "viewers with an advanced degree";
			if(majorityUnder30K)
				demo += "lower class audiences";
			if(majority30To50K)
				demo += "middle class audiences";
			if(majority50To75K)
				demo += "upper middle class audiences";
			if (majority75KPlus)
				demo += "upper class audiences";
			if (majorityConservatives)
				demo += "conservatives";
			if (majorityLiberals)
				demo += "liberals";
			return demo;
		}
	}

	public override int VictoryPointsMet (Player player)
	{
		// Counts how many demographics are flagged; a show passes only if it beats the threshold
		// in all of them, so with no flags every filtered show passes.
		int victoryDemos = 0;
		if (majorityRawRatings)
			victoryDemos++;
		if (majorityUnder18)
			victoryDemos++;
		if (majority18To34)
			victoryDemos++;
		if (majority35To55)
			victoryDemos++;
		if (majority55Plus)
			victoryDemos++;
		if (majorityMen)
			victoryDemos++;
		if (majorityWomen)
			victoryDemos++;
		if (majorityGeneralEd)
			victoryDemos++;
		if (majorityUndergrads)
			victoryDemos++;
		if (majorityGrads)
			victoryDemos++;
		if (majorityUnder30K)
			victoryDemos++;
		if (majority30To50K)
			victoryDemos++;
		if (majority50To75K)
			victoryDemos++;
		if (majority75KPlus)
			victoryDemos++;
		if (majorityConservatives)
			victoryDemos++;
		if (majorityLiberals)
			victoryDemos++;

		List<Show> filteredShows = new List<Show>();
		foreach (Show show in Persistent.data.allShowsInPlay) 
		{
			if (show.avgRatings.Count < 2)
				continue;

			if(show.ownerId != player.netId)
				continue;

			if (!enumFlags[(int)show.type])
				continue;
			
			bool outsideDayparts = false;
			// A show with any scheduled slot outside the flagged dayparts is dropped; a show not
			// on the schedule at all passes this check.
			foreach (var item in player.schedule.allShowsOnSchedule) 
			{
				if(item.linkedShow == show && daypartFlags[(int)item.daypart] == false)
				{
					outsideDayparts = true;
					break;
				}
			}

			if(outsideDayparts)
				continue;

			filteredShows.Add(show);
		}

		int numShowsPassedMajority = 0;
		// The threshold is an equal share: with 4 players a show must average above 0.25 in each
		// flagged demographic.
		int numPlayers = Persistent.data.players.Count;

		foreach (var show in filteredShows) 
		{
			int numDemosPassedMajority = 0;

			if(majorityRawRatings)
				if(Ratings.GetAverage(show.avgRatings).rawRatings > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityUnder18)
				if(Ratings.GetAverage(show.avgRatings).ratingsUnder18 > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majority18To34)
				if(Ratings.GetAverage(show.avgRatings).ratings18To34 > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majority35To55)
				if(Ratings.GetAverage(show.avgRatings).ratings35To55 > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majority55Plus)
				if(Ratings.GetAverage(show.avgRatings).ratings55Plus > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityMen)
				if(Ratings.GetAverage(show.avgRatings).ratingsWithMen > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityWomen)
				if(Ratings.GetAverage(show.avgRatings).ratingsWithWomen > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityGeneralEd)
				if(Ratings.GetAverage(show.avgRatings).ratingsWithGeneralEd > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityUndergrads)
				if(Ratings.GetAverage(show.avgRatings).ratingsWithUndergrads > (1f / numPlayers))
					numDemosPassedMajority++;
			
			if(majorityGrads)
				if(Ratings.GetAverage(show.avgRatings).ratingsWithGrads > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityUnder30K)
				if(Ratings.GetAverage(show.avgRatings).ratingsUnder30K > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majority30To50K)
				if(Ratings.GetAverage(show.avgRatings).ratings30To50K > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majority50To75K)
				if(Ratings.GetAverage(show.avgRatings).ratings50To75K > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majority75KPlus)
				if(Ratings.GetAverage(show.avgRatings).ratings75KPlus > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityConservatives)
				if(Ratings.GetAverage(show.avgRatings).ratingsWithConservatives > (1f / numPlayers))
					numDemosPassedMajority++;

			if(majorityLiberals)
				if(Ratings.GetAverage(show.avgRatings).ratingsWithLiberals > (1f / numPlayers))
					numDemosPassedMajority++;

			if(victoryDemos == numDemosPassedMajority)
				numShowsPassedMajority++;
		}

		// Reaching the required number extends the streak and anything less resets it, so the
		// streak counts only back-to-back seasons.
		if(numShowsRequiringMajority <= numShowsPassedMajority)
		{
			numSeasonsRunning++;
		}
		else
		{
			numSeasonsRunning = 0;
		}
		print("Highest ratings condition satisfied by " + (numSeasonsRunning * numShowsPassedMajority * maxVictoryPts / (numSeasonsBeforeVictory * numShowsRequiringMajority)) + " pts");
		// Integer points scale with both streak and passing shows: with 2 seasons and 10 shows
		// required, a first passing season with 10 shows gives 1*10*10/20 = 5, and a second with
		// 12 gives 2*12*10/20 = 12, which Corporation caps at 10. A failing season scores 0.
		return numSeasonsRunning * numShowsPassedMajority * maxVictoryPts / (numSeasonsBeforeVictory * numShowsRequiringMajority);
	}

	public override List<float> ConsiderShows(List<ShowRecord> records) 
	{
		List<float> values = new List<float>();
		for (int i = 0; i < records.Count; i++) 
		{
			var record = records[i];
			float value = 0;
			// Weighs age appeal only, with 18 to 34 counted most; appeal of 10 in every group
			// gives 0.1 + 0.2 + 0.15 + 0.1 = 0.55.
			value += 0.010f * record.appealUnder18;
			value += 0.020f * record.appeal18To34;
			value += 0.015f * record.appeal35To54;
			value += 0.010f * record.appeal55Plus;
			values.Add(value);
		}
		return values;
	}
}
