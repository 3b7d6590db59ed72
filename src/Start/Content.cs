/*
 * Builds the game's content in code and appends it to the collections on Persistent: show records,
 * show characteristics, show and global events, corporation characteristics, and corporations with
 * their victory conditions. Fill keeps a fixed order because AddCorporations looks up
 * characteristics by name in the dictionary that AddCorporationCharacteristics returns. Events
 * name show and corporation characteristics only by string and reach one another by object
 * reference. Those strings must therefore match the names given here, and a referenced event must
 * be built first. Each entry's position in its list becomes the index used elsewhere to exchange
 * it as an int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// What the designer's prefabs held: shows, characteristics, corporations and events.
public static class Content {
	/// <summary>
	/// Appends to whatever the collections already hold, so a second call adds every entry again
	/// after the first set.
	/// </summary>
	public static void Fill(Persistent data) {
		AddShows(data.allShows.records);
		AddShowCharacteristics(data.allShowCharacteristics.records);
		AddEvents(data.showEventCollection.events, data.globalEventCollection.events);
		// The returned dictionary goes straight into the corporation definitions, so corporation
		// characteristics must be built before corporations.
		AddCorporations(data, AddCorporationCharacteristics(data.corpCharCollection.characteristics));
	}

	// Appeals, in order: under 18, 18-34, 35-54, 55+, men, women, general ed, undergraduates, graduates,
	// under 30K, 30-50K, 50-75K, 75K+, conservatives, liberals, religious.
	static void AddShows(List<ShowRecord> shows) {
		// After the type come duration, fatigueThreshold, purchaseCost, developmentCostMin,
		// maintenanceCost, syndicationBonus and fccThreatLevel, then the description and sixteen
		// appeals. Here duration is 1, fatigueThreshold 5, purchaseCost 2, developmentCostMin 0.5,
		// maintenanceCost 0.6, syndicationBonus 2.5 and fccThreatLevel 0.2.
		shows.Add(Record("Laugh Factory", "Sitcom", Show.Type.comedy, 1, 5, 2f, 0.5f, 0.6f, 2.5f, 0.2f,
			"A struggling comedy club and the family that runs it.",
			0.5f, 0.8f, 0.6f, 0.3f, 0.6f, 0.6f, 0.6f, 0.6f, 0.4f, 0.6f, 0.6f, 0.5f, 0.4f, 0.5f, 0.6f, 0.4f));
		shows.Add(Record("Office Hours", "Workplace Comedy", Show.Type.comedy, 1, 4, 1.5f, 0.4f, 0.5f, 2f, 0.1f,
			"Four teaching assistants share one tiny office.",
			0.3f, 0.9f, 0.6f, 0.3f, 0.5f, 0.6f, 0.4f, 0.8f, 0.7f, 0.4f, 0.6f, 0.6f, 0.5f, 0.4f, 0.7f, 0.3f));
		// The first drama record uses 3, 1 and 1.2 for purchase cost, development minimum and
		// maintenance, all above the two comedies before it.
		shows.Add(Record("County General", "Medical Drama", Show.Type.drama, 2, 3, 3f, 1f, 1.2f, 3f, 0.1f,
			"Life and death in an understaffed emergency room.",
			0.2f, 0.6f, 0.8f, 0.7f, 0.5f, 0.8f, 0.6f, 0.7f, 0.6f, 0.5f, 0.7f, 0.7f, 0.6f, 0.6f, 0.6f, 0.5f));
		shows.Add(Record("Blue Line", "Police Procedural", Show.Type.drama, 2, 3, 2.5f, 0.8f, 1f, 2.5f, 0.3f,
			"Two detectives, one precinct, no easy cases.",
			0.2f, 0.6f, 0.7f, 0.8f, 0.8f, 0.5f, 0.7f, 0.5f, 0.4f, 0.6f, 0.7f, 0.6f, 0.5f, 0.8f, 0.4f, 0.5f));
		// fccThreatLevel is 0 here, the last number before the description.
		shows.Add(Record("Channel 9 Evening News", "Newscast", Show.Type.news, 1, 6, 1f, 0.2f, 0.3f, 1f, 0f,
			"The day's headlines, weather and sports.",
			0.2f, 0.4f, 0.7f, 0.9f, 0.6f, 0.6f, 0.6f, 0.7f, 0.8f, 0.5f, 0.6f, 0.7f, 0.8f, 0.7f, 0.7f, 0.6f));
		// The first movie record has duration 4 and fatigueThreshold 2, the reverse of the
		// comedies' short duration and higher threshold.
		shows.Add(Record("The Long Weekend", "Romantic Comedy", Show.Type.movie, 4, 2, 3.5f, 1.2f, 0.8f, 1.5f, 0.2f,
			"Two strangers share a rental car across the country.",
			0.4f, 0.8f, 0.6f, 0.4f, 0.4f, 0.9f, 0.6f, 0.6f, 0.5f, 0.5f, 0.6f, 0.6f, 0.6f, 0.5f, 0.7f, 0.4f));
		shows.Add(Record("Steel Horizon", "Action Film", Show.Type.movie, 4, 2, 4f, 1.5f, 1f, 1.5f, 0.5f,
			"A retired pilot takes one last mission.",
			0.5f, 0.9f, 0.6f, 0.3f, 0.9f, 0.4f, 0.7f, 0.5f, 0.3f, 0.6f, 0.7f, 0.5f, 0.4f, 0.6f, 0.5f, 0.3f));
		shows.Add(Record("Miracle Blender", "Kitchen Gadgets", Show.Type.infomercial, 1, 6, 1f, 0.2f, 0.3f, 1f, 0.1f,
			"It chops, it whips, it folds your laundry. Almost.",
			0.2f, 0.3f, 0.5f, 0.8f, 0.3f, 0.7f, 0.8f, 0.3f, 0.2f, 0.8f, 0.6f, 0.3f, 0.2f, 0.6f, 0.4f, 0.6f));
		// The fifth appeal, to men, is 1f here against 0.5 for women.
		shows.Add(Record("Sunday Kickoff", "Football", Show.Type.sports, 4, 2, 3.5f, 1f, 1.5f, 1f, 0.1f,
			"The big game, live, with commentary from two legends.",
			0.6f, 0.9f, 0.8f, 0.6f, 1f, 0.5f, 0.8f, 0.6f, 0.5f, 0.7f, 0.8f, 0.7f, 0.6f, 0.8f, 0.5f, 0.6f));
		shows.Add(Record("Fight Night", "Boxing", Show.Type.sports, 3, 2, 2f, 0.6f, 0.8f, 1f, 0.4f,
			"Twelve rounds from the city arena.",
			0.3f, 0.8f, 0.7f, 0.4f, 0.9f, 0.3f, 0.8f, 0.4f, 0.3f, 0.8f, 0.7f, 0.5f, 0.4f, 0.6f, 0.4f, 0.3f));
		// The first appeal, under 18, is 1f, while the next three age appeals fall to 0.3, 0.3 and
		// 0.2.
		shows.Add(Record("Captain Comet", "Cartoon", Show.Type.childrens, 1, 6, 1f, 0.3f, 0.4f, 2f, 0f,
			"A space cadet and her robot dog save the galaxy before bedtime.",
			1f, 0.3f, 0.3f, 0.2f, 0.5f, 0.5f, 0.6f, 0.4f, 0.3f, 0.6f, 0.6f, 0.5f, 0.4f, 0.6f, 0.5f, 0.7f));
		shows.Add(Record("Island Survivors", "Competition", Show.Type.reality, 2, 3, 2f, 0.6f, 0.7f, 1.5f, 0.5f,
			"Sixteen contestants, one island, one prize.",
			0.5f, 0.9f, 0.6f, 0.3f, 0.6f, 0.7f, 0.8f, 0.5f, 0.3f, 0.7f, 0.7f, 0.5f, 0.4f, 0.5f, 0.6f, 0.3f));
		shows.Add(Record("Late Night with Sam Reyes", "Late Night", Show.Type.talk, 2, 5, 2f, 0.5f, 0.6f, 1.5f, 0.6f,
			"Monologue, guests and a house band that never sleeps.",
			0.2f, 0.8f, 0.7f, 0.4f, 0.6f, 0.6f, 0.5f, 0.7f, 0.7f, 0.4f, 0.6f, 0.7f, 0.7f, 0.3f, 0.9f, 0.3f));
		shows.Add(Record("Morning Coffee", "Morning Show", Show.Type.talk, 2, 5, 1.5f, 0.4f, 0.5f, 1f, 0.1f,
			"Cooking, gossip and the weather with three cheerful hosts.",
			0.2f, 0.4f, 0.7f, 0.8f, 0.3f, 0.9f, 0.7f, 0.5f, 0.4f, 0.6f, 0.7f, 0.6f, 0.5f, 0.7f, 0.5f, 0.7f));
		shows.Add(Record("Roommates Wanted", "Sitcom", Show.Type.comedy, 1, 5, 1.5f, 0.4f, 0.5f, 2f, 0.2f,
			"Three friends, two bedrooms and one very patient landlord.",
			0.5f, 0.9f, 0.5f, 0.2f, 0.5f, 0.7f, 0.6f, 0.8f, 0.5f, 0.7f, 0.6f, 0.5f, 0.4f, 0.4f, 0.7f, 0.3f));
		shows.Add(Record("The Hendersons", "Family Sitcom", Show.Type.comedy, 1, 5, 2f, 0.5f, 0.6f, 3f, 0f,
			"A suburban family that agrees on nothing but dinner.",
			0.7f, 0.5f, 0.8f, 0.6f, 0.5f, 0.7f, 0.7f, 0.5f, 0.5f, 0.6f, 0.7f, 0.7f, 0.5f, 0.7f, 0.5f, 0.7f));
		shows.Add(Record("Open Mic Saturday", "Stand-Up", Show.Type.comedy, 2, 3, 1f, 0.3f, 0.4f, 1f, 0.6f,
			"Up-and-coming comics get ten minutes and no mercy.",
			0.2f, 0.9f, 0.6f, 0.2f, 0.7f, 0.5f, 0.6f, 0.8f, 0.6f, 0.6f, 0.6f, 0.5f, 0.5f, 0.3f, 0.8f, 0.2f));
		shows.Add(Record("Town Council", "Mockumentary", Show.Type.comedy, 1, 4, 2.5f, 0.6f, 0.7f, 2.5f, 0.1f,
			"Cameras follow the most quarrelsome town council in the state.",
			0.3f, 0.8f, 0.7f, 0.4f, 0.6f, 0.6f, 0.5f, 0.8f, 0.8f, 0.4f, 0.6f, 0.7f, 0.7f, 0.5f, 0.7f, 0.4f));
		// The sixth appeal, to women, is 1f here against 0.2 for men.
		shows.Add(Record("Harbor Lights", "Soap Opera", Show.Type.drama, 1, 6, 1.5f, 0.4f, 0.6f, 2f, 0.1f,
			"Old money, new secrets and a wedding every other week.",
			0.2f, 0.5f, 0.7f, 0.8f, 0.2f, 1f, 0.8f, 0.4f, 0.3f, 0.7f, 0.7f, 0.5f, 0.4f, 0.6f, 0.5f, 0.6f));
		shows.Add(Record("Courtroom Seven", "Legal Drama", Show.Type.drama, 2, 3, 3f, 0.9f, 1.1f, 3f, 0.2f,
			"A public defender who never takes a plea.",
			0.1f, 0.6f, 0.8f, 0.7f, 0.6f, 0.7f, 0.5f, 0.7f, 0.9f, 0.4f, 0.6f, 0.7f, 0.8f, 0.5f, 0.7f, 0.5f));
		shows.Add(Record("Frontier Law", "Western", Show.Type.drama, 2, 3, 3.5f, 1.2f, 1.3f, 2.5f, 0.3f,
			"A sheriff keeps the peace in a railroad town that doesn't want it.",
			0.3f, 0.5f, 0.7f, 0.8f, 0.8f, 0.4f, 0.7f, 0.4f, 0.4f, 0.6f, 0.7f, 0.6f, 0.5f, 0.9f, 0.3f, 0.6f));
		shows.Add(Record("Deep Orbit", "Science Fiction", Show.Type.drama, 2, 3, 4f, 1.5f, 1.5f, 3f, 0.2f,
			"The crew of a mining ship finds something that wasn't lost.",
			0.6f, 0.9f, 0.6f, 0.2f, 0.8f, 0.4f, 0.5f, 0.9f, 0.8f, 0.5f, 0.6f, 0.6f, 0.6f, 0.4f, 0.6f, 0.3f));
		shows.Add(Record("Night Desk", "Late News", Show.Type.news, 1, 6, 1f, 0.2f, 0.3f, 0.5f, 0f,
			"The last headlines of the day, read by the calmest voice in town.",
			0.1f, 0.4f, 0.6f, 0.8f, 0.6f, 0.5f, 0.6f, 0.6f, 0.7f, 0.5f, 0.6f, 0.6f, 0.7f, 0.6f, 0.6f, 0.5f));
		// duration and fatigueThreshold are both 2 here.
		shows.Add(Record("The Inquiry", "News Magazine", Show.Type.news, 2, 2, 2f, 0.6f, 0.8f, 1.5f, 0.2f,
			"Reporters chase one story a week until someone answers.",
			0.1f, 0.4f, 0.8f, 0.9f, 0.6f, 0.6f, 0.5f, 0.7f, 0.9f, 0.4f, 0.6f, 0.7f, 0.8f, 0.6f, 0.7f, 0.5f));
		// The first appeal, under 18, is 0f, and the thirteenth, 75K plus, is 1f.
		shows.Add(Record("Closing Bell", "Business News", Show.Type.news, 1, 5, 1f, 0.3f, 0.4f, 1f, 0f,
			"Stocks, deals and the people behind them.",
			0f, 0.4f, 0.8f, 0.7f, 0.7f, 0.4f, 0.4f, 0.6f, 0.9f, 0.2f, 0.4f, 0.7f, 1f, 0.7f, 0.5f, 0.5f));
		shows.Add(Record("First Light News", "Morning News", Show.Type.news, 2, 6, 1.5f, 0.3f, 0.4f, 1f, 0f,
			"Traffic, weather and the overnight headlines before work.",
			0.1f, 0.5f, 0.8f, 0.7f, 0.6f, 0.6f, 0.7f, 0.5f, 0.6f, 0.5f, 0.7f, 0.7f, 0.6f, 0.6f, 0.6f, 0.5f));
		shows.Add(Record("Midnight Manor", "Horror Film", Show.Type.movie, 4, 2, 3f, 1f, 0.8f, 1.5f, 0.5f,
			"Six friends inherit a house that wants them to stay.",
			0.4f, 1f, 0.5f, 0.2f, 0.6f, 0.6f, 0.7f, 0.7f, 0.4f, 0.6f, 0.6f, 0.5f, 0.4f, 0.3f, 0.6f, 0.2f));
		shows.Add(Record("The Quiet Year", "Period Drama", Show.Type.movie, 4, 2, 4f, 1.5f, 1f, 2f, 0f,
			"A country doctor and the winter that changed her village.",
			0.1f, 0.4f, 0.7f, 0.9f, 0.3f, 0.8f, 0.5f, 0.6f, 0.9f, 0.4f, 0.5f, 0.7f, 0.8f, 0.6f, 0.6f, 0.6f));
		shows.Add(Record("Galaxy Pups", "Animated Feature", Show.Type.movie, 3, 2, 3f, 1f, 0.7f, 2f, 0f,
			"Four puppies stow away on a rocket to the moon.",
			1f, 0.5f, 0.6f, 0.3f, 0.5f, 0.6f, 0.6f, 0.5f, 0.5f, 0.6f, 0.6f, 0.6f, 0.5f, 0.6f, 0.6f, 0.7f));
		shows.Add(Record("The Vault Job", "Crime Thriller", Show.Type.movie, 3, 2, 3.5f, 1.2f, 0.9f, 1.5f, 0.3f,
			"Five thieves, one bank and a plan with no room for error.",
			0.3f, 0.9f, 0.7f, 0.4f, 0.8f, 0.5f, 0.7f, 0.6f, 0.5f, 0.6f, 0.7f, 0.6f, 0.5f, 0.5f, 0.6f, 0.3f));
		shows.Add(Record("Total Ab Blaster", "Fitness Gear", Show.Type.infomercial, 1, 6, 1f, 0.2f, 0.3f, 1f, 0.1f,
			"Six-pack abs in six minutes a day, or your money back.",
			0.3f, 0.6f, 0.5f, 0.3f, 0.6f, 0.5f, 0.8f, 0.4f, 0.2f, 0.7f, 0.6f, 0.4f, 0.3f, 0.5f, 0.5f, 0.4f));
		// maintenanceCost 0.2 and syndicationBonus 0.5 sit below the other infomercial records.
		shows.Add(Record("Shine Supreme", "Cleaning Products", Show.Type.infomercial, 1, 6, 1f, 0.2f, 0.2f, 0.5f, 0f,
			"One spray lifts stains, rust and, apparently, spirits.",
			0.1f, 0.3f, 0.6f, 0.8f, 0.3f, 0.8f, 0.8f, 0.3f, 0.2f, 0.8f, 0.7f, 0.4f, 0.2f, 0.6f, 0.4f, 0.6f));
		shows.Add(Record("Real Estate Riches", "Get Rich Quick", Show.Type.infomercial, 2, 5, 1.5f, 0.3f, 0.3f, 1f, 0.4f,
			"A man in a rented mansion explains how to buy one with no money down.",
			0.1f, 0.5f, 0.6f, 0.6f, 0.6f, 0.5f, 0.8f, 0.4f, 0.2f, 0.8f, 0.7f, 0.4f, 0.2f, 0.6f, 0.3f, 0.5f));
		shows.Add(Record("Hoops Tonight", "Basketball", Show.Type.sports, 2, 3, 2.5f, 0.7f, 1f, 1f, 0.1f,
			"Two rivals, four quarters and a buzzer-beater, live.",
			0.7f, 0.9f, 0.6f, 0.3f, 0.9f, 0.5f, 0.7f, 0.7f, 0.5f, 0.7f, 0.7f, 0.6f, 0.5f, 0.5f, 0.6f, 0.4f));
		shows.Add(Record("Diamond Classic", "Baseball", Show.Type.sports, 4, 2, 3f, 0.8f, 1.2f, 1f, 0f,
			"Nine innings of summer from the old ballpark.",
			0.5f, 0.6f, 0.8f, 0.8f, 0.9f, 0.4f, 0.7f, 0.5f, 0.5f, 0.6f, 0.8f, 0.7f, 0.6f, 0.8f, 0.5f, 0.6f));
		// The thirteenth appeal, 75K plus, is 1f, as in the business news record.
		shows.Add(Record("Greens and Fairways", "Golf", Show.Type.sports, 4, 2, 2f, 0.5f, 0.8f, 0.5f, 0f,
			"Eighteen holes, four leaders and one very long putt.",
			0.1f, 0.3f, 0.7f, 0.9f, 0.8f, 0.3f, 0.4f, 0.5f, 0.8f, 0.2f, 0.4f, 0.7f, 1f, 0.8f, 0.4f, 0.6f));
		shows.Add(Record("Slam Mania", "Pro Wrestling", Show.Type.sports, 2, 3, 1.5f, 0.4f, 0.6f, 1.5f, 0.6f,
			"Heroes, villains and folding chairs under the lights.",
			0.8f, 0.8f, 0.4f, 0.2f, 0.8f, 0.4f, 0.9f, 0.4f, 0.2f, 0.9f, 0.7f, 0.4f, 0.2f, 0.6f, 0.4f, 0.4f));
		shows.Add(Record("Alphabet Farm", "Preschool", Show.Type.childrens, 1, 6, 1f, 0.2f, 0.3f, 1.5f, 0f,
			"A cow, a goat and a talking tractor learn a letter a day.",
			1f, 0.2f, 0.4f, 0.3f, 0.4f, 0.6f, 0.6f, 0.4f, 0.5f, 0.6f, 0.6f, 0.6f, 0.5f, 0.7f, 0.5f, 0.8f));
		shows.Add(Record("Ninja Academy", "Action Cartoon", Show.Type.childrens, 1, 5, 1.5f, 0.4f, 0.5f, 2.5f, 0.1f,
			"Four kids train in secret to protect their city.",
			1f, 0.5f, 0.2f, 0.1f, 0.7f, 0.4f, 0.6f, 0.5f, 0.3f, 0.6f, 0.6f, 0.5f, 0.4f, 0.5f, 0.5f, 0.5f));
		shows.Add(Record("Science Squad", "Educational", Show.Type.childrens, 1, 5, 1f, 0.3f, 0.3f, 1f, 0f,
			"Explosions, slime and the reasons behind them.",
			0.9f, 0.3f, 0.5f, 0.2f, 0.5f, 0.5f, 0.4f, 0.6f, 0.8f, 0.4f, 0.5f, 0.7f, 0.7f, 0.4f, 0.7f, 0.4f));
		shows.Add(Record("Cartoon Carnival", "Cartoon Block", Show.Type.childrens, 2, 4, 2f, 0.5f, 0.6f, 2f, 0f,
			"An hour of old favorites every weekend morning.",
			1f, 0.4f, 0.4f, 0.3f, 0.5f, 0.5f, 0.7f, 0.4f, 0.3f, 0.7f, 0.6f, 0.5f, 0.4f, 0.6f, 0.5f, 0.6f));
		shows.Add(Record("Kitchen Wars", "Cooking Competition", Show.Type.reality, 2, 3, 2f, 0.5f, 0.6f, 1.5f, 0.2f,
			"Twelve chefs, one kitchen and a judge who hates everything.",
			0.4f, 0.7f, 0.7f, 0.5f, 0.5f, 0.8f, 0.7f, 0.6f, 0.5f, 0.6f, 0.7f, 0.6f, 0.5f, 0.5f, 0.6f, 0.5f));
		shows.Add(Record("Dream Home Rescue", "Home Makeover", Show.Type.reality, 1, 4, 1.5f, 0.4f, 0.5f, 1.5f, 0f,
			"A crew of carpenters rebuilds a family's house in a week.",
			0.3f, 0.5f, 0.8f, 0.7f, 0.5f, 0.8f, 0.8f, 0.4f, 0.4f, 0.7f, 0.8f, 0.6f, 0.4f, 0.7f, 0.5f, 0.7f));
		shows.Add(Record("Big Break Live", "Talent Show", Show.Type.reality, 2, 2, 2.5f, 0.8f, 0.9f, 1f, 0.2f,
			"Singers, jugglers and one dancing dog compete for a record deal.",
			0.7f, 0.8f, 0.6f, 0.5f, 0.5f, 0.7f, 0.7f, 0.6f, 0.4f, 0.7f, 0.7f, 0.5f, 0.4f, 0.5f, 0.6f, 0.5f));
		shows.Add(Record("Villa of Love", "Dating Show", Show.Type.reality, 1, 4, 1.5f, 0.4f, 0.5f, 1f, 0.6f,
			"Ten singles, one villa and a vote every Friday.",
			0.3f, 1f, 0.4f, 0.1f, 0.4f, 0.8f, 0.7f, 0.8f, 0.3f, 0.7f, 0.6f, 0.5f, 0.4f, 0.2f, 0.7f, 0.1f));
		shows.Add(Record("Ask Doctor Linda", "Advice Show", Show.Type.talk, 1, 5, 1f, 0.3f, 0.4f, 1f, 0.2f,
			"Callers bring their problems; the doctor brings no patience.",
			0.1f, 0.5f, 0.7f, 0.7f, 0.3f, 0.9f, 0.8f, 0.5f, 0.4f, 0.7f, 0.7f, 0.5f, 0.4f, 0.6f, 0.5f, 0.6f));
		// fatigueThreshold 2 is the lowest among the talk records, and syndicationBonus 0.5 the
		// lowest among them too.
		shows.Add(Record("The Weekly Table", "Political Roundtable", Show.Type.talk, 2, 2, 1.5f, 0.4f, 0.5f, 0.5f, 0.3f,
			"Four pundits, one table and no agreement in sight.",
			0f, 0.3f, 0.7f, 0.9f, 0.7f, 0.5f, 0.5f, 0.6f, 0.9f, 0.4f, 0.6f, 0.7f, 0.8f, 0.8f, 0.8f, 0.6f));
		// This is the last record. New shows go after it so that existing record indexes, which
		// show.recordIndex holds and numRecordsInPlay counts, stay the same.
		shows.Add(Record("The Brenda Show", "Daytime Talk", Show.Type.talk, 1, 5, 1.5f, 0.4f, 0.5f, 1.5f, 0.5f,
			"Paternity tests, surprise reunions and a studio audience that shouts.",
			0.2f, 0.6f, 0.6f, 0.6f, 0.3f, 0.8f, 0.9f, 0.4f, 0.2f, 0.9f, 0.7f, 0.4f, 0.2f, 0.5f, 0.5f, 0.5f));
	}

	/// <summary>
	/// Copies the named arguments and maps a by position onto the sixteen appeal fields in the
	/// order listed above AddShows. a needs at least 16 values: fewer throw
	/// IndexOutOfRangeException, and extras are ignored.
	/// </summary>
	static ShowRecord Record(string name, string genre, Show.Type type, int duration, int fatigueThreshold,
		float purchaseCost, float developmentCostMin, float maintenanceCost, float syndicationBonus, float fccThreatLevel,
		string description, params float[] a) {
		return new ShowRecord {
			name = name, genre = genre, type = type, description = description, duration = duration,
			fatigueThreshold = fatigueThreshold, purchaseCost = purchaseCost, developmentCostMin = developmentCostMin,
			maintenanceCost = maintenanceCost, syndicationBonus = syndicationBonus, fccThreatLevel = fccThreatLevel,
			appealUnder18 = a[0], appeal18To34 = a[1], appeal35To54 = a[2], appeal55Plus = a[3],
			appealToMen = a[4], appealToWomen = a[5], appealToGeneralEd = a[6], appealToUndergraduates = a[7],
			appealToGraduates = a[8], appealToUnder30K = a[9], appealTo30KTo50K = a[10], appealTo50KTo75K = a[11],
			appealTo75KPlus = a[12], appealToConservatives = a[13], appealToLiberals = a[14], appealToReligious = a[15]
		};
	}

	// Appeal mods in the records' order; Show multiplies by them, as by maintenance and syndication mods.
	static void AddShowCharacteristics(List<ShowCharacteristic> traits) {
		// all holds only Show.Type.none. Traits given it carry that single type, while the others
		// list specific types.
		Show.Type[] all = { Show.Type.none };
		// After the description come developmentCostMin, purchaseCostMod, maintenanceCostMod,
		// syndicationBonusMod and aiValue, then the types and sixteen appeal mods. Here those are
		// 0.6, 0.5, 1.2, 1.1 and 0.05, with 1.1 to 1.2 on every appeal. The event options name
		// this trait by the string "Star Power".
		traits.Add(Trait("Star Power", "A famous face draws viewers of every kind.", 0.6f, 0.5f, 1.2f, 1.1f, 0.05f, all,
			1.1f, 1.2f, 1.2f, 1.1f, 1.15f, 1.15f, 1.15f, 1.1f, 1.1f, 1.15f, 1.15f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f));
		// Traits that need fields Trait does not take are held in a local, adjusted, then added.
		// growthMod here is set on no other trait.
		ShowCharacteristic cult = Trait("Cult Following", "A small audience that never misses an episode.", 0.3f, 0f, 1f, 1.2f, 0.03f, all,
			1f, 1.2f, 1f, 0.9f, 1f, 1f, 0.9f, 1.15f, 1.2f, 1f, 1f, 1f, 1f, 1f, 1.1f, 1f);
		cult.growthMod = 0.05f;
		traits.Add(cult);
		ShowCharacteristic merch = Trait("Merchandised", "Toys, lunchboxes and t-shirts pay for part of it.", 0.4f, 0.3f, 0.9f, 1.3f, 0.04f,
			new[] { Show.Type.childrens, Show.Type.sports, Show.Type.comedy },
			1.25f, 1.05f, 1f, 1f, 1f, 1f, 1.05f, 1f, 1f, 1.05f, 1.05f, 1f, 1f, 1f, 1f, 1f);
		// Appends ten values in one call; only positions 0, 5 and 6 are non-zero.
		merch.costModByGenre.AddRange(new[] { 0.2f, 0f, 0f, 0f, 0f, 0.3f, 0.5f, 0f, 0f, 0f });
		traits.Add(merch);
		ShowCharacteristic edgy = Trait("Edgy Writing", "Sharp, daring scripts that not everyone enjoys.", 0.5f, 0.2f, 1f, 1.1f, 0.01f,
			new[] { Show.Type.comedy, Show.Type.drama, Show.Type.talk },
			0.9f, 1.25f, 1.05f, 0.85f, 1.05f, 1.05f, 0.95f, 1.2f, 1.2f, 1f, 1f, 1.05f, 1.05f, 0.8f, 1.25f, 0.8f);
		// fccThreatLevelMod is set on two traits only: here to 0.2 and on the family trait below
		// to -0.2.
		edgy.fccThreatLevelMod = 0.2f;
		traits.Add(edgy);
		traits.Add(Trait("Big Budget Effects", "Explosions, spaceships and a bill to match.", 1f, 0.5f, 1.3f, 1.1f, 0.02f,
			new[] { Show.Type.movie, Show.Type.drama },
			1.2f, 1.2f, 1.05f, 0.95f, 1.15f, 1.05f, 1.1f, 1.05f, 1f, 1.1f, 1.1f, 1.05f, 1f, 1.05f, 1.05f, 1f));
		traits.Add(Trait("Local Flavor", "Stories from just down the street.", 0.2f, 0f, 0.8f, 0.9f, 0.02f,
			new[] { Show.Type.news, Show.Type.talk },
			0.95f, 0.95f, 1.1f, 1.2f, 1f, 1.05f, 1.1f, 1f, 1f, 1.1f, 1.1f, 1.05f, 1f, 1.15f, 1f, 1.1f));
		ShowCharacteristic family = Trait("Family Friendly", "Nothing the whole family can't watch together.", 0.1f, 0f, 1f, 1.1f, 0.02f, all,
			1.2f, 0.9f, 1.05f, 1.1f, 1f, 1.05f, 1.05f, 1f, 1f, 1.05f, 1.05f, 1f, 1f, 1.15f, 0.95f, 1.2f);
		family.fccThreatLevelMod = -0.2f;
		traits.Add(family);
		ShowCharacteristic host = Trait("Celebrity Host", "A household name keeps the show moving.", 0.5f, 0.3f, 1.1f, 1.05f, 0.03f,
			new[] { Show.Type.reality, Show.Type.talk, Show.Type.infomercial, Show.Type.sports },
			1f, 1.1f, 1.1f, 1.05f, 1.05f, 1.15f, 1.1f, 1.05f, 1f, 1.1f, 1.1f, 1.05f, 1f, 1.05f, 1.05f, 1f);
		// This is the only trait that sets fatigueThresholdMod.
		host.fatigueThresholdMod = 1;
		traits.Add(host);
		// The last trait. Its list position is its index for GetCharacteristic, so new traits go
		// after it to keep existing indexes.
		traits.Add(Trait("Syndication Ready", "Episodes that will rerun well for years.", 0.8f, 0.2f, 0.9f, 1.3f, 0.04f, all,
			1f, 1f, 1.05f, 1.05f, 1f, 1f, 1f, 1f, 1f, 1f, 1.05f, 1.05f, 1f, 1f, 1f, 1f));
	}

	/// <summary>
	/// Like Record, this maps a by position onto the sixteen appeal mods and needs at least 16
	/// values. types is appended to c.types rather than assigned, so a new ShowCharacteristic must
	/// start with that list created.
	/// </summary>
	static ShowCharacteristic Trait(string name, string description, float developmentCostMin, float purchaseCostMod,
		float maintenanceCostMod, float syndicationBonusMod, float aiValue, Show.Type[] types, params float[] a) {
		ShowCharacteristic c = new ShowCharacteristic {
			name = name, description = description, developmentCostMin = developmentCostMin, purchaseCostMod = purchaseCostMod,
			maintenanceCostMod = maintenanceCostMod, syndicationBonusMod = syndicationBonusMod, aiValue = aiValue,
			appealUnder18Mod = a[0], appeal18To34Mod = a[1], appeal35To54Mod = a[2], appeal55PlusMod = a[3],
			appealToMenMod = a[4], appealToWomenMod = a[5], appealToGeneralEdMod = a[6], appealToUndergraduatesMod = a[7],
			appealToGraduatesMod = a[8], appealToUnder30KMod = a[9], appealTo30KTo50KMod = a[10], appealTo50KTo75KMod = a[11],
			appealTo75KPlusMod = a[12], appealToConservativesMod = a[13], appealToLiberalsMod = a[14], appealToReligiousMod = a[15]
		};
		c.types.AddRange(types);
		return c;
	}

	/// <summary>
	/// Builds each perk, adds it to the catalogue pool in order, and returns the same perks keyed
	/// by component name for AddCorporations.
	/// </summary>
	static Dictionary<string, CorporationCharacteristic> AddCorporationCharacteristics(List<CorporationCharacteristic> pool) {
		Dictionary<string, CorporationCharacteristic> perks = new Dictionary<string, CorporationCharacteristic>();
		// charName copies the component's name, so the display name and the dictionary key are the
		// same string. A repeated name would overwrite the key but still add a second pool entry.
		Action<CorporationCharacteristic, string> add = (c, description) => {
			c.charName = c.name;
			c.charDescription = description;
			pool.Add(c);
			perks[c.name] = c;
		};
		// Each Prefab callback sets the subclass's own fields before add registers the perk; the
		// text after it becomes charDescription.
		add(Prefab<GradualIncomeCorp>("Investor Backing", c => {
			c.incomePerDayMin = 0.05f; c.incomePerDayMax = 0.15f; c.incomePerSeasonMin = 0.3f; c.incomePerSeasonMax = 0.6f;
		}), "Patient investors add a little to the budget every day and every season.");
		// The description restates the field values, 1 to 2 and two seasons, so a change to one
		// needs the other.
		add(Prefab<GradualIncomeCorp>("Startup Grant", c => {
			c.incomePerSeasonMin = 1f; c.incomePerSeasonMax = 2f; c.maxSeasons = 2;
		}), "A grant pays $1-2M at the start of each of the next two seasons.");
		// taxAmount 5 and maxSeasons 3 appear as 5% and three seasons in the description.
		add(Prefab<Taxes>("Government Levy", c => {
			c.taxAmount = 5; c.maxSeasons = 3;
		}), "Pay 5% of the budget at the start of each of the next three seasons.");
		add(Prefab<IncreaseQuality>("Focus Groups", c => {
			c.increaseQualityOfAllShowsByAmount = 0.1f; c.lifetime = 3;
		}), "The next three shows bought start with better quality.");
		add(Prefab<ModifyQuality>("Prestige Drama", c => {
			c.typeToModify = Show.Type.drama; c.modMin = -0.05f; c.modMax = 0.1f;
		}), "Dramas tend to get better every season.");
		add(Prefab<ModifyQuality>("Unpredictable Talent", c => {
			c.typeToModify = Show.Type.none; c.modMin = -0.1f; c.modMax = 0.1f;
		}), "Every show's quality drifts up or down each season.");
		add(Prefab<IncomeFromCriticalReception>("Critical Darling", c => {
			c.numStarsRequired = 2.5f; c.incomePerDayMin = 0.02f; c.incomePerDayMax = 0.05f;
			c.incomePerSeasonMin = 0.1f; c.incomePerSeasonMax = 0.3f;
		}), "Shows the critics love bring in extra money from the press.");
		add(Prefab<EvilIncomeCorp>("Debt Collector", c => {
			c.incomePerDayMin = 0.05f; c.incomePerDayMax = 0.1f;
		}), "Earn a little every day for each network in debt.");
		// multiplySpendingBy 0.8 is what "cut by a fifth" states, and it applies only to
		// Maintenance spending.
		add(Prefab<ReduceBudgetIncrements>("Cost Controls", c => {
			c.modifySpendingOfType = Stats.CreditType.Maintenance; c.multiplySpendingBy = 0.8f;
		}), "Maintenance fees are cut by a fifth.");
		// The 1.2 multiplier is the 20% in the description.
		add(Prefab<MultStartingBudget>("Deep Pockets", c => {
			c.multAmount = 1.2f;
		}), "Start the game with 20% more budget.");
		// There are no fields to set, so null is passed and Prefab skips the callback.
		// CorporationInstance.allowGrowthLoss turns false while a PreventGrowthLoss is among a
		// corporation's characteristics.
		add(Prefab<PreventGrowthLoss>("Loyal Audiences", null),
			"Shows keep the audience they have grown.");
		// flatBonus 0.5 and a percentOfDevelopmentCostReturned of 25 match the $0.5M and the
		// quarter in the description.
		add(Prefab<CancelShowEffect>("Severance Clause", c => {
			c.flatBonus = 0.5f; c.percentOfDevelopmentCostReturned = 25; c.mustBeMine = true;
		}), "Cancelling one of your shows returns $0.5M and a quarter of its development cost.");
		add(Prefab<RandomlyChooseNewShow>("Meddling Board", c => {
			c.timeToWait = 2f; c.chanceToPick = 30;
			// Notice builds an event kept out of both event pools, with a single OK option, so it
			// serves as a message this perk holds.
			c.randomlyChosenConfirmation = Notice("Executive Decision",
				"The board didn't wait for you: it has bought one of the shows you just developed.");
		}), "Sometimes the board buys one of your developed shows before you can choose.");
		// Its name is the string the regulatory review event uses to remove it.
		add(Prefab<Probation>("Probation", c => {
			c.chanceToChangeProbationLevel = 0.5f; c.probationCeiling = 1f;
			c.notificationOfProbationIncrease = Notice("Probation Tightened", "Another losing season. The parent company is watching you more closely.");
			c.notificationOfProbationDecrease = Notice("Probation Eased", "A profitable season has loosened the parent company's grip.");
			c.notificationOfProbationRemoved = Notice("Probation Lifted", "The parent company trusts you again: your probation is over.");
		}), "The parent company watches your budget; losing seasons make it worse, profitable ones end it.");
		// Only the dictionary is returned; the pool list was filled in place.
		return perks;
	}

	/// <summary>
	/// Defines each corporation through Corp, then attaches its victory conditions. Perks are
	/// looked up by the names registered above, and a missing name throws KeyNotFoundException.
	/// </summary>
	static void AddCorporations(Persistent data, Dictionary<string, CorporationCharacteristic> perks) {
		List<Corporation> corps = data.corpCollection.corporations;

		// After the name and description come the color, a startingBudget of 14,
		// maxRandomCharacteristics of 1 and chanceOfRandomCharacteristic of 0.2, then the age and
		// income curves from Ui.Curve and the starting perks.
		Corporation lakeside = Corp(corps, "Lakeside Broadcasting", "A careful regional network that just wants to stay in the black.",
			new Color(0.2f, 0.5f, 0.8f), 14f, 1, 0.2f, Ui.Curve(0, 1f, 35, 1.05f, 75, 0.95f), Ui.Curve(0, 0.9f, 50, 1f, 100, 1.1f),
			perks["Investor Backing"], perks["Government Levy"]);
		// Conditions are added after Corp returns because Corp does not take them.
		lakeside.conditions.Add(Part<BudgetTargetCondition>(c => {
			c.numSeasonsBeforeVictory = 1; c.idealBudget = 5f;
		}));

		Corporation crown = Corp(corps, "Crown Pictures", "A film studio's network: prestige, polish and ratings.",
			new Color(0.7f, 0.55f, 0.1f), 15f, 1, 0.3f, Ui.Curve(0, 0.9f, 25, 1.2f, 55, 1f, 75, 0.85f), Ui.Curve(0, 0.85f, 50, 1f, 100, 1.25f),
			perks["Focus Groups"], perks["Prestige Drama"], perks["Critical Darling"]);
		crown.conditions.Add(Part<HighestRatingsCondition>(c => {
			// Sized from the enum's value count, so adding a Show.Type grows the array; only the
			// three listed types are set.
			c.enumFlags = new bool[Enum.GetValues(typeof(Show.Type)).Length];
			c.enumFlags[(int)Show.Type.comedy] = c.enumFlags[(int)Show.Type.drama] = c.enumFlags[(int)Show.Type.movie] = true;
			c.daypartFlags = new bool[Enum.GetValues(typeof(Schedule.Daypart)).Length];
			// Sets positions 2 through 5 inclusive, four flags, so Schedule.Daypart needs at least
			// six values.
			for (int i = 2; i <= 5; i++) {
				c.daypartFlags[i] = true;
			}
			c.majorityRawRatings = true;
			c.numSeasonsBeforeVictory = 2;
			c.numShowsRequiringMajority = 2;
		}));
		crown.conditions.Add(Part<QualityCondition>(c => {
			c.qualityThreshold = 0.6f; c.numHighQualityShowsForVictory = 3;
		}));

		Corporation blackrock = Corp(corps, "Blackrock Holdings", "A conglomerate that measures everything in dollars, yours and others'.",
			new Color(0.25f, 0.25f, 0.25f), 12f, 2, 0.3f, Ui.Curve(0, 0.8f, 35, 1.1f, 55, 1.2f, 75, 1f), Ui.Curve(0, 0.8f, 75, 1.2f, 100, 1.3f),
			perks["Debt Collector"], perks["Cost Controls"], perks["Deep Pockets"]);
		// Single-field settings use expression lambdas; Part passes the new component to them just
		// as it does for block lambdas.
		blackrock.conditions.Add(Part<MostMoneyCondition>(c => c.numSeasonsBeforeVictory = 3));
		blackrock.conditions.Add(Part<EnemiesUnderBudgetCondition>(c => c.percentOfOtherPlayersUnderBudget = 50));

		Corporation sunrise = Corp(corps, "Sunrise Family Network", "Wholesome programming that grows with its audience.",
			new Color(0.95f, 0.6f, 0.2f), 16f, 1, 0.2f, Ui.Curve(0, 1.2f, 18, 1f, 55, 1f, 75, 1.1f), Ui.Curve(0, 1.1f, 50, 1f, 100, 0.9f),
			perks["Loyal Audiences"], perks["Severance Clause"]);
		sunrise.conditions.Add(Part<MaintainShowsCondition>(c => {
			c.numDifferentShowsOnSchedule = 3; c.numSeasonsToKeepShowsOnSchedule = 2;
		}));
		sunrise.conditions.Add(Part<GrowthCondition>(c => {
			c.growthPerSeason = 10; c.numSeasonsBeforeVictory = 2;
		}));

		Corporation shock = Corp(corps, "Shock TV", "Loud, cheap and proud of every complaint it gets.",
			new Color(0.8f, 0.1f, 0.3f), 13f, 2, 0.4f, Ui.Curve(0, 1f, 18, 1.3f, 34, 1.1f, 75, 0.8f), Ui.Curve(0, 1.1f, 50, 1f, 100, 0.9f),
			perks["Meddling Board"], perks["Probation"], perks["Unpredictable Talent"]);
		// lessNotMore false and maximumNotMinimum true below are set only for this corporation.
		// The other QualityCondition leaves maximumNotMinimum at its default.
		shock.conditions.Add(Part<FccFinesCondition>(c => {
			c.numFines = 1; c.lessNotMore = false; c.numSeasonsBeforeVictory = 1;
		}));
		shock.conditions.Add(Part<QualityCondition>(c => {
			c.maximumNotMinimum = true; c.qualityThreshold = 0.4f; c.numHighQualityShowsForVictory = 2;
		}));
	}

	/// <summary>
	/// Creates the Corporation component, copies the settings, appends the starting perks in the
	/// order given, adds it to corps and returns it so conditions can follow. Its list position
	/// becomes the corpIndex that CorporationInstance syncs.
	/// </summary>
	static Corporation Corp(List<Corporation> corps, string name, string description, Color color, float startingBudget,
		int maxRandomCharacteristics, float chanceOfRandomCharacteristic, AnimationCurve byAge, AnimationCurve byIncome,
		params CorporationCharacteristic[] starting) {
		Corporation corp = Prefab<Corporation>(name, c => {
			c.corpName = name; c.corpDescription = description; c.corpColor = color; c.startingBudget = startingBudget;
			c.maxRandomCharacteristics = maxRandomCharacteristics; c.chanceOfRandomCharacteristic = chanceOfRandomCharacteristic;
			c.adModifierByAge = byAge; c.adModifierByIncome = byIncome;
		});
		corp.startingCharacteristics.AddRange(starting);
		corps.Add(corp);
		return corp;
	}

	/// <summary>
	/// Builds show events into showEvents and global events into globalEvents. o holds the option
	/// just built so that Var calls and property assignments can follow it.
	/// </summary>
	static void AddEvents(List<ShowEvent> showEvents, List<ShowEvent> globalEvents) {
		EffectsList o;

		// Show-optional events: ForceEventOnOtherPlayer(s) send them without a show.
		ShowEvent audit = Event(showEvents, "Surprise Audit", 5,
			"Auditors have arrived at your offices. Someone must have tipped them off.");
		// This event has no conditions. Var(o, 0, ...) targets the option's first effect, the
		// debit. Values are passed as strings, and *amountToDebit* in the text names the same
		// variable.
		o = Option(audit, "Settle quietly (budget *amountToDebit*M)", Debit(Stats.CreditType.Fines));
		// A negative amount is used for a cost; the income options below pass positive ones.
		Var(o, 0, "amountToDebit", "-1");
		o = Option(audit, "Fight it in court (2-8% of the budget)", Debit(Stats.CreditType.Fines));
		// This option sets percentOfBudget and percentOfBudgetMax instead of amountToDebit, both
		// negative, for the 2-8% in its text.
		Var(o, 0, "percentOfBudget", "-0.02");
		Var(o, 0, "percentOfBudgetMax", "-0.08");

		ShowEvent badPress = Event(showEvents, "Bad Press", 5,
			"The gossip columns are full of stories about your network, and advertisers are nervous.");
		o = Option(badPress, "Hire a PR firm (budget *amountToDebit*M)", Debit(Stats.CreditType.Other));
		Var(o, 0, "amountToDebit", "-0.5");
		// The returned option is discarded where nothing has to follow it.
		Option(badPress, "Ride it out (more trouble may follow)", Part<ChanceEventChanceOption>(e => {
			e.localEventMod = 5; e.globalEventMod = 1;
		}));

		ShowEvent slump = Event(showEvents, "Ratings Slump", 10,
			"$show is losing its audience. The producers want to act before the network does.",
			Part<ShowQualityCondition>(c => { c.chancePerCompleteQuality = 0.3f; c.invert = true; }));
		// With two effects, Var index 0 reaches the debit and index 1 the ModifyShowQuality.
		o = Option(slump, "Bring in a script doctor (budget *amountToDebit*M, quality +*qualityModification*)",
			Debit(Stats.CreditType.Development), Part<ModifyShowQuality>());
		Var(o, 0, "amountToDebit", "-1");
		Var(o, 1, "qualityModification", "15");
		// o is reassigned so the confirmation attaches to this option only.
		o = Option(slump, "Cancel it and sell the sets", Part<CancelShowOption>(e => { e.recoupCosts = 0.5f; e.recoupCostsMax = 1.5f; }));
		o.confirmation = Confirm("The show is gone. The sets fetched $*recoupCosts*M.", "OK");
		// An option with no effects gets empty lists, so Var cannot be used on it.
		Option(slump, "Give it time");

		ShowEvent walkOff = Event(showEvents, "Star Walks Off Set", 8,
			"The lead of $show has stormed off set over a contract dispute.",
			Part<ShowStatsCondition>(c => { c.appeal18To34Chance = 0.1f; c.appealToWomenChance = 0.1f; c.maintenanceCostChance = 0.1f; }));
		Option(walkOff, "Recast the role and hope for the best", Part<RandomizeQuality>());
		// "Star Power" here and in the paying option must match the trait name added in
		// AddShowCharacteristics.
		o = Option(walkOff, "Write the star out of the show",
			Part<RemoveCharFromShow>(e => e.characteristicToRemove = "Star Power"), Part<ModifyGrowth>(e => e.modifyGrowthBy = -0.05f));
		o.confirmation = Confirm("The show loses its *characteristicToRemove* and some of its audience.", "OK");
		o = Option(walkOff, "Pay what they ask (budget *amountToDebit*M)",
			Debit(Stats.CreditType.Commission), Part<AddCharToShowOption>(e => e.characteristicToAdd = "Star Power"));
		Var(o, 0, "amountToDebit", "-1.5");

		// A null pool keeps this event out of both lists. It is reached only through the nextEvent
		// set below, so it is built first.
		ShowEvent apologyTour = Event(null, "Apology Tour", 0,
			"The talk shows want your executives to explain $show on air.");
		o = Option(apologyTour, "Do the tour (budget *amountToDebit*M)", Debit(Stats.CreditType.Other), Part<ModifyGrowth>());
		Var(o, 0, "amountToDebit", "-0.5");
		// Index 1 targets ModifyGrowth, created without a callback, so its value comes only from
		// this Var.
		Var(o, 1, "modifyGrowthBy", "0.05");
		Option(apologyTour, "Decline");

		ShowEvent controversy = Event(showEvents, "Controversial Episode", 5,
			"Viewers flooded the FCC with complaints about the latest $show.",
			Part<ShowStatsCondition>(c => c.fccThreatLevelChance = 0.4f),
			Part<ShowTypeCondition>(c => { c.showType = Show.Type.talk; c.chanceIfTypeMatch = 15; }));
		// Fine is passed straight in as the callback.
		Option(controversy, "Pay the fine ($*flatFineMin*-*flatFineMax*M and *fineMultipleOfWealthMin*-*fineMultipleOfWealthMax*% of the budget)",
			Part<FCCFineOption>(Fine));
		// Fine(e) compiles only because FCCAppealOption converts to FCCFineOption, so the appeal
		// shares the fine settings before its own fields are set.
		Option(controversy, "Appeal (*chanceOfSuccessfulAppeal*% chance, $*appealCost*M in legal fees)", Part<FCCAppealOption>(e => {
			Fine(e);
			e.appealCost = 0.5f; e.chanceOfSuccessfulAppeal = 50; e.reduceChanceByNumberOfFines = 10;
			e.successText = "The FCC dropped the case. You paid $*appealCost*M in legal fees."; e.successConfirmation = "Phew";
			e.failureText = "The appeal failed: a fine of $*totalFine*M on top of the legal fees."; e.failureConfirmation = "OK";
		}));
		o = Option(controversy, "Apologise and tone it down (quality *qualityModification*)", Part<ModifyShowQuality>(e => e.qualityModification = -10));
		o.confirmation = Confirm("The apology is out. The phones won't stop ringing.", "Close");
		// Chains the apology event after this option.
		o.nextEvent = apologyTour;

		ShowEvent viral = Event(showEvents, "Viral Moment", 10,
			"A clip from $show is everywhere online.",
			Part<ShowTypeCondition>(c => { c.showType = Show.Type.reality; c.chanceIfTypeMatch = 20; }));
		// "Cult Following" must match a trait name in AddShowCharacteristics.
		Option(viral, "Lean into it (growth +*modifyGrowthBy*)",
			Part<ModifyGrowth>(e => e.modifyGrowthBy = 0.1f), Part<AddCharToShowOption>(e => e.characteristicToAdd = "Cult Following"));
		Option(viral, "Take the lesson to the writers' room (development +*modOverDevBy*)",
			Part<ModifyOverdevelopment>(e => e.modOverDevBy = 0.02f));
		Option(viral, "Let it fade", Part<ModifyGrowth>(e => e.clearGrowth = true));

		ShowEvent merch = Event(showEvents, "Merchandising Offer", 10,
			"A toy company wants to put $show on lunchboxes.",
			Part<ShowTypeCondition>(c => { c.showType = Show.Type.childrens; c.chanceIfTypeMatch = 25; }));
		o = Option(merch, "Sign the deal (budget +*amountToDebit*-*amountToDebitMax*M)",
			Debit(Stats.CreditType.Commission), Part<AddCharToShowOption>(e => e.characteristicToAdd = "Merchandised"));
		Var(o, 0, "amountToDebit", "1");
		Var(o, 0, "amountToDebitMax", "2");
		// randomChance 0.5 is set on the option that applies the trait to all shows.
		Option(merch, "License the whole lineup (some shows become *characteristicToAdd*)",
			Part<AddCharToAllShowsOption>(e => { e.characteristicToAdd = "Merchandised"; e.randomChance = 0.5f; }));
		Option(merch, "Decline");

		ShowEvent rivals = Event(showEvents, "Rivals Get Careless", 5,
			"The success of $show has the other networks nervous, and careless.",
			Part<VictoryPointsCondition>(c => c.chancePerVictoryPercent = 0.3f));
		// The forced events are the objects built above, so this event must come after the audit,
		// bad press and slump events.
		Option(rivals, "Tip off the auditors about a rival", Part<ForceEventOnOtherPlayer>(e => e.eventToForce = audit));
		Option(rivals, "Plant stories about every other network", Part<ForceEventOnOtherPlayersOption>(e => e.eventToForce = badPress));
		Option(rivals, "Poach the writers of a rival's show", Part<ForceEventForRandomShowOnOtherPlayer>(e => e.eventToForce = slump));

		ShowEvent fire = Event(showEvents, "Studio Fire", 4,
			"A fire tore through the studio where $show is shot.",
			Part<ShowQualityCondition>(c => c.chancePerCompleteQuality = 0.02f));
		// The debit is the second effect, so its Var uses index 1; the positive 3 credits the
		// budget.
		o = Option(fire, "Shut down every production and claim the insurance (budget +*amountToDebit*M)",
			Part<CancelAllShows>(), Debit(Stats.CreditType.Investment));
		Var(o, 1, "amountToDebit", "3");
		Option(fire, "Shoot in a temporary studio (quality *qualityModification*)", Part<ModifyShowQuality>(e => e.qualityModification = -10));

		ShowEvent boom = Event(globalEvents, "Advertising Boom", 20,
			"A strong economy has advertisers paying *mod18To34*x for young adult viewers.");
		o = Option(boom, "Excellent", Part<ModifyAdRevenues>(e => {
			e.modUnder18 = e.mod35To55 = e.mod55Plus = e.modUnder30K = e.mod30To50K = e.mod50To75K = 1.05f;
			e.mod18To34 = e.mod75KPlus = 1.1f;
		}));
		// Repeats the 1.1 that the callback gives mod18To34, for the *mod18To34* token in the
		// description.
		Var(o, 0, "mod18To34", "1.1");

		ShowEvent turmoil = Event(globalEvents, "Market Turmoil", 10,
			"Ad rates have swung wildly, up for some viewers and down for others, and they won't swing back.");
		Option(turmoil, "Brace for it", Part<ModifyAdRevenuesRandom>());

		ShowEvent agency = Event(globalEvents, "Talent Agency Offer", 15,
			"The biggest talent agency in town offers your network a first-look deal.");
		// "Focus Groups" is a corporation perk registered later by AddCorporationCharacteristics,
		// which works because the option stores the name rather than the object.
		o = Option(agency, "Sign with them (+*modChance* chance of new shows developing traits, and *characteristicToAdd*)",
			Part<ModifyChanceOfShowCharacteristic>(), Part<AddCharToCorpOption>(e => e.characteristicToAdd = "Focus Groups"));
		Var(o, 0, "modChance", "0.1");
		Option(agency, "Keep it in-house");

		ShowEvent review = Event(globalEvents, "Regulatory Review", 10,
			"Regulators are reviewing every network's books and perks.");
		Option(review, "Accept a *characteristicToAdd*", Part<AddCharToCorpOption>(e => e.characteristicToAdd = "Government Levy"));
		// "Probation" must match that perk's name.
		o = Option(review, "Lobby hard (budget *amountToDebit*M, ends any *characteristicToRemove*)",
			Debit(Stats.CreditType.Other), Part<RemoveCharFromCorpOption>(e => e.characteristicToRemove = "Probation"));
		Var(o, 0, "amountToDebit", "-1");

		ShowEvent buyout = Event(globalEvents, "Buyout Offer", 5,
			"A rival conglomerate offers to take over your network's parent company.");
		Option(buyout, "Accept the new owners", Part<ChooseNewCorp>());
		Option(buyout, "Refuse");
	}

	/// <summary>
	/// Shared fine settings, used by the fine option and, through FCCAppealOption, by the appeal.
	/// </summary>
	static void Fine(FCCFineOption e) {
		e.flatFineMin = 0.5f; e.flatFineMax = 1.5f;
		e.fineMultipleOfWealthMin = 2; e.fineMultipleOfWealthMax = 5;
		e.numTimesFinedMultiplier = 1;
	}

	/// <summary>
	/// Builds a ShowEvent named after its title. A null pool leaves it in neither list, so only a
	/// reference can reach it.
	/// </summary>
	static ShowEvent Event(List<ShowEvent> pool, string title, float baseChance, string description, params ShowEventCondition[] conditions) {
		ShowEvent e = Prefab<ShowEvent>(title, null);
		e.title = title;
		e.baseChance = baseChance;
		e.description = description;
		e.conditions.AddRange(conditions);
		if (pool != null) {
			pool.Add(e);
		}
		return e;
	}

	static ShowEvent Notice(string title, string description) {
		ShowEvent e = Event(null, title, 0, description);
		Option(e, "OK");
		return e;
	}

	/// <summary>
	/// Adds one SetEffectVars per effect so that varsToSetPerEffect stays parallel to list.
	/// optionText and optionEffects grow together, keeping each text at the same index as its
	/// effects.
	/// </summary>
	static EffectsList Option(ShowEvent e, string text, params EventEffect[] effects) {
		EffectsList option = new EffectsList();
		foreach (EventEffect effect in effects) {
			option.list.Add(effect);
			option.varsToSetPerEffect.Add(new SetEffectVars());
		}
		e.optionText.Add(text);
		e.optionEffects.Add(option);
		return option;
	}

	/// <summary>
	/// effect must be below the option's effect count, or ArgumentOutOfRangeException is thrown.
	/// </summary>
	static void Var(EffectsList option, int effect, string name, string value) {
		option.varsToSetPerEffect[effect].vars.Add(new SetEffectVar { varName = name, valueToSet = value });
	}

	static EventConfirmation Confirm(string body, string buttonText) {
		return new EventConfirmation { body = body, buttonText = buttonText };
	}

	/// <summary>
	/// The amount is left to Var, so an option using this sets amountToDebit, or its percent
	/// variables, itself.
	/// </summary>
	static IncrementBudgetEffect Debit(Stats.CreditType type) {
		return Part<IncrementBudgetEffect>(e => e.typeOfDebit = type);
	}

	/// <summary>
	/// Names the prefab after the type, so Part&lt;ModifyGrowth&gt;() is named "ModifyGrowth".
	/// </summary>
	static T Part<T>(Action<T> set = null) where T : Component {
		return Prefab(typeof(T).Name, set);
	}

	static T Prefab<T>(string name, Action<T> set) where T : Component {
		// set may be null; any settings are applied to the component from Ui.Prefab before it is
		// returned.
		T c = Ui.Prefab<T>(name);
		if (set != null) {
			set(c);
		}
		return c;
	}
}
