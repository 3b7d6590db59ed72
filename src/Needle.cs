/*
 * Moves a playhead across a one-week schedule strip. On the server, its position picks the current
 * half-hour slot, starts and stops shows as slots change, and drives two coroutines: one samples
 * who is watching TV, the other has those viewers pick among shows on air and turns each player's
 * ratings into ad revenue. Clients advance the needle locally and are snapped to the server
 * position periodically.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
 
public class Needle : NetworkBehaviour {
	private float _clientXPos = -1;
	
	[SyncVar]
	public float xPos; // movement along timeline needle, from 0 to the width of cross space, where 0 is start
	
	public delegate void SeasonStartedDelegate();
	public static event SeasonStartedDelegate NewSeasonStarted;
	
	public delegate void DayStartedDelegate(int dayIndex);
	public static event DayStartedDelegate DayStarted;
	
	public RectTransform rectTransform;
	public RectTransform crossSpace;
	
	/// <summary>
	/// -1 means no slot yet, so the next server Update always sees a change and schedules shows,
	/// including slot 0 after a season reset.
	/// </summary>
	[SyncVar]
	public int unitIndex = -1;
	private float crossWidth;
	private float unitWidth; // half-hour slots, 48 per day * 7 days
	private float dayWidth; // width of a full day, for calculating current audience to a multiple of days
	private float progressInUnit;

	/// <summary>
	/// Anchored units per second; a 3360-wide strip takes 3360 / 25 = 134.4 seconds per week.
	/// </summary>
	public const float speed = 25f;
	
	public const float ratingsTickInterval = 0.15f,
						totalsTickInterval = 0.3f,
						clientSyncInterval = 0.2f;

	public Demographics globalDemographics;
	public DemographicBias weeklyViewingHabits;
	public ViewingHabitsCollection viewingHabitsPrefab;
	
	/// <summary>
	/// TickSchedule builds a ratings array of the same length, so index i in both means the same
	/// show.
	/// </summary>
	public Show[] showsOnAir = new Show[0];
	public List<Show> showsPrevOnAir = new List<Show>();
	public List<Demographic> currentViewers;
	public Ratings currentRatings;

	
	/// <summary>
	/// Slots 0 to 47 are day 0, 48 to 95 day 1; unitIndex 50 gives day 1.
	/// </summary>
	public int dayOfTheWeek {
		get {
			return unitIndex / 48;
		}
	}
	
	/// <summary>
	/// Hour of the day, 0 to 24; with dayWidth 480, x = 500 gives (500 % 480) / 480 * 24 = 1.0.
	/// </summary>
	private float currentTime {
		get {
			return (rectTransform.anchoredPosition.x % dayWidth) / dayWidth * 24;
		}
	}
	
	private float currentTimeOfWeek {
		get {
			return (rectTransform.anchoredPosition.x / crossWidth)*7;
		}
	}
	
	public override void OnStartServer() {
		base.OnStartServer();
		
		// Widths are read once; a 3360-wide strip gives 336 slots of 10 and days of 480.
		crossWidth = crossSpace.rect.width;
		unitWidth = crossWidth / 336;
		dayWidth = crossWidth / 7;
		
		globalDemographics = new Demographics();
		
		// UpdateCurrentAudience runs to its first wait immediately, so currentViewers exists
		// before TickSchedule first tallies.
		StartCoroutine(UpdateCurrentAudience());
		StartCoroutine(TickSchedule());
		StartCoroutine(ServerUpdateClientPos());
	}
	
	private void Update() {
		float startingX = rectTransform.anchoredPosition.x;
		float toMove = startingX + (Time.deltaTime * speed);
		if (isServer) { // THIS IS HOW THE SEASON ENDS & SOME OTHER STUFF
			// Past the right edge the season ends: the needle goes back to 0, weekly run counts
			// reset, and clients get the new-season event and position 0.
			if (toMove > crossWidth) {	// has hit 1.0
				rectTransform.anchoredPosition = Vector2.zero;
				unitIndex = -1;
				
				foreach (Show show in Persistent.data.allShowsInPlay) {
					show.screenedInstances = 0;
				}
				
				RpcNewSeasonStartedTrigger();
				RpcUpdateClientPos(0);
			} else {
				rectTransform.anchoredPosition = new Vector2(toMove, 0);
			}
			
			int newUnitIndex = (int)((rectTransform.anchoredPosition.x / unitWidth));
			if (newUnitIndex != unitIndex) {
				unitIndex = newUnitIndex;
				
				// Diffing the old and new slot lists: shows only in the new list go on air, shows
				// only in the old list go off air, shows in both keep running.
				showsPrevOnAir = new List<Show>(showsOnAir);
				showsOnAir = Persistent.data.GetAllShowsOnAir(unitIndex);
				var needToGoOnAir = new List<Show>(showsOnAir);
				
				foreach (var show in showsPrevOnAir) {
					needToGoOnAir.Remove(show);
				}
				
				foreach (var show in needToGoOnAir) {
					// A show out of weekly runs stays in showsOnAir and is still tallied, but
					// isn't told it's going on air.
					if (show.screenedInstances < show.timesCanRunPerWeek) {
						show.GoingOnAir();
					}
				}
				
				foreach (var show in showsOnAir) {
					showsPrevOnAir.Remove(show);
				}
				
				foreach (var show in showsPrevOnAir) { // shows that just went off air
					if (!show) { 
						continue;
					}
					// A run is counted when the show leaves the air, so one broadcast spanning
					// several slots uses one run.
					show.screenedInstances = show.screenedInstances + 1;
					
					show.RpcGoingOffAir();
				}
				
				// Every 48th slot starts a day; the RPC goes out only if a handler is subscribed
				// on the server.
				if (unitIndex % 48 == 0) {
					if (DayStarted != null) {
						RpcNewDayStartedTrigger(dayOfTheWeek);
					}
				}
			}
		} else {
			// Clients only extrapolate; RpcUpdateClientPos corrects drift every
			// clientSyncInterval.
			rectTransform.anchoredPosition = new Vector2(toMove, 0);
		}
	}
	
	IEnumerator TickSchedule() {
		while (enabled) {
			yield return new WaitForSeconds(ratingsTickInterval);
			
			// One counter set per show on air; with nothing on air the array is empty and every
			// player gets cleared.
			var ratingsForAllShows = new Ratings[showsOnAir.Length];
			
			for (int i = 0; i < ratingsForAllShows.Length; i++) {
				ratingsForAllShows[i] = new Ratings();
			}

			if (showsOnAir.Length > 0) {
				for (int i = 0; i < currentViewers.Count; i++) {
					// determine which show they will watch, if any
					var demographic = currentViewers[i];
					
					int preferredShowIndex = demographic.DecideBetweenOptions(showsOnAir);

					ratingsForAllShows[preferredShowIndex].rawRatings++;
					
					if (demographic.age < 18) {
						ratingsForAllShows[preferredShowIndex].ratingsUnder18++;
					}
					else if (demographic.age < 35) {
						ratingsForAllShows[preferredShowIndex].ratings18To34++;
					}
					else if (demographic.age < 56) {
						ratingsForAllShows[preferredShowIndex].ratings35To55++;
					}
					else {
						ratingsForAllShows[preferredShowIndex].ratings55Plus++;
					}

					if (demographic.gender == SimpleGender.Male) {
						ratingsForAllShows[preferredShowIndex].ratingsWithMen++;
					}
					else {
						ratingsForAllShows[preferredShowIndex].ratingsWithWomen++;
					}
					
					if (demographic.yearsOfEducation < 4) {
						ratingsForAllShows[preferredShowIndex].ratingsWithGeneralEd++;
					}
					else if (demographic.yearsOfEducation < 9) {
						ratingsForAllShows[preferredShowIndex].ratingsWithUndergrads++;
					}
					else {
						ratingsForAllShows[preferredShowIndex].ratingsWithGrads++;
					}
					
					if (demographic.income < 30) {
						ratingsForAllShows[preferredShowIndex].ratingsUnder30K++;
					}
					else if (demographic.income < 51) {
						ratingsForAllShows[preferredShowIndex].ratings30To50K++;
					}
					else if (demographic.income < 76) {
						ratingsForAllShows[preferredShowIndex].ratings50To75K++;
					}
					else {
						ratingsForAllShows[preferredShowIndex].ratings75KPlus++;
					}
					
					if (demographic.politicsLeftToRight < 0.00f) {
						ratingsForAllShows[preferredShowIndex].ratingsWithLiberals++;
					}
					else {
						ratingsForAllShows[preferredShowIndex].ratingsWithConservatives++;
					}
				}
			}
			
			// send tick data to clients
			for (int p = 0; p < Persistent.data.players.Count; p++) {
				Player thisPlayer = Persistent.data.players[p];
				int ratingsIndex = -1;
				// If a player owns several shows in this slot, the last one in showsOnAir is the
				// one reported.
				for (int i = 0; i < showsOnAir.Length; i++) {
					if (showsOnAir[i].ownerId == thisPlayer.netId) {
						ratingsIndex = i;
					}
				}
				if (ratingsIndex > -1) {
					var theseRatings = ratingsForAllShows[ratingsIndex];
					thisPlayer.RpcDeliverRatings(theseRatings);
					
					var thisPlayerCorp = thisPlayer.corpInstance.corporation;
					// Averages eight terms, four age and four income buckets, each count times the
					// global ad value times the corporation's curve at a representative age or
					// income; e.g. 10 viewers under 18 at value 2 and modifier 1, all else 0, give
					// 10 * 2 * 1 / 8 = 2.5.
					var averageAdRevenue = 	(theseRatings.ratingsUnder18 * globalDemographics.adRevenue.adValueUnder18 * thisPlayerCorp.adModifierByAge.Evaluate(15) +
											 theseRatings.ratings18To34 * globalDemographics.adRevenue.adValue18To34 * thisPlayerCorp.adModifierByAge.Evaluate(27) +
											 theseRatings.ratings35To55 * globalDemographics.adRevenue.adValue35To55 * thisPlayerCorp.adModifierByAge.Evaluate(45) +
											 theseRatings.ratings55Plus * globalDemographics.adRevenue.adValue55Plus * thisPlayerCorp.adModifierByAge.Evaluate(60) +
											 theseRatings.ratingsUnder30K * globalDemographics.adRevenue.adValueUnder30K * thisPlayerCorp.adModifierByIncome.Evaluate(20) +
											 theseRatings.ratings30To50K * globalDemographics.adRevenue.adValue30To50K * thisPlayerCorp.adModifierByIncome.Evaluate(40) +
											 theseRatings.ratings50To75K * globalDemographics.adRevenue.adValue50To75K * thisPlayerCorp.adModifierByIncome.Evaluate(62) +
											 theseRatings.ratings75KPlus * globalDemographics.adRevenue.adValue75KPlus * thisPlayerCorp.adModifierByIncome.Evaluate(80)) / 8;
					thisPlayer.CmdIncrementBudget(averageAdRevenue, Stats.CreditType.Advertising);
				}
				else { // clear ratings to 0
					thisPlayer.RpcClearRatings();
				}
			}
		}
	}
	
	[ClientRpc]
	public void RpcDeliverTotalRatings(Ratings ratingsTotals) {
		currentRatings = ratingsTotals;	
	}
	
	IEnumerator UpdateCurrentAudience() {
		while (enabled) {
			currentViewers = new List<Demographic>();
			currentRatings = new Ratings();
			
			for (int i = 0; i < globalDemographics.sampleGroup.Count; i++) {
				float interestInWatchingTV = 0f;
				
				var demo = globalDemographics.sampleGroup[i];
				var habits = viewingHabitsPrefab.viewingHabits;
				
				// Interest is the mean of three curves: week-position bias, the age group's daily
				// habit and the gender's daily habit.
				interestInWatchingTV += weeklyViewingHabits.bias.Evaluate(currentTimeOfWeek);
				
				if (demo.age < 18) {
					interestInWatchingTV += habits.habitsUnder18.Evaluate(currentTime);
				}
				else if (demo.age < 35) {
					interestInWatchingTV += habits.habits18To34.Evaluate(currentTime);
				}
				else if (demo.age < 55) {
					interestInWatchingTV += habits.habits35To54.Evaluate(currentTime);
				}
				else {
					interestInWatchingTV += habits.habits55Plus.Evaluate(currentTime);
				}
					
				if (demo.gender == SimpleGender.Male) {
					interestInWatchingTV += habits.habitsOfMen.Evaluate(currentTime);
				}
				else {
					interestInWatchingTV += habits.habitsOfWomen.Evaluate(currentTime);
				}
				
				interestInWatchingTV /= 3;
				
				// E.g. curves at 0.6, 0.3 and 0.3 average 0.4, a 40% chance this person counts as
				// watching this tick.
				if (UnityEngine.Random.value < interestInWatchingTV) {
					currentViewers.Add(demo);
					demo.DemographicToRatings(ref currentRatings);
				}	
			}
			
			RpcDeliverTotalRatings(currentRatings);
			
			yield return new WaitForSeconds(totalsTickInterval);
		}
	}
	
	IEnumerator ServerUpdateClientPos() {
		while (enabled) {
			RpcUpdateClientPos(rectTransform.anchoredPosition.x);
			xPos = rectTransform.anchoredPosition.x;
			yield return new WaitForSeconds(clientSyncInterval);
		}
	}
	
	[ClientRpc]
	void RpcNewSeasonStartedTrigger() {
		if (isClient) print("Calling new season started on client " + Time.time);
		if (NewSeasonStarted != null) NewSeasonStarted();
	}
	
	[ClientRpc]
	void RpcNewDayStartedTrigger(int dayStarted) {
		if (DayStarted != null) DayStarted(dayStarted);
	}
	
	[ClientRpc]
	void RpcUpdateClientPos(float serverXPos) {
		rectTransform.anchoredPosition = new Vector2(serverXPos, 0);
	}
}
