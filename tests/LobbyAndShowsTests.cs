/*
 * Plays the lobby, corporation choice, network naming, show development and the schedule through
 * Play's typed lines (click, type, drag, screen, wait). Each test checks both the printed screen
 * text and the live objects under Persistent.data and Player.local. Every test begins with
 * Play.Lobby or Play.Host, which clears static delegate fields and starts a fresh log. Several
 * tests end by requiring Play.Errors() to be empty, meaning no logged line contains "Exception".
 * Offered reads the corporation offers in panel order, and BuyLongerThanHalfAnHour keeps
 * developing shows until one runs longer than 30 minutes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// Jobs 1-5: lobby and match start, corporations, the network's name, developing and scheduling shows
public class LobbyAndShowsTests {
	[Fact]
	public void LobbySetsPrefsThenHostsBroadcastingOrJoinsTheHostItHears() {
		// Sleeps until 600 ms of real time have passed since startup: at 0.2 s it sleeps 400 ms,
		// and past 0.6 s Math.Max turns the wait into zero.
		Thread.Sleep(Math.Max(0, (int)(600 - Time.realtimeSinceStartup * 1000)));
		PlayerPrefs.SetInt("maxPlayers", 4);
		Play.Lobby(0, 0);
		// Lobby(0, 0) starts bots and difficulty at 0, and maxPlayers was set to 4 just above.
		// Three MoreBots and one FewerBots leave 2 bots, one MoreDifficulty gives 1, and one
		// MoreMaxPlayers gives 5.
		foreach (string button in new[] { "MoreBots", "MoreBots", "MoreBots", "FewerBots", "MoreDifficulty", "MoreMaxPlayers" }) {
			Play.Do("click " + button);
		}
		Assert.Contains("BotsValue: 2", Play.Do("screen BotsValue"));
		Assert.Contains("DifficultyValue: 1", Play.Do("screen DifficultyValue"));
		Assert.Contains("MaxPlayersValue: 5", Play.Do("screen MaxPlayersValue"));
		// The shown values must also be saved to PlayerPrefs under these keys, in this order.
		Assert.Equal(new[] { 2, 1, 5 }, new[] { "numBots", "botDifficulty", "maxPlayers" }.Select(key => PlayerPrefs.GetInt(key)));
		// The listener is bound before hosting so it catches the host's broadcast. The 3000 ms
		// ReceiveTimeout makes Receive throw instead of hanging if nothing arrives.
		using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 47777))) {
			listener.Client.ReceiveTimeout = 3000;
			Play.Do("click HostLAN");
			Play.Wait(1.5f);
			// Three players means the local one plus the 2 bots chosen above.
			Assert.Equal(3, Persistent.data.players.Count);
			IPEndPoint from = null;
			Assert.Equal("NetworkManager:localhost:7777", Encoding.UTF8.GetString(listener.Receive(ref from)));
		}
		Assert.Equal("", Play.Errors());

		Play.Lobby();
		Play.Do("click JoinLAN");
		Play.Wait(0.1f);
		// A broadcast in the same "NetworkManager:address:port" form, naming port 7778 so the join
		// can be told apart from a default.
		byte[] broadcast = Encoding.UTF8.GetBytes("NetworkManager:localhost:7778");
		using (UdpClient host = new UdpClient()) {
			host.Send(broadcast, broadcast.Length, new IPEndPoint(IPAddress.Loopback, 47777));
		}
		string said = "";
		// Polls at most 40 times, advancing the game 0.05 s and sleeping 50 ms each pass, which is
		// about 2 s in all, and stops once the output mentions Connecting.
		for (int i = 0; i < 40 && !said.Contains("Connecting"); i++) {
			said += Play.Do("wait 0.05");
			Thread.Sleep(50);
		}
		// The broadcast says localhost, but the address expected is 127.0.0.1. The port comes from
		// the message.
		Assert.Equal("127.0.0.1", NetworkManager.singleton.networkAddress);
		Assert.Equal(7778, NetworkManager.singleton.networkPort);
		Assert.Contains("Connecting to 127.0.0.1:7778", said);
		Assert.Equal("", Play.Errors());

		// Started afresh, the lobby has run its first frame before the first typed line: its shown values are played
		Play.Lobby();
		((IDictionary)typeof(PlayerPrefs).GetField("ints", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		// The PlayerPrefs ints were just emptied through their private static field. Two lines are
		// fed on standard input for Game.Main, which is private and so is called by reflection.
		Console.SetIn(new StringReader("click HostLAN\nwait 1"));
		typeof(Game).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		// Three players and difficulty 1 match the clicks made earlier, even though the stored
		// ints were cleared.
		Assert.Equal(3, Persistent.data.players.Count);
		Assert.Equal(1, PlayerPrefs.GetInt("botDifficulty"));
	}

	[Fact]
	public void CorporationsOfferedWithChartsPickedAndInspected() {
		Play.Lobby(1);
		Play.Do("click HostLAN");
		// With this chance set to 0 before the offers appear, each offered corporation carries
		// only its starting characteristics, which the screen checks below rely on.
		foreach (Corporation corporation in Persistent.data.corpCollection.corporations) {
			corporation.chanceOfRandomCharacteristic = 0f;
		}
		Play.Wait(1f);
		string screen = Play.Do("screen CorporationSelection");
		List<Corporation> offered = Offered();
		Assert.Equal(3, offered.Count);
		foreach (Corporation corporation in offered) {
			Assert.Contains(corporation.corpName, screen);
			Assert.Contains(corporation.corpDescription, screen);
			Assert.Contains("Budget: $" + corporation.startingBudget + "M", screen);
			Assert.All(corporation.conditions, condition => Assert.Contains(condition.info, screen));
			Assert.All(corporation.startingCharacteristics, characteristic => Assert.Contains(characteristic.charDescription, screen));
		}
		Play.Do("click AdsByAge#2");
		Assert.Contains("[graph] Advertising by age: 0 ", Play.Do("screen Chart"));
		Play.Do("click AdsByIncome#2");
		Assert.Contains("[graph] Advertising by income: 0K ", Play.Do("screen Chart"));

		// Inspecting a network before choosing leaves the offers
		Play.Do("click NetworkLabel#1");
		Play.Do("click NetworkLabel#2");
		// The same corporations must stay in the same panel order after both networks are
		// inspected.
		Assert.Equal(offered, Offered());
		// Picks the first offer without a MultStartingBudget characteristic, so the budget checks
		// below can compare directly with startingBudget.
		int k = offered.FindIndex(corporation => !corporation.startingCharacteristics.Any(c => c is MultStartingBudget));
		// Choose buttons are numbered from 1, hence k + 1.
		Play.Do("click Choose#" + (k + 1));
		Play.Wait(1f);
		Player player = Player.local;
		Assert.Equal(Persistent.data.GetCorporationIndex(offered[k]), player.corpInstance.corpIndex);
		Assert.Equal(offered[k].startingCharacteristics.Select(c => c.charName), player.corpInstance.characteristics.Select(c => c.charName));
		Assert.Equal(offered[k].startingBudget, player.budget);
		Assert.Contains("$" + offered[k].startingBudget + "M", Play.Do("screen BudgetAmount"));

		Player bot = Persistent.data.players.Single(p => p.bot);
		// After choosing, inspecting the bot's network shows its corporation by name and offers no
		// Choose button.
		Play.Do("click NetworkLabel#2");
		Play.Wait(0.5f);
		screen = Play.Do("screen CorporationSelection");
		Assert.Contains("CorporationName: " + bot.corpInstance.corporation.corpName, screen);
		Assert.DoesNotContain("Choose", screen);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void TypedNameRenamesOnlyTheLocalNetwork() {
		Player player = Play.Host(1);
		Player bot = Persistent.data.players.Single(p => p.bot);
		string botName = bot.networkName;
		// Label #1 is the local network and #2 the bot's. Only the local one may change.
		Play.Do("type NetworkName Channel Seven");
		Play.Wait(0.1f);
		Assert.Equal("Channel Seven", player.networkName);
		Assert.Contains("Channel Seven", Play.Do("screen NetworkLabel#1"));
		Assert.Equal(botName, bot.networkName);
		Assert.Contains(botName, Play.Do("screen NetworkLabel#2"));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void DevelopingOffersThreeShowsAndBuyingOneCostsDevelopmentAndCommission() {
		Player player = Play.Host();
		// A chance of 1 gives every offer a characteristic, which the NotEmpty check relies on.
		player.chanceForShowToDevelopCharacteristic = 1f;
		float before = player.budget;
		Play.Do("type DevelopmentBudget 0.3");
		Play.Do("click Develop");
		Play.Wait(1f);
		// The development budget is charged as soon as Develop is clicked. The last argument
		// compares to 4 decimal places.
		Assert.Equal(before - 0.3f, player.budget, 4);
		List<ShowInspector> offers = Persistent.data.newShowSelector.activeInspectors;
		Assert.Equal(3, offers.Count);
		for (int k = 1; k <= 3; k++) {
			// Offer objects are typed 1-based, while activeInspectors is 0-based, hence k - 1.
			string offer = Play.Do("screen ShowOffer(Clone)#" + k);
			Assert.Contains("Developed for $0.3M", offer);
			Assert.NotEmpty(offers[k - 1].characteristics);
			Assert.All(offers[k - 1].characteristics, c => Assert.Contains(Persistent.data.GetCharacteristic(c).name, offer));
		}
		// Copied with ToList before buying, so the comparison uses the offer as it was.
		List<int> characteristics = offers[0].characteristics.ToList();
		// The commission is read from the Cost#1 text: the regex captures the digits and dots
		// between $ and M, so "$0.45M" would give 0.45.
		float commission = float.Parse(Regex.Match(Play.Do("screen Cost#1"), @"\$([\d.]+)M").Groups[1].Value);
		Play.Do("click Buy#1");
		Play.Wait(0.5f);
		Show show = Assert.Single(player.ownedShows);
		Assert.Equal(0.3f, show.cost);
		Assert.Equal(characteristics, show.characteristics);
		// The show's cost is only the development budget. The commission is charged on top, so a
		// budget of 10 would fall to 10 - 0.3 - 0.45.
		Assert.Equal(before - 0.3f - commission, player.budget, 4);
		Assert.Contains(Play.NameOf(show), Play.Do("screen OwnedShows"));

		before = player.budget;
		// An unparsable budget yields no offers and no charge.
		Play.Do("type DevelopmentBudget abc");
		Play.Do("click Develop");
		Play.Wait(1f);
		Assert.Empty(Persistent.data.newShowSelector.activeInspectors);
		Assert.DoesNotContain("ShowOffer", Play.Do("screen"));
		Assert.Equal(before, player.budget);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void OwnedShowScheduledMovedDraggedOffAndCancelled() {
		Player player = Play.Host();
		Show show = Play.Buy();
		ScheduleUnit[] units = player.schedule.units;
		// Unit(40) types "Unit(Clone)#41", the unit at index 40.
		Play.Do("drag " + Play.NameOf(show) + " " + Play.Unit(40));
		Play.Wait(0.5f);
		ShowInSchedule scheduled = Assert.Single(player.showsOnSchedule);
		Assert.Equal(40, scheduled.scheduleIndex);
		Assert.Same(scheduled, units[40].showOnSchedule);

		// Program(Clone) is the show already on the schedule. Dragging it moves the show and frees
		// unit 40.
		Play.Do("drag Program(Clone) " + Play.Unit(60));
		Play.Wait(0.5f);
		scheduled = Assert.Single(player.showsOnSchedule);
		Assert.Equal(60, scheduled.scheduleIndex);
		Assert.Same(scheduled, units[60].showOnSchedule);
		// Unity's object-to-bool conversion is false for a null or destroyed object, so unit 40
		// must hold nothing.
		Assert.True(!units[40].showOnSchedule);

		// Dropping on the Canvas, off the schedule, unschedules the show and brings
		// scheduledInstances back to 0.
		Play.Do("drag Program(Clone) Canvas");
		Play.Wait(0.5f);
		Assert.Empty(player.showsOnSchedule);
		Assert.Equal(0, show.scheduledInstances);

		Play.Do("drag " + Play.NameOf(show) + " " + Play.Unit(40));
		Play.Wait(0.5f);
		// CancelShow drops the show from ownership and from the schedule.
		Play.Do("click CancelShow");
		Play.Wait(0.5f);
		Assert.Empty(player.ownedShows);
		Assert.Empty(player.showsOnSchedule);
		Assert.DoesNotContain(Play.NameOf(show), Play.Do("screen OwnedShows"));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void TakenSlotAndShowTooLongForTheRestOfTheWeekRefused() {
		Player player = Play.Host();
		Show one = Play.Buy();
		Show longer = BuyLongerThanHalfAnHour();
		int end = player.schedule.units.Length;
		// A start at end - duration + 1 would run one unit past the week. With 336 units and a
		// duration of 2, for example, it would need units 335 and 336, and the last index is 335.
		Play.Do("drag " + Play.NameOf(longer) + " " + Play.Unit(end - longer.duration + 1));
		Play.Wait(0.5f);
		Assert.Empty(player.showsOnSchedule);
		// This start ends exactly on the last unit, so it is accepted.
		Play.Do("drag " + Play.NameOf(longer) + " " + Play.Unit(end - longer.duration));
		Play.Wait(0.5f);
		// Starting here, the short show's last unit falls on the long show's first unit, so the
		// drop is refused.
		Play.Do("drag " + Play.NameOf(one) + " " + Play.Unit(end - longer.duration - one.duration + 1));
		Play.Wait(0.5f);
		ShowInSchedule scheduled = Assert.Single(player.showsOnSchedule);
		Assert.Equal(end - longer.duration, scheduled.scheduleIndex);
		Assert.Same(longer, scheduled.linkedShow);
		Assert.Equal(0, one.scheduledInstances);
	}

	[Fact]
	public void ScheduleUnitsAndShowsOnThemHaveTheDaypartOfTheirTime() {
		Player player = Play.Host();
		ScheduleUnit[] units = player.schedule.units;
		// Units are half hours counted from midnight: 12 is 6am, 20 is 10am and 44 is 10pm.
		Assert.Equal("6am", units[12].timeLabel.text);
		Assert.Equal("10am", units[20].timeLabel.text);
		Assert.Equal("10pm", units[44].timeLabel.text);
		// Checks both edges of each daypart. Index 48 begins the next day, and 6 * 48 + 40 is 8pm
		// on the seventh day.
		Dictionary<int, Schedule.Daypart> dayparts = new Dictionary<int, Schedule.Daypart> {
			{ 0, Schedule.Daypart.Post_Late }, { 11, Schedule.Daypart.Post_Late }, { 12, Schedule.Daypart.Early_Morning },
			{ 19, Schedule.Daypart.Early_Morning }, { 20, Schedule.Daypart.Daytime }, { 32, Schedule.Daypart.Daytime },
			{ 33, Schedule.Daypart.Fringe }, { 38, Schedule.Daypart.Fringe }, { 39, Schedule.Daypart.Primetime },
			{ 44, Schedule.Daypart.Primetime }, { 45, Schedule.Daypart.Late_Night }, { 47, Schedule.Daypart.Late_Night },
			{ 48, Schedule.Daypart.Post_Late }, { 6 * 48 + 40, Schedule.Daypart.Primetime }
		};
		foreach (KeyValuePair<int, Schedule.Daypart> unit in dayparts) {
			Assert.Equal(unit.Value, units[unit.Key].daypart);
		}
		Show show = Play.Buy();
		Play.Do("drag " + Play.NameOf(show) + " " + Play.Unit(6 * 48 + 40));
		Play.Wait(0.5f);
		// A scheduled show takes the daypart of the unit it starts on.
		Assert.Equal(Schedule.Daypart.Primetime, Assert.Single(player.showsOnSchedule).daypart);
	}

	[Fact]
	public void TakenCorporationsAreNotOfferedAndTheirChooseButtonHides() {
		Play.Lobby(3);
		Play.Do("click HostLAN");
		Play.Wait(1f);
		// Indexed by corporation index. False marks a corporation that is already taken.
		SyncListBool available = Persistent.data.gameState.availableCorporations;
		List<Player> bots = Persistent.data.players.Where(p => p.bot).ToList();
		List<Corporation> offered = Offered();
		Assert.Equal(3, bots.Select(bot => bot.corpInstance.corpIndex).Distinct().Count());
		Assert.Equal(2, offered.Count);
		Assert.All(bots, bot => Assert.DoesNotContain(bot.corpInstance.corporation, offered));
		Assert.All(bots, bot => Assert.False(available[bot.corpInstance.corpIndex]));
		Assert.All(offered, corporation => Assert.True(available[Persistent.data.GetCorporationIndex(corporation)]));

		// A bot takes the first offer directly, with no characteristics, so only one offer stays
		// choosable.
		bots[0].CmdSetCorporation(Persistent.data.GetCorporationIndex(offered[0]), new int[0]);
		Play.Wait(0.1f);
		Assert.Single(Regex.Matches(Play.Do("screen CorporationSelection"), "Choose"));
		// With one Choose button left, it can be clicked without a number.
		Play.Do("click Choose");
		Play.Wait(1f);
		Assert.Same(offered[1], Player.local.corpInstance.corporation);
	}

	[Fact]
	public void RandomRecordIndexesAreDistinctAndNotInPlay() {
		Play.Host();
		Play.Buy();
		Play.Buy();
		List<int> inPlay = Persistent.data.allShowsInPlay.Select(show => show.recordIndex).ToList();
		int records = Persistent.data.allShows.records.Count;
		// Asking for as many indexes as there are records must give exactly the records not in
		// play. Comparing sorted sequences also rules out duplicates.
		List<int> offered = NewShowSelection.GetRandomRecordIndexes(records);
		Assert.Equal(Enumerable.Range(0, records).Except(inPlay).OrderBy(i => i), offered.OrderBy(i => i));
		Assert.Equal(3, NewShowSelection.GetRandomRecordIndexes(3).Distinct().Except(inPlay).Count());
	}

	// The corporations offered, in the order of their Choose buttons
	static List<Corporation> Offered() {
		List<Corporation> offered = new List<Corporation>();
		// Iterating a Transform yields its children in order, which is the order of the Choose
		// buttons.
		foreach (Transform inspector in Persistent.data.newCorporationSelector.selectionPanel) {
			offered.Add(inspector.GetComponent<CorporationInspector>().currentCorp);
		}
		return offered;
	}

	// Develops until a show longer than one schedule unit is offered, and buys it
	static Show BuyLongerThanHalfAnHour() {
		// There is no limit on passes. Each pass spends 0.1 on development and, when no long offer
		// appears, clears the offers.
		while (true) {
			Play.Do("type DevelopmentBudget 0.1");
			Play.Do("click Develop");
			Play.Wait(1f);
			// Lengths are read from screen text such as "Length: 45 min", in offer order.
			List<int> lengths = Regex.Matches(Play.Do("screen ShowSelection"), @"Length: (\d+) min").Select(m => int.Parse(m.Groups[1].Value)).ToList();
			int k = lengths.FindIndex(length => length > 30);
			Play.Do(k < 0 ? "click Clear" : "click Buy#" + (k + 1));
			Play.Wait(0.5f);
			if (k >= 0) {
				// The show just bought is the last one owned.
				return Player.local.ownedShows.Last();
			}
		}
	}
}
