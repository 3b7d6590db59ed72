using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as its README does and plays it with typed lines
public static class Play {
	public const float season = 48 * 7 * (ScheduleUnit.width + 1f) / Needle.speed;
	static StringWriter log;

	// The lobby, fresh: what a previous game left in static events is gone, the log is kept for Errors()
	public static void Lobby(int bots = 0, int difficulty = 2) {
		foreach (Type type in typeof(Player).Assembly.GetTypes()) {
			// Static fields of open generic types cannot be set through reflection, so those types
			// are skipped.
			foreach (FieldInfo field in type.ContainsGenericParameters ? new FieldInfo[0] : type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (typeof(Delegate).IsAssignableFrom(field.FieldType)) {
					field.SetValue(null, null);
				}
			}
		}
		// A new log before Game.Start captures start-up output too; Errors reads only lines
		// containing "Exception".
		log = new StringWriter();
		Console.SetOut(log);
		PlayerPrefs.SetInt("numBots", bots);
		PlayerPrefs.SetInt("botDifficulty", difficulty);
		Game.Start();
		Window.Pass(0.1f);
	}

	// Hosts a game against that many bots and picks the first corporation offered
	public static Player Host(int bots = 0, bool pick = true) {
		Lobby(bots);
		Do("click HostLAN");
		Window.Pass(1f);
		// No event strikes unless a test asks for it
		Persistent.data.gameState.chanceOfGlobalEventPerDay = 0f;
		foreach (Player player in Player.local.playerGroup) {
			player.chanceOfLocalEventPerDay = 0f;
		}
		if (pick) {
			Do("click Choose#1");
			Window.Pass(1f);
		}
		return Player.local;
	}

	public static string Do(string line) {
		return Window.Execute(line);
	}

	public static void Wait(float seconds) {
		Window.Pass(seconds);
	}

	// Develops shows with that budget and buys the first offered
	public static Show Buy(float budget = 1f) {
		Do("type DevelopmentBudget " + budget);
		Do("click Develop");
		Wait(1f);
		Do("click Buy#1");
		Wait(0.5f);
		// Last throws if no show is owned, so a failed purchase fails here.
		return Player.local.ownedShows.Last();
	}

	// The k-th schedule unit of the local network, as typed (1-based)
	public static string Unit(int index) {
		// Unit(0) gives "Unit(Clone)#1", Unit(2) gives "Unit(Clone)#3".
		return "Unit(Clone)#" + (index + 1);
	}

	public static string NameOf(Show show) {
		// A show name with spaces becomes one word.
		return show.showName.Replace(' ', '_');
	}

	public static string Errors() {
		return string.Join("\n", log.ToString().Split('\n').Where(line => line.Contains("Exception")));
	}
}
