/*
 * Exercises events, corporation characteristics and victory conditions, partly through typed
 * screen lines and partly by calling game objects directly, and checks budgets, shows, ratings and
 * screen text. The helpers rig the shared collections in Persistent.data: one event can be made
 * certain and every other impossible, a characteristic's prefab can be changed before use, and the
 * local corporation's characteristics can be replaced through the player's own commands. Budget
 * changes are recorded as (type, by, was) through BudgetChangedEvent, so a test can check the last
 * change's type and size, or its size relative to the budget before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Credit = Stats.CreditType;

// Jobs 10-12 (events, corporation characteristics in play, victory), and the rules they rest on: the conditions'
// scores, the events' chances and text tags, every effect kind, characteristics' moments and lifetimes
public class EventsAndVictoryTests {
	static Persistent data {
		get { return Persistent.data; }
	}

	static ShowEvent Event(string title) {
		// Show events are searched before global ones; First throws InvalidOperationException when
		// no title matches.
		return data.showEventCollection.events.Concat(data.globalEventCollection.events).First(e => e.title == title);
	}

	// Every other event is made impossible
	static void Only(string title) {
		foreach (ShowEvent e in data.showEventCollection.events.Concat(data.globalEventCollection.events)) {
			// Both collections are set, so the named event is the only one with a positive base
			// chance.
			e.baseChance = e.title == title ? 100f : -100f;
		}
	}

	// The event shown as RpcLocalEvent shows it, once the previous one has faded
	static void Inspect(string title, Show show = null) {
		// Waiting a second before and after InspectEvent lets the panel settle, so its option
		// buttons are on screen when clicked.
		Play.Wait(1f);
		data.eventSelection.InspectEvent(Event(title), show);
		Play.Wait(1f);
	}

	// Clicks an option; returns the screen after
	static string Answer(string title, int option, Show show = null) {
		Inspect(title, show);
		// Options are numbered as Names finds them, the same numbering the screen prints.
		Play.Do("click Option(Clone)#" + option);
		return Play.Do("screen Events");
	}

	static void WaitDay() {
		// A season holds seven days, so a seventh of it passes one day.
		Play.Wait(Play.season / 7);
	}

	static int Index(string characteristic) {
		// Gives -1 for a name not in the collection.
		return data.corpCharCollection.characteristics.FindIndex(c => c.name == characteristic);
	}

	static T Prefab<T>(string characteristic) {
		// The cast through object lets any T be named and is checked only at run time, throwing
		// InvalidCastException for a wrong type.
		return (T)(object)data.corpCharCollection.characteristics[Index(characteristic)];
	}

	static int Count(Show show, string trait) {
		// Each stored entry is resolved through GetCharacteristic and repeats each count, so this
		// is how many times the trait was added.
		return show.characteristics.Count(c => data.GetCharacteristic(c).name == trait);
	}

	static T Condition<T>() {
		// Takes the first condition of that type over all corporations, in collection order.
		return data.corpCollection.corporations.SelectMany(c => c.conditions).OfType<T>().First();
	}

	// The local corporation's characteristics become these, by the game's own commands
	static CorporationInstance Give(Player player, params string[] names) {
		// The indices are copied first because the remove commands change the list being walked.
		foreach (int index in player.corpInstance.corpCharacteristics.ToArray()) {
			player.CmdRemoveCharacteristicFromCorporation(index);
		}
		foreach (string name in names) {
			player.CmdAddCharacteristicToCorporation(Index(name));
		}
		return player.corpInstance;
	}

	// Hosts alone and picks that corporation by its Choose button, every free one offered with no random characteristics
	static Player Pick(string corporation, Action beforeChoosing = null) {
		Play.Host(0, false);
		foreach (Corporation corp in data.corpCollection.corporations) {
			// With random characteristics off, each corporation offered carries only its fixed
			// ones.
			corp.chanceOfRandomCharacteristic = 0f;
		}
		data.newCorporationSelector.SelectNewCorporation(5, data.gameState.availableCorporations);
		Play.Wait(1f);
		beforeChoosing?.Invoke();
		string screen = Play.Do("screen CorporationSelection");
		// Reuses the #k suffix of the CorporationName line that reads this corporation; with no
		// suffix, the only Choose button is clicked.
		Play.Do("click Choose" + Regex.Match(screen, "CorporationName(#\\d+)?: " + corporation).Groups[1].Value);
		Play.Wait(1f);
		return Player.local;
	}

	// Every change of the local budget: its type, by how much and from what
	static List<(Credit type, float by, float was)> Changes(Player player) {
		var changes = new List<(Credit type, float by, float was)>();
		float last = player.budget;
		player.BudgetChangedEvent += (budget, type) => {
			// Reads player.budget rather than the event's value; e.g. a budget going from 10 to
			// 9.5 is noted as (type, -0.5, 10).
			changes.Add((type, player.budget - last, last));
			last = player.budget;
		};
		return changes;
	}

	static void Last(List<(Credit type, float by, float was)> changes, Credit type, float by) {
		Assert.Equal(type, changes.Last().type);
		// The size is compared to four decimal places.
		Assert.Equal(by, changes.Last().by, 4);
	}

	[Fact]
	public void ALocalEventStrikesOnANewDayAndItsChainedEventApplies() {
		Player player = Play.Host(0);
		// Giving no names clears every characteristic, so none answers the budget changes or
		// events.
		Give(player);
		Show show = Play.Buy();
		show.quality = 0.5f;
		var changes = Changes(player);
		Only("Controversial Episode");
		// A certain local event on the next day, then the chance goes back to 0 so no second event
		// arrives.
		player.chanceOfLocalEventPerDay = 1f;
		WaitDay();
		player.chanceOfLocalEventPerDay = 0f;
		string screen = Play.Do("screen Events");
		Assert.Contains("EventTitle: Controversial Episode", screen);
		Assert.Contains("the latest " + show.showName + ".", screen);
		Assert.Contains("Pay the fine ($0.5-1.5M and 2-5% of the budget)", screen);
		Assert.Contains("Appeal (50% chance, $0.5M in legal fees)", screen);
		float quality = show.quality;
		// Option 3 lowers quality by 0.1 and chains Apology Tour, which the screen shows next.
		Play.Do("click Option(Clone)#3");
		Assert.Equal(quality - 0.1f, show.quality, 4);
		float men = show.appealToMen;
		screen = Play.Do("screen Events");
		Assert.Contains("EventTitle: Apology Tour", screen);
		Assert.Contains("Option(Clone)#1: Close", screen);
		Play.Do("click Option(Clone)#2");
		// Apology Tour's option 2 costs 0.5 as an Other change and raises the show's appeal to
		// men.
		Last(changes, Credit.Other, -0.5f);
		Assert.True(show.appealToMen > men);
		Play.Wait(1f);
		Assert.DoesNotContain("Option", Play.Do("screen Events"));
		// Queued before another event, the chained event and its confirmation follow; closing them leaves the other
		Inspect("Controversial Episode", show);
		data.eventSelection.InspectEvent(Event("Surprise Audit"));
		Play.Do("click Option(Clone)#3");
		// Answering option 3 puts Apology Tour first and the queued audit second; dismissing the
		// confirmation with option 1 leaves the audit alone on top.
		Assert.Matches("EventTitle#1: Apology Tour(.|\n)*EventTitle#2: Surprise Audit", Play.Do("screen Events"));
		Play.Do("click Option(Clone)#1");
		Assert.Matches("^ *EventTitle: Surprise Audit", Play.Do("screen Events"));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void AConfirmationTellsWhatTheOptionDidAndDismisses() {
		Player player = Play.Host(0);
		Give(player);
		Show show = Play.Buy();
		var changes = Changes(player);
		// Ratings Slump option 2 sells the show, paying an Investment change equal to the sum its
		// confirmation prints.
		string screen = Answer("Ratings Slump", 2, show);
		Assert.DoesNotContain(show, player.ownedShows);
		Assert.Equal(Credit.Investment, changes.Last().type);
		// The printed amount is parsed back and compared to four places.
		Assert.Equal(changes.Last().by, float.Parse(Regex.Match(screen, @"fetched \$([\d.]+)M").Groups[1].Value), 4);
		Assert.Contains("Option(Clone): OK", screen);
		Play.Do("click Option(Clone)");
		Play.Wait(1f);
		Assert.DoesNotContain("Option", Play.Do("screen Events"));
	}

	[Fact]
	public void AGlobalEventReachesEveryPlayer() {
		Play.Host(1);
		AdRevenue ads = data.needle.globalDemographics.adRevenue;
		float value = ads.adValue18To34;
		Only("Advertising Boom");
		// The global chance lives on the game state, not the player, and is zeroed after the day
		// so only one event comes.
		data.gameState.chanceOfGlobalEventPerDay = 1f;
		WaitDay();
		data.gameState.chanceOfGlobalEventPerDay = 0f;
		Assert.True(ads.adValue18To34 > value);
		// value is taken again so the next check measures only the clicked option's effect.
		value = ads.adValue18To34;
		Assert.Contains("advertisers paying 1.1x for young adult viewers", Play.Do("screen Events"));
		Play.Do("click Option(Clone)");
		Assert.True(ads.adValue18To34 > value);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void TextTagsTakeTheValuesSetForTheEvent() {
		Play.Host(0);
		// The text set for the first option's first variable appears verbatim in the description.
		Event("Advertising Boom").optionEffects[0].varsToSetPerEffect[0].vars[0].valueToSet = "1.3";
		Inspect("Advertising Boom");
		Assert.Contains("paying 1.3x", Play.Do("screen Events"));
	}

	[Fact]
	public void EventsForcedOnOtherPlayersReachABotThatAnswers() {
		Play.Host(1);
		Player bot = data.players.First(p => p.bot);
		// A bot licensing its whole lineup doesn't touch the local network's shows
		Show show = Play.Buy();
		int merch = Count(show, "Merchandised");
		ShowEvent offer = Event("Merchandising Offer");
		// Only options whose first effect adds a characteristic to every show are kept, and that
		// effect is forced, so the bot's answer must use it.
		offer.optionEffects.RemoveAll(option => !(option.list.FirstOrDefault() is AddCharToAllShowsOption));
		((AddCharToAllShowsOption)offer.optionEffects[0].list[0]).randomChance = 1f;
		// The event goes straight to the bot through its bot field.
		bot.bot.InspectEvent(offer);
		Assert.Equal(merch, Count(show, "Merchandised"));
		Inspect("Rivals Get Careless");
		float budget = bot.budget;
		// Rivals Get Careless is answered by the local player but acts on the bot: option 1 costs
		// it money.
		Play.Do("click Option(Clone)#1");
		Assert.True(bot.budget < budget);
		Inspect("Rivals Get Careless");
		budget = bot.budget;
		Play.Do("click Option(Clone)#2");
		// Option 2 can end either way, so either outcome passes: the bot loses 0.5, or its local
		// event chance becomes 0.05, each within 1e-4.
		Assert.True(Math.Abs(bot.budget - budget + 0.5f) < 1e-4f || Math.Abs(bot.chanceOfLocalEventPerDay - 0.05f) < 1e-4f);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void EventConditionsMakeAnEventCertainOrImpossible() {
		Player player = Play.Host(0);
		Show show = Play.Buy();
		ShowEvent[] events = new[] { "Ratings Slump", "Studio Fire", "Viral Moment", "Controversial Episode", "Rivals Get Careless" }.Select(Event).ToArray();
		foreach (ShowEvent e in events) {
			// With base chance 0, each event's first condition alone decides eligibility.
			e.baseChance = 0f;
		}
		((ShowQualityCondition)events[0].conditions[0]).chancePerCompleteQuality = 10f;
		((ShowQualityCondition)events[1].conditions[0]).chancePerCompleteQuality = 10f;
		((ShowTypeCondition)events[2].conditions[0]).chanceIfTypeMatch = 200;
		((ShowStatsCondition)events[3].conditions[0]).fccThreatLevelChance = 10f;
		((VictoryPointsCondition)events[4].conditions[0]).chancePerVictoryPercent = 10f;
		// First setup: quality 0, an Island Survivors record and half victory progress, where all
		// but Studio Fire are expected eligible.
		show.quality = 0f;
		show.recordIndex = data.allShows.records.FindIndex(r => r.name == "Island Survivors");
		player.corpInstance.victoryProgress = 0.5f;
		Assert.Equal(new[] { true, false, true, true, true }, events.Select(e => e.CheckIfEligible(show, player)));
		// The opposite setup, top quality, a news record and no progress, flips every answer.
		show.quality = 1f;
		show.recordIndex = data.allShows.records.FindIndex(r => r.name == "Channel 9 Evening News");
		player.corpInstance.victoryProgress = 0f;
		Assert.Equal(new[] { false, true, false, false, false }, events.Select(e => e.CheckIfEligible(show, player)));
	}

	[Fact]
	public void ShowEffectsChangeTheShowAndLoyalAudiencesKeepTheirGrowth() {
		Player player = Play.Host(0);
		// Loyal Audiences is the only characteristic, so it alone decides whether appeal can drop.
		Give(player, "Loyal Audiences");
		Show show = Play.Buy(), other = Play.Buy();
		show.quality = 0.5f;
		var changes = Changes(player);
		float men = show.appealToMen;
		int cult = Count(show, "Cult Following");
		Answer("Viral Moment", 1, show);
		Assert.True(show.appealToMen > men && Count(show, "Cult Following") == cult + 1);
		men = show.appealToMen;
		Answer("Viral Moment", 3, show);
		// With Loyal Audiences, option 3 leaves appeal to men unchanged; once it's removed, the
		// same option lowers it.
		Assert.Equal(men, show.appealToMen);
		player.CmdRemoveCharacteristicFromCorporation(Index("Loyal Audiences"));
		Answer("Viral Moment", 3, show);
		Assert.True(show.appealToMen < men);
		int stars = Count(show, "Star Power");
		Answer("Star Walks Off Set", 3, show);
		// Option 3 costs 1.5 as Commission and adds one Star Power entry.
		Last(changes, Credit.Commission, -1.5f);
		Assert.Equal(stars + 1, Count(show, "Star Power"));
		Assert.Contains("The show loses its star power and some of its audience.", Answer("Star Walks Off Set", 2, show));
		Play.Do("click Option(Clone)");
		// Once the confirmation is dismissed, the Star Power count is back to what it was before
		// option 3.
		Assert.Equal(stars, Count(show, "Star Power"));
		// Starting from 5, option 1 must bring quality into the range 0 to 1.
		show.quality = 5f;
		Answer("Star Walks Off Set", 1, show);
		Assert.InRange(show.quality, 0f, 1f);
		Answer("Viral Moment", 2, show);
		Assert.Equal(0.07f, player.overdevelopmentBonus, 4);
		int merch = Count(other, "Merchandised");
		Answer("Merchandising Offer", 1, show);
		Assert.Equal(Credit.Commission, changes.Last().type);
		// Merchandising option 1 pays a Commission of 1 to 2.
		Assert.InRange(changes.Last().by, 1f, 2f);
		((AddCharToAllShowsOption)Event("Merchandising Offer").optionEffects[1].list[0]).randomChance = 1f;
		// With randomChance forced to 1, option 2 adds Merchandised to every show, the other one
		// included.
		Answer("Merchandising Offer", 2, show);
		Assert.Equal(merch + 1, Count(other, "Merchandised"));
		// Afterwards no show is owned and the last change is an Investment of 3.
		Answer("Studio Fire", 1, show);
		Assert.Empty(player.ownedShows);
		Last(changes, Credit.Investment, 3f);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void CorporationAndChanceEffectsApply() {
		Player player = Play.Host(0);
		// Probation is the only characteristic at first.
		CorporationInstance corp = Give(player, "Probation");
		var changes = Changes(player);
		Answer("Bad Press", 2);
		Assert.Equal(new[] { 0.05f, 0.01f }, new[] { player.chanceOfLocalEventPerDay, data.gameState.chanceOfGlobalEventPerDay });
		// Both chances are zeroed so no event interrupts the rest of the test.
		player.chanceOfLocalEventPerDay = data.gameState.chanceOfGlobalEventPerDay = 0f;
		Answer("Surprise Audit", 2);
		// by over was is the change as a share of the budget before it; e.g. -0.5 on 10 is -0.05,
		// inside -8% to -2%.
		Assert.InRange(changes.Last().by / changes.Last().was, -0.08f, -0.02f);
		AdRevenue ads = data.needle.globalDemographics.adRevenue;
		float value = ads.adValue55Plus;
		Answer("Market Turmoil", 1);
		Assert.NotEqual(value, ads.adValue55Plus);
		Answer("Talent Agency Offer", 1);
		Assert.Equal(0.25f, player.chanceForShowToDevelopCharacteristic, 4);
		Answer("Regulatory Review", 1);
		Answer("Regulatory Review", 2);
		Last(changes, Credit.Other, -1f);
		// After both answers the list is exactly IncreaseQuality then Taxes, so Probation is gone;
		// option 2 cost 1 as Other.
		Assert.Equal(new[] { typeof(IncreaseQuality), typeof(Taxes) }, corp.characteristics.Select(c => c.GetType()));
		// Buyout option 1 reopens the selection; choosing the first corporation offered must give
		// another one and mark the old one available again.
		Answer("Buyout Offer", 1);
		Play.Wait(1f);
		Play.Do("click Choose#1");
		Play.Wait(1f);
		Assert.NotEqual(corp.corpIndex, player.corpInstance.corpIndex);
		Assert.True(data.gameState.availableCorporations[corp.corpIndex]);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void FinesAndAppealsCountForTheFinedNetworkOnly() {
		Player player = Play.Host(1);
		Give(player);
		Show show = Play.Buy();
		var changes = Changes(player);
		Answer("Controversial Episode", 1, show);
		Assert.Equal(1, player.stats.numTimesFinedByFcc);
		Assert.True(changes.Last().type == Credit.Fines && changes.Last().by < 0f);
		string screen = Answer("Controversial Episode", 2, show);
		// The appeal can end either way, matched by the pattern; each costs at least 0.5.
		Assert.Matches(@"The FCC dropped the case\. You paid \$0\.5M|The appeal failed: a fine of \$[\d.]+M on top", screen);
		Assert.True(changes.Last().by <= -0.5f);
		// The bot, never fined, still counts zero.
		Assert.Equal(0, data.players.First(p => p.bot).stats.numTimesFinedByFcc);
	}

	[Fact]
	public void CharacteristicsActAtGameStartAndScaleABudgetChangeOnce() {
		Player player = Pick("Blackrock Holdings");
		// Blackrock's characteristics at game start leave the budget at 14.4.
		Assert.Equal(14.4f, player.budget, 4);
		Show show = Play.Buy();
		var changes = Changes(player);
		Play.Wait(Play.season);
		// The season's maintenance sums to 0.8 of the cost, so the cut applies once; e.g. a cost
		// of 2 charges 1.6, where cutting twice would charge 1.28.
		Assert.Equal(-0.8f * show.maintenanceCost, changes.Where(c => c.type == Credit.Maintenance).Sum(c => c.by), 4);
		Assert.Equal("", Play.Errors());

		// Probation's first season is compared with the budget the game started with: a losing one tightens it
		player = Pick("Shock TV", () => Prefab<Probation>("Probation").chanceToChangeProbationLevel = 1f);
		// The lambda set the Probation prefab's chance before Choose was clicked, so the chosen
		// corporation's Probation already changes level with certainty.
		Play.Buy();
		Play.Wait(Play.season);
		// A losing first season leaves probationThreat at 0.6.
		Assert.Equal(0.6f, player.corpInstance.characteristics.OfType<Probation>().Single().probationThreat, 4);
	}

	[Fact]
	public void CharacteristicsActEachDay() {
		Player player = Play.Host(1);
		Give(player, "Investor Backing", "Debt Collector", "Critical Darling");
		Show show = Play.Buy();
		show.quality = 2f;
		// The bot is put deep in debt before the day passes.
		data.players.First(p => p.bot).budget = -100f;
		var changes = Changes(player);
		WaitDay();
		// Within one day two positive Investment changes and exactly one positive Press change are
		// expected.
		Assert.Equal(2, changes.Count(c => c.type == Credit.Investment && c.by > 0f));
		Assert.Single(changes, c => c.type == Credit.Press && c.by > 0f);
		// A bot's characteristics act on its own shows: no pay for the local network's, no change to them
		Player bot = data.players.First(p => p.bot);
		// The bot's shows go to quality 0 so that its characteristics acting on the local show,
		// still at 2, would show up.
		foreach (Show own in bot.ownedShows) {
			own.quality = 0f;
		}
		Give(bot, "Severance Clause");
		float budget = bot.budget;
		// The prefabs' daily and season hooks are called directly with the bot as their player.
		Prefab<IncomeFromCriticalReception>("Critical Darling").OnDayStarted(1, bot);
		Prefab<ModifyQuality>("Unpredictable Talent").OnSeasonStarted(bot);
		Assert.Equal(2f, show.quality);
		Play.Do("click CancelShow#1");
		// Cancelling the local show must not touch the bot's budget, though Severance Clause is on
		// the bot.
		Assert.Equal(budget, bot.budget);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void CharacteristicsActEachSeasonAndLeaveAfterTheirSeasons() {
		Player player = Play.Host(0);
		Prefab<Probation>("Probation").chanceToChangeProbationLevel = 1f;
		// Government Levy lasts two seasons here, so it is gone after the second wait.
		Prefab<Taxes>("Government Levy").maxSeasons = 2;
		CorporationInstance corp = Give(player, "Government Levy", "Startup Grant", "Prestige Drama", "Probation");
		Show show = Play.Buy();
		show.quality = 0.5f;
		var changes = Changes(player);
		Play.Wait(Play.season);
		var tax = changes.Single(c => c.type == Credit.Fines);
		// The levy takes 5% of the budget before it; e.g. 10 gives -0.5.
		Assert.Equal(-0.05f, tax.by / tax.was, 4);
		Assert.InRange(changes.Single(c => c.type == Credit.Investment).by, 1f, 2f);
		// Quality moves from 0.5 exactly when the show is a drama.
		Assert.Equal(show.type == Show.Type.drama, show.quality != 0.5f);
		Assert.Contains("EventTitle: Probation Eased", Play.Do("screen Events"));
		Play.Wait(Play.season);
		// One Investment change per season, two in all; after that Startup Grant and the levy have
		// left both lists, which keep the same length.
		Assert.Equal(2, changes.Count(c => c.type == Credit.Investment));
		Assert.DoesNotContain(corp.characteristics, c => c is GradualIncomeCorp || c is Taxes);
		Assert.DoesNotContain(corp.corpCharacteristics, i => i == Index("Startup Grant") || i == Index("Government Levy"));
		Assert.Equal(corp.corpCharacteristics.Count, corp.characteristics.Count);
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void CharacteristicsActWhenShowsAreDevelopedBoughtAndCancelled() {
		var quality = new Dictionary<Show, float>();
		// Each show's quality is noted as it is bought, with the handler attached before choosing
		// so the first show is caught too.
		Player player = Pick("Sunrise Family Network", () => Player.ShowPurchasedEvent += show => quality[show] = show.quality);
		// chanceToPick 100 makes Meddling Board pick the developed show itself, raising an
		// Executive Decision event.
		Prefab<RandomlyChooseNewShow>("Meddling Board").chanceToPick = 100;
		Give(player, "Meddling Board", "Focus Groups", "Severance Clause");
		var changes = Changes(player);
		Play.Do("type DevelopmentBudget 1");
		Play.Do("click Develop");
		Play.Wait(2.5f);
		Assert.Single(player.ownedShows);
		Assert.Contains("Executive Decision", Play.Do("screen Events"));
		player.CmdRemoveCharacteristicFromCorporation(Index("Meddling Board"));
		Show[] shows = { player.ownedShows[0], Play.Buy(), Play.Buy(), Play.Buy() };
		// Rounded to four places: the first three shows get 0.1 more quality and the fourth none,
		// after which Focus Groups has left the corporation.
		Assert.Equal(new[] { 0.1f, 0.1f, 0.1f, 0f }, shows.Select(s => (float)Math.Round(s.quality - quality[s], 4)));
		Assert.DoesNotContain(player.corpInstance.characteristics, c => c is IncreaseQuality);
		Assert.DoesNotContain(Index("Focus Groups"), player.corpInstance.corpCharacteristics);
		Play.Do("click CancelShow#1");
		Show cancelled = shows.Single(s => !player.ownedShows.Contains(s));
		// The last two changes are 0.5 and a quarter of the cancelled show's cost, both rounded to
		// three places.
		Assert.Equal(new[] { 0.5, Math.Round(cancelled.cost * 0.25, 3) }, changes.Skip(changes.Count - 2).Select(c => Math.Round(c.by, 3)));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void LakesideWinsOnceAfterASeasonOnBudget() {
		Player player = Pick("Lakeside Broadcasting");
		Play.Wait(Play.season);
		// One season on budget brings victory progress to 1.
		Assert.Equal(1f, player.corpInstance.victoryProgress);
		Assert.Contains("has won, in place 1!", Play.Do("screen Victory"));
		// Inspected twice, the condition shows the season's score both times
		for (int i = 0; i < 2; i++) {
			Play.Do("click NetworkLabel#1");
			Play.Wait(1f);
			string screen = Play.Do("screen CorporationSelection");
			Assert.Contains("Victory progress: 100%", screen);
			Assert.Contains("consecutive seasons. (100%)", screen);
			Play.Do("click CloseCorporations");
			Play.Wait(1f);
		}
		// Another season must not win again: place and victory count stay at 1.
		Play.Wait(Play.season);
		Assert.Equal(1, player.corpInstance.victoryPlace);
		Assert.Equal(1, data.gameState.victoryCount);
		// A condition counts at most its ten points: Shock TV's fines alone don't win
		Corporation shock = data.corpCollection.corporations.Single(c => c.corpName == "Shock TV");
		player.stats.numTimesFinedByFcc = 2;
		// Two fines give Shock TV's fine condition its full ten points; the second call's 0.5
		// shows that alone is only half of winning.
		shock.CheckForVictory(player);
		Assert.Equal(0.5f, shock.CheckForVictory(player));
		Assert.Equal("", Play.Errors());
	}

	[Fact]
	public void BudgetConditionsScoreTheNetworksMoney() {
		Player player = Play.Host(2);
		Player[] others = data.players.Where(p => p != player).ToArray();
		var growth = Condition<GrowthCondition>();
		// Scored for a bot, the bot's own shows count
		others[0].CmdBuyShow(0, new int[0], new ShowPurchaseOptions());
		// A fresh condition needing one season scores the bot, whose own show was just bought, at
		// 10.
		GrowthCondition fresh = new GameObject("Growth").AddComponent<GrowthCondition>();
		fresh.numSeasonsBeforeVictory = 1;
		Assert.Equal(10, fresh.VictoryPointsMet(others[0]));
		Play.Buy();
		player.budget = 10f;
		Assert.Equal(5, growth.VictoryPointsMet(player));
		Play.Buy();
		player.budget = 12f;
		Assert.Equal(10, growth.VictoryPointsMet(player));
		// Scores depend on earlier calls: 10 after a buy and budget 12, then 0 on the very next
		// call with nothing changed.
		Assert.Equal(0, growth.VictoryPointsMet(player));
		player.budget = 6f;
		others[0].budget = -1f;
		others[1].budget = 3f;
		var most = Condition<MostMoneyCondition>();
		// Calls with the same budgets climb 3, 6, 10, so the condition keeps a count across calls
		// while the player is richest.
		Assert.Equal(new[] { 3, 6, 10 }, Enumerable.Range(0, 3).Select(i => most.VictoryPointsMet(player)).ToArray());
		Assert.Equal(10, Condition<BudgetTargetCondition>().VictoryPointsMet(player));
		Assert.Equal(10, Condition<EnemiesUnderBudgetCondition>().VictoryPointsMet(player));
		player.budget = -4f;
		others[0].budget = 1f;
		// Below zero the player loses the lead and the target, and every budget condition scores
		// 0.
		Assert.Equal(0, most.VictoryPointsMet(player));
		Assert.Equal(0, Condition<BudgetTargetCondition>().VictoryPointsMet(player));
		Assert.Equal(0, Condition<EnemiesUnderBudgetCondition>().VictoryPointsMet(player));
		var fines = Condition<FccFinesCondition>();
		// Two fines score 10 and one scores 0, matching the threshold of more than 1 in its info
		// text.
		Assert.StartsWith("Attract more than 1 from", fines.info);
		player.stats.numTimesFinedByFcc = 2;
		Assert.Equal(10, fines.VictoryPointsMet(player));
		player.stats.numTimesFinedByFcc = 1;
		Assert.Equal(0, fines.VictoryPointsMet(player));
	}

	[Fact]
	public void ShowConditionsScoreTheShowsKeptAndTheirShare() {
		Player player = Play.Host(1);
		Give(player);
		Show[] shows = { Play.Buy(), Play.Buy(), Play.Buy() };
		// Both QualityCondition instances are scored together, in collection order.
		var quality = data.corpCollection.corporations.SelectMany(c => c.conditions).OfType<QualityCondition>().ToArray();
		foreach (Show show in shows) {
			show.quality = 0.7f;
		}
		Assert.Equal(new[] { 10, 0 }, quality.Select(c => c.VictoryPointsMet(player)));
		shows[0].quality = shows[1].quality = 0.3f;
		// All three at 0.7 satisfy the first condition fully; with two at 0.3 it scores 3 and the
		// second scores 10.
		Assert.Equal(new[] { 3, 10 }, quality.Select(c => c.VictoryPointsMet(player)));
		for (int i = 0; i < 3; i++) {
			// The shows go to units 30, 34 and 38.
			Play.Do("drag " + Play.NameOf(shows[i]) + " " + Play.Unit(30 + 4 * i));
		}
		Play.Wait(0.5f);
		var maintain = Condition<MaintainShowsCondition>();
		// As with growth, the first call scores 0 and the next 10.
		Assert.Equal(new[] { 0, 10 }, new[] { maintain.VictoryPointsMet(player), maintain.VictoryPointsMet(player) });
		// Dragging the first Program(Clone) onto the Canvas lowers the score to 6.
		Play.Do("drag Program(Clone)#1 Canvas");
		Play.Wait(0.5f);
		Assert.Equal(6, maintain.VictoryPointsMet(player));

		// A show scheduled outside the dayparts counted leaves only itself out
		Play.Do("drag " + Play.NameOf(shows[0]) + " " + Play.Unit(2));
		Play.Wait(0.5f);
		var ratings = Condition<HighestRatingsCondition>();
		// raw builds a Ratings with only rawRatings set.
		Func<int, Ratings> raw = n => new Ratings { rawRatings = (ushort)n };
		foreach (Show show in shows) {
			// Each show's type is marked as counted.
			ratings.enumFlags[(int)show.type] = true;
			// Each show gets two showings at 800 of 1000 viewers.
			show.avgRatings.AddRange(new[] { raw(800), raw(800) });
			show.totalRatings.AddRange(new[] { raw(1000), raw(1000) });
		}
		// Repeated calls score 5, then 10.
		Assert.Equal(new[] { 5, 10 }, new[] { ratings.VictoryPointsMet(player), ratings.VictoryPointsMet(player) });
	}
}
