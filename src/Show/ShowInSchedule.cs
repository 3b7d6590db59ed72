/*
 * Networked schedule entry that, on each client, links its synced show and owner and registers
 * itself in the owner's schedule. It hides itself while dragged and asks the server to remove it
 * when the drag ends. It also keeps a rolling history of ratings for its slot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Networking;


public class ShowInSchedule : NetworkBehaviour {

	public ShowInProgrammingList listAppearance;
	public CanvasGroup visibility;
	[SyncVar]
	public NetworkInstanceId ownerId;
	[SyncVar]
	public NetworkInstanceId showNetId;
	[SyncVar(hook = "Rescheduled")]
	public int scheduleIndex = -1;

	[HideInInspector]
	public Show linkedShow;
	public Player owningPlayer;
	public Schedule.Daypart daypart;

	public List<Ratings> ratingsInThisSlot = new List<Ratings>();
	public List<Ratings> totalRatingsInThisSlot = new List<Ratings>();

	private const int historyLength = 5;

	#region Setup & Layout

	public override void OnStartClient() {
		base.OnStartClient();

		/*** Add event handling ***/
		listAppearance.BeginDraggingEvent += ()=>{ visibility.alpha = 0; };
		listAppearance.FinishedDraggingEvent += ()=>{ Player.local.CmdRemoveShowFromSchedule(gameObject); };
	
		/*** Link objects to player & show ***/
		linkedShow = ClientScene.FindLocalObject(showNetId).GetComponent<Show>();
		listAppearance.SetShow(linkedShow);
		owningPlayer = ClientScene.FindLocalObject(ownerId).GetComponent<Player>();
		// Both net ids must resolve on this client before the entry can register in the owner's
		// schedule at its synced index.
		owningPlayer.schedule.AddProgramToSchedule(this, scheduleIndex);
	}

	#endregion


	public void OnPointerClick(PointerEventData evt) {
		// Opens the inspector only when the entry is fully visible, not while it is hidden by a
		// drag.
		if(visibility.alpha == 1) Persistent.data.InspectCurrentShow(listAppearance.show);
	}


	/// <summary>
	/// As the SyncVar hook, it assigns scheduleIndex itself, takes the daypart from the local
	/// player's schedule and clears the ratings history for the new slot.
	/// </summary>
	public void Rescheduled(int newScheduleUnit) {
		scheduleIndex = newScheduleUnit;
		daypart = Player.local.schedule.units[scheduleIndex].daypart;
		ratingsInThisSlot = new List<Ratings>();
		totalRatingsInThisSlot = new List<Ratings>();
	}

	public void LogRatings(Ratings ratings, Ratings totalRatings) {
		ratingsInThisSlot.Add(ratings);
		totalRatingsInThisSlot.Add(totalRatings);

		// Both lists are trimmed together so index i pairs a slot's rating with its total; adding
		// a sixth entry drops the first.
		if(ratingsInThisSlot.Count > historyLength) {
			ratingsInThisSlot.RemoveAt(0);
			totalRatingsInThisSlot.RemoveAt(0);
		}
	}

}
