/*
 * Sets a corporation goal on FCC fines, either fewer or more than numFines, held for consecutive
 * seasons. It also scores candidate shows by their FCC threat level.
 */
using System.Collections.Generic;
using UnityEngine;

public class FccFinesCondition : CorporationCondition
{

	public int numSeasonsBeforeVictory = 1;
	public int numFines = 2;
	public bool lessNotMore; // if false, more than
	int numSeasonsRunning = 0;

	public override string info
	{
		get
		{
			return "Attract " + lessOrMoreThan + " " + numFines + " from the FCC for " + numSeasonsBeforeVictory + " consecutive seasons.";
		}
	}

	string lessOrMoreThan
	{
		get
		{
			return lessNotMore
				? "less than"
				: "more than";
		}
	}

	/// <summary>
	/// Both checks are strict, so a count equal to numFines resets the streak in either mode.
	/// </summary>
	public override int VictoryPointsMet(Player player)
	{
		int numFcc = player.stats.numTimesFinedByFcc;

		if (lessNotMore)
		{
			if (numFcc < numFines)
			{
				numSeasonsRunning++;
			}
			else
			{
				numSeasonsRunning = 0;
			}
		}
		else
		{
			if (numFcc > numFines)
			{
				numSeasonsRunning++;
			}
			else
			{
				numSeasonsRunning = 0;
			}
		}

		// Integer division, as in the other season-streak conditions. With the default of 1
		// season, full points arrive after the first qualifying call.
		return numSeasonsRunning * maxVictoryPts / numSeasonsBeforeVictory;
	}

	public override List<float> ConsiderShows(List<ShowRecord> records)
	{
		List<float> utilities = new List<float>();
		// The sign flips when fewer fines are wanted. Example: threat level 3 scores +0.6, or −0.6
		// in the fewer-fines mode.
		float utilityPerThreat = .2f;
		if (lessNotMore) { utilityPerThreat *= -1f; }

		for (int i = 0; i < records.Count; i++)
		{
			var record = records[i];
			float utility = 0;
			utility += utilityPerThreat * record.fccThreatLevel;
			utilities.Add(utility);
		}
		return utilities;
	}
}
