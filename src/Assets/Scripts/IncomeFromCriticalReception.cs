using UnityEngine;

public class IncomeFromCriticalReception : GradualIncomeCorp
{
	public float numStarsRequired = 4.5f;

	public override void OnDayStarted(int day, Player player)
	{
		float value = UnityEngine.Random.Range(incomePerDayMin, incomePerDayMax);
		player.CmdIncrementBudget(value * QualifiedShows(), Stats.CreditType.Press);
	}

	public override void OnSeasonStarted(Player player)
	{
		float value = UnityEngine.Random.Range(incomePerSeasonMin, incomePerSeasonMax);
		player.CmdIncrementBudget(value * QualifiedShows(), Stats.CreditType.Press);
	}

	private int QualifiedShows()
	{
		int qShows = 0;
		foreach (Show show in Persistent.data.myShowsInPlay)
		{
			if (show.criticalReception > numStarsRequired)
			{
				qShows++;
			}
		}

		return qShows;
	}
}
