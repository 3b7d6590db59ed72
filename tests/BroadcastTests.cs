/*
 * Drives a hosted game partly through typed Window lines sent by Play (drag, click, type, screen,
 * wait) and partly by calling game objects directly, then asserts on players' stats, shows, budget
 * changes and the printed screen. The shared helpers read the needle from Persistent.data, turn
 * schedule units into play time as a 336th of Play.season each, and record every local budget
 * change in order through BudgetChangedEvent. Tests that need an exact audience replace the
 * needle's sample group and flatten its weekly viewing bias. Many tests end by asserting that
 * Play.Errors() is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// Jobs 6-9, 13 and 14 (broadcasting, ratings graph, business report, show inspector, bots, a player leaving),
// and the rules of the broadcast: viewers' brackets, ad revenue, the season's fees, the shows on air
public class BroadcastTests {
	/// <summary>
	/// Read fresh on each use, so it follows whichever needle Persistent.data holds at that moment.
	/// </summary>
	static Needle needle {
		get { return Persistent.data.needle; }
	}

	// Drags an owned show onto the local schedule that many units ahead of the needle; returns the unit
	static int Schedule(Show show, int ahead) {
		// ahead counts from the needle's current unit; e.g. with the needle at unit 10 and ahead
		// 30 the show is dragged onto Play.Unit(40) and 40 is returned.
		int unit = needle.unitIndex + ahead;
		Play.Do("drag " + Play.NameOf(show) + " " + Play.Unit(unit));
		return unit;
	}

	static void WaitUnits(float units) {
		// A season spans 336 units, 48 a day for seven days as the last test walks them, so one
		// unit lasts Play.season / 336 seconds of play.
		Play.Wait(units * Play.season / 336);
	}

	static void WaitUntil(int unit) {
		// Polls in 0.05-second steps, so it can pass the unit by up to one step; it never returns
		// while unitIndex stays below unit.
		while (needle.unitIndex < unit) {
			Play.Wait(0.05f);
		}
	}

	// Hosts and notes every change of the local budget, its type and by how much, in the order made:
	// noted before the corporation's characteristics answer a change with one of their own
	static Player Host(int bots, out List<KeyValuePair<Stats.CreditType, float>> changes) {
		Player player = Play.Host(bots, false);
		// The out list is copied to a local because a lambda can't capture an out parameter.
		var noted = changes = new List<KeyValuePair<Stats.CreditType, float>>();
		float last = player.budget;
		// Each entry is the difference from the budget at the previous event, so a change made
		// without raising the event is folded into the next entry.
		player.BudgetChangedEvent += (budget, type) => {
			noted.Add(new KeyValuePair<Stats.CreditType, float>(type, budget - last));
			last = budget;
		};
		// The handler is attached before the corporation is chosen, so any change made by choosing
		// is noted too.
		Play.Do("click Choose#1");
		Play.Wait(1f);
		return player;
	}

	static bool Changed(List<KeyValuePair<Stats.CreditType, float>> changes, Stats.CreditType type, float by) {
		// Matches within 1e-4 to absorb float rounding; e.g. an entry of -1.50003 counts as -1.5.
		return changes.Any(change => change.Key == type && Math.Abs(change.Value - by) < 1e-4f);
	}

	// Only these viewers, and all of them watching
	static void Viewers(params Demographic[] viewers) {
		// The sampled audience is replaced outright and the weekly bias is a flat curve at 3 from
		// key 0 to key 7, so every day weighs the same.
		needle.globalDemographics.sampleGroup = viewers.ToList();
		needle.weeklyViewingHabits.bias = new AnimationCurve(new Keyframe(0, 3f), new Keyframe(7, 3f));
	}

	static Demographic Viewer(int age, int income, int yearsOfEducation, float politics) {
		return new Demographic { age = age, income = income, yearsOfEducation = yearsOfEducation, politicsLeftToRight = politics };
	}

	// The name to type for an object under another, as the screen prints it
	static string Named(string under, string name) {
		// name is used as a regex pattern; the first match keeps a #k suffix when the screen
		// numbers duplicates, and a name not printed gives an empty string.
		return Regex.Match(Play.Do("screen " + under), name + @"(#\d+)?(?=: )").Value;
	}

	static string Format(float value) {
		// Invariant culture with at most two decimals; e.g. 1.456 gives "1.46" and 2 gives "2".
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	[Fact]
	public void BroadcastingAWeekBringsRatingsAdsDaysAndASeason() {
		// One bot joins so that a rival exists at playerGroup[1].
		Player player = Host(1, out var changes);
		Show show = Play.Buy(), late = Play.Buy();
		var days = new List<int>();
		Needle.DayStarted += days.Add;
		int unit = Schedule(show, 30);
		Play.Do("drag " + Play.NameOf(late) + " " + Play.Unit(95));
		// The two appeals are summed into one number so a change to either shows up after airing.
		float appeal = show.appeal18To34 + show.appealToWomen;
		WaitUntil(unit);
		// A rival's ratings don't name the local network's shows
		Persistent.data.chartDisplay.highestRatedShowLabel.text = "N/A";
		player.playerGroup[1].stats.LogRatings(new Ratings { rawRatings = ushort.MaxValue });
		Assert.Equal("N/A", Persistent.data.chartDisplay.highestRatedShowLabel.text);
		// 1 + duration units after the start the show has been on air once and gone off, so
		// exactly one average is logged.
		WaitUnits(1 + show.duration);
		Assert.True(show.avgRatings.Single().rawRatings > 0);
		Assert.NotEqual(appeal, show.appeal18To34 + show.appealToWomen);
		Assert.Contains(changes, change => change.Key == Stats.CreditType.Advertising && change.Value > 0);
		// A show cancelled while on air at 11:30pm: the next day still starts
		WaitUntil(95);
		Play.Do("click CancelShow#2");
		// The test expects this wait to close exactly one season, which the Single checks on
		// average ratings and income confirm.
		Play.Wait(Play.season - 40f);
		Assert.True(player.stats.avgRatings.Single().rawRatings > 0);
		Assert.Single(player.stats.incomePerSeason);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 0 }, days);
		// Maintenance is looked for as its own budget change of exactly minus the kept show's
		// cost.
		Assert.True(Changed(changes, Stats.CreditType.Maintenance, -show.maintenanceCost));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void NeedleAirsTheFirstUnitOfTheWeek() {
		Play.Host(0);
		Show show = Play.Buy();
		Play.Do("drag " + Play.NameOf(show) + " " + Play.Unit(0));
		// The needle must cover the rest of crossSpace's width at Needle.speed, plus a quarter
		// second, to come round to unit 0; e.g. width 1000, x 400 and speed 100 give 6.25 seconds.
		Play.Wait((needle.crossSpace.rect.width - needle.rectTransform.anchoredPosition.x) / Needle.speed + 0.25f);
		Assert.Equal(0, needle.unitIndex);
		Assert.Contains(show, needle.showsOnAir);
	}

	[Fact]
	public void RatingsGraphDrawsALinePerTypeEachToggled() {
		Play.Host(0);
		Show show = Play.Buy();
		Schedule(show, 2);
		// Each type but totalRatings is clicked by its enum name; the count of 12 lines asserted
		// after rests on this selection.
		foreach (RatingsReport.RatingsType type in Enum.GetValues(typeof(RatingsReport.RatingsType))) {
			if (type != RatingsReport.RatingsType.totalRatings) {
				Play.Do("click " + type);
			}
		}
		WaitUnits(3f);
		string graph = Play.Do("screen Ratings");
		// Only lines with a nonzero point count, written without leading zeros, are counted.
		Assert.Equal(12, Regex.Matches(graph, @"\[line\] [1-9]\d* points drawn").Count);
		// The toggle's name is read from the screen because it may carry a #k suffix when names
		// repeat.
		Play.Do("click " + Named("RatingsTypes", "totalShare"));
		Assert.DoesNotContain("totalShare", Play.Do("screen Ratings"));
		Play.Do("click " + Named("RatingsTypes", "totalShare"));
		// The half-second wait lets the line turned back on draw its points.
		Play.Wait(0.5f);
		Assert.Matches(@"totalShare#\d+: \[line\] [1-9]", Play.Do("screen Ratings"));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void BusinessReportShowsItsLabelsAndSevenCharts() {
		Player player = Play.Host(0);
		Show show = Play.Buy();
		Schedule(show, 30);
		// A season plus 20 seconds closes the first season, so each per-season list has its entry
		// 0.
		Play.Wait(Play.season + 20f);
		Stats stats = player.stats;
		Assert.True(stats.avgRatings[0].rawRatings > 0);
		Assert.Contains("Budget Surplus:", Play.Do("screen Budget"));
		// Budget expects float's default text between "$" and "M", while Summary is expected in
		// the current culture's currency format c2.
		Assert.Contains("$" + player.budget + "M", Play.Do("screen Budget"));
		Assert.Contains(player.budget.ToString("c2") + "M", Play.Do("screen Summary"));
		string report = Play.Do("screen Report");
		Assert.Contains("Highest rated: " + show.showName, report);
		Assert.Contains("Average development: $1M", report);
		Assert.DoesNotContain("Maintenance: $0M", report);
		// Each key is a button to click and each value is text its chart must print, built from
		// the same stats so the numbers agree.
		var charts = new Dictionary<string, string> {
			{ "IncomePerDay", "Season 1: Mon " + Format(stats.advertisingPerDay[0][0]) },
			{ "IncomePerSeason", "Season / $M: Season 1 " + Format(stats.incomePerSeason[0]) },
			{ "ExpensesPerSeason", "Season / $M: Season 1 " + Format(stats.expensesPerSeason[0]) },
			{ "ExpenseDistribution", "[pie] Development=" + Format(stats.expensesByType[Stats.CreditType.Development]) },
			{ "RatingsPerSeason", "Avg ratings per season: Season 1 " + stats.avgRatings[0].rawRatings },
			{ "RatingsPerDay", "Season 1: Mon " + stats.ratingsPerDay[0][0].rawRatings },
			{ "RatingsByShow", "Viewers watching show: " + show.showName }
		};
		foreach (var chart in charts) {
			Play.Do("click " + chart.Key);
			// The 0.6-second wait lets the chart switch before it is read.
			Play.Wait(0.6f);
			Assert.Contains(chart.Value, Play.Do("screen Chart"));
		}
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void InspectorShowsFieldsSharesAndCancels() {
		Player player = Play.Host(0);
		// A chance of 1 makes the show develop a characteristic whenever the game rolls for one.
		player.chanceForShowToDevelopCharacteristic = 1f;
		Show show = Play.Buy();
		Schedule(show, 2);
		WaitUnits(4f + show.duration);
		Play.Do("click " + Play.NameOf(show));
		string fields = Play.Do("screen ShowInspector");
		Assert.Contains("ShowTitle: " + show.showName, fields);
		Assert.Contains("Runs per week: " + show.timesCanRunPerWeek, fields);
		Assert.Contains("Maintenance: $" + show.maintenanceCost + "M per season", fields);
		var charts = new Dictionary<string, string> {
			{ "SharesByAge", "Share Under 18" }, { "SharesByIncome", "Share Under 30K" }, { "SharesByGender", "Share Among Men" },
			{ "SharesByPolitics", "Share Right Learning" }, { "SharesByEducation", "Share No Higher Ed" }
		};
		foreach (var chart in charts) {
			Play.Do("click " + chart.Key);
			Play.Wait(0.6f);
			Assert.Contains("[graph] " + chart.Value + ": Showing 1 ", Play.Do("screen Chart"));
		}
		Play.Do("click SharesByAge");
		Play.Wait(0.6f);
		// The float cast keeps the division from being integer; e.g. an average of 30 over a total
		// of 120 gives 0.25, printed "0.25".
		float share = show.avgRatings[0].ratingsUnder18 / (float)show.totalRatings[0].ratingsUnder18;
		Assert.Contains("Share Under 18: Showing 1 " + Format(share) + " |", Play.Do("screen Chart"));
		// A second showing averages only its own ticks
		show.LogRatings(new Ratings { rawRatings = 600 });
		show.LogRatings(new Ratings { rawRatings = 800 });
		show.RpcGoingOffAir();
		Assert.Equal(700, show.avgRatings[1].rawRatings);
		Play.Do("click CancelInspectedShow");
		Play.Wait(0.1f);
		// Cancelling must take the show out of the owner's list and the game's, and close the
		// inspector.
		Assert.DoesNotContain(show, player.ownedShows);
		Assert.DoesNotContain(show, Persistent.data.allShowsInPlay);
		Assert.False(Persistent.data.showInspector.gameObject.activeSelf);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void BotsDevelopScheduleAndAnswerEvents() {
		Player player = Play.Host(2);
		// A show with no ratings yet, in its slot or at all, is weighed for rescheduling and cancelling
		Schedule(Play.Buy(), 200);
		Play.Wait(0.5f);
		CorporationCondition condition = player.corpInstance.corporation.conditions[0];
		// float.IsNaN is the predicate, so a NaN in either the reschedule or the cancel scores
		// fails.
		Assert.DoesNotContain(condition.RescheduleUt(player).Concat(condition.CancelShowsUt(player)), float.IsNaN);
		foreach (Player bot in player.playerGroup.Where(member => member.bot)) {
			// A certain local event each day makes each bot go through its event path within the
			// wait.
			bot.chanceOfLocalEventPerDay = 1f;
		}
		// A typed wait returns the log it printed, which is searched for the bot's event line.
		string log = Play.Do("wait 55");
		// Both bots, and only they, must own shows and have them scheduled.
		Assert.Equal(2, player.playerGroup.Count(member => member.bot && member.ownedShows.Any() && member.showsOnSchedule.Any()));
		Assert.Contains("is a bot, so sending event selection to AI", log);
		// A bot's shows on air record its own ratings
		Play.Wait(Play.season);
		Assert.Contains(player.playerGroup.Where(member => member.bot).SelectMany(member => member.ownedShows), show => show.avgRatings.Any(ratings => ratings.rawRatings > 0));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void PlayerLeavingTakesItsShowsOut() {
		Player player = Play.Host(1);
		Show show = Play.Buy();
		Player bot = player.playerGroup[1];
		((NetworkManager)NetworkManager.singleton).OnServerDisconnect(player.connectionToClient);
		Assert.DoesNotContain(show, Persistent.data.allShowsInPlay);
		Assert.DoesNotContain(player, Persistent.data.players);
		Assert.Contains(bot, Persistent.data.players);
		// A second of play after the player leaves must log no errors.
		Play.Wait(1f);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void ViewerCountedInTheSameBracketsByAudienceAndRatings() {
		Player player = Play.Host(0);
		Show show = Play.Buy();
		Demographic[] viewers = {
			Viewer(17, 29, 3, -0.01f), Viewer(18, 30, 4, 0f), Viewer(34, 50, 8, 0f),
			Viewer(35, 51, 9, -0.5f), Viewer(55, 75, 3, 0f), Viewer(56, 76, 4, 0.5f)
		};
		// Counted by hand: ages 17 | 18, 34 | 35, 55 | 56 fall on both sides of each age border;
		// incomes 29 | 30, 50 | 51, 75 | 76 on both sides of each income border; 3 years of
		// education counts as general, 4 to 8 as undergrad and 9 as grad; politics at or above 0
		// counts conservative and below 0 liberal; all six count as men.
		var expected = new Ratings {
			rawRatings = 6, ratingsUnder18 = 1, ratings18To34 = 2, ratings35To55 = 2, ratings55Plus = 1, ratingsWithMen = 6,
			ratingsWithGeneralEd = 2, ratingsWithUndergrads = 3, ratingsWithGrads = 1,
			ratingsUnder30K = 1, ratings30To50K = 2, ratings50To75K = 2, ratings75KPlus = 1, ratingsWithConservatives = 4, ratingsWithLiberals = 2
		};
		var alone = new Ratings();
		foreach (Demographic viewer in viewers) {
			// Passed by ref, so each viewer's counts add up in the same Ratings.
			viewer.DemographicToRatings(ref alone);
		}
		Assert.Equal(expected, alone);
		var delivered = new List<Ratings>();
		player.RatingsLoggedEvent += delivered.Add;
		Viewers(viewers);
		Schedule(show, 2);
		WaitUnits(3f);
		// With only these viewers sampled, the needle's ratings and the last ones delivered must
		// equal the hand count, so all three use the same brackets.
		Assert.Equal(expected, needle.currentRatings);
		Assert.Equal(expected, delivered.Last());
	}

	[Fact]
	public void AdRevenueScalesWithItsModifiers() {
		Player player = Host(0, out var changes);
		Show show = Play.Buy();
		// Sixty viewers with ages 10 to 69, incomes 15 to 133, education years 0 to 11 and
		// politics alternating -0.5 and 0.5, so every age and income bracket has viewers.
		Viewers(Enumerable.Range(0, 60).Select(i => Viewer(10 + i, 15 + 2 * i, i % 12, i % 2 - 0.5f)).ToArray());
		Schedule(show, 2);
		// The second run starts after the first ends, so one airing is paid before the modifiers
		// and an identical one after.
		Schedule(show, 4 + show.duration);
		WaitUnits(3f + show.duration);
		float before = changes.Last(change => change.Key == Stats.CreditType.Advertising).Value;
		AdRevenue rates = needle.globalDemographics.adRevenue;
		float rate18To34 = rates.adValue18To34, rate75KPlus = rates.adValue75KPlus;
		ModifyAdRevenues effect = new GameObject("Boom").AddComponent<ModifyAdRevenues>();
		effect.player = player;
		// Every age and income modifier is 2, so each bracket's ad value, and with it an identical
		// airing's revenue, should double.
		effect.modUnder18 = effect.mod18To34 = effect.mod35To55 = effect.mod55Plus = 2f;
		effect.modUnder30K = effect.mod30To50K = effect.mod50To75K = effect.mod75KPlus = 2f;
		// The effect is applied as if its option had been chosen, with no event object passed.
		effect.OptionSelected(null);
		Assert.Equal(2 * rate18To34, rates.adValue18To34);
		Assert.Equal(2 * rate75KPlus, rates.adValue75KPlus);
		WaitUnits(2f + show.duration);
		float after = changes.Last(change => change.Key == Stats.CreditType.Advertising).Value;
		Assert.True(before > 0);
		// The range 1.99 to 2.01 allows for float rounding in the revenue sums.
		Assert.InRange(after / before, 1.99f, 2.01f);
	}

	[Fact]
	public void SeasonChargesEveryNetworkMaintenanceUntilSyndication() {
		Player player = Host(1, out var changes);
		Player bot = player.playerGroup[1];
		Show syndicated = Play.Buy();
		Show young = Play.Buy();
		// At the season's end the show at ten seasons is expected to pay a syndication bonus and
		// the one at nine to be charged maintenance; both count one season more.
		syndicated.seasonsOnAir = 10;
		young.seasonsOnAir = 9;
		float bonus = 0f;
		// The bonus is read at the moment a Syndication change is raised and kept otherwise, to
		// compare with the noted change.
		player.BudgetChangedEvent += (budget, type) => bonus = type == Stats.CreditType.Syndication ? syndicated.syndicationBonus : bonus;
		Play.Wait(Play.season);
		Assert.Equal(11, syndicated.seasonsOnAir);
		Assert.Equal(10, young.seasonsOnAir);
		Assert.True(bonus > 0 && Changed(changes, Stats.CreditType.Syndication, bonus));
		Assert.True(Changed(changes, Stats.CreditType.Maintenance, -young.maintenanceCost));
		// A bot's shows, new at the start, also reach one season, so seasons are counted for every
		// network.
		Assert.Contains(bot.ownedShows, show => show.seasonsOnAir == 1);
	}

	[Fact]
	public void ShowsOnAirAreThoseScheduledInThatUnit() {
		Play.Host(1);
		Show show = Play.Buy();
		int unit = Schedule(show, 60);
		// Six seconds let the bot schedule shows of its own.
		Play.Wait(6f);
		Assert.All(Persistent.data.players, member => Assert.NotEmpty(member.showsOnSchedule));
		Assert.Contains(show, Persistent.data.GetAllShowsOnAir(unit));
		// The unit before the run and the first unit after it bound the show on both sides.
		Assert.DoesNotContain(show, Persistent.data.GetAllShowsOnAir(unit - 1));
		Assert.DoesNotContain(show, Persistent.data.GetAllShowsOnAir(unit + show.duration));
		// Rebuilds each of the week's 336 units from every player's schedule: an entry covers
		// scheduleIndex up to scheduleIndex + duration - 1, e.g. index 40 and duration 2 cover 40
		// and 41; Assert.Equal on sequences also demands the same order.
		for (int i = 0; i < 48 * 7; i++) {
			var scheduled = Persistent.data.players.SelectMany(member => member.showsOnSchedule)
				.Where(entry => entry.scheduleIndex <= i && i < entry.scheduleIndex + entry.linkedShow.duration)
				.Select(entry => entry.linkedShow);
			Assert.Equal(scheduled, Persistent.data.GetAllShowsOnAir(i));
		}
	}
}
