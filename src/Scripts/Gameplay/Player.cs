/*
 * Represents one participant in a networked TV-programming game built on Unity's UNet high-level
 * API, whether a human or a bot. Command methods change budget, corporation, owned shows and
 * schedule on the server, and ClientRpc methods send the results to every client's copy of this
 * player. Only the copy that is the local player, or that has a bot, reacts with UI or event
 * handling. Start registers the player with the shared Persistent.data and hooks Needle's season
 * and day events on the server, and OnDisable unhooks them. The host's local player also spawns
 * the bot players in OnStartLocalPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Player : NetworkBehaviour {
	//Data
	[SyncVar]
	public float budget;
	/// <summary>
	/// The hook runs OnNetworkNameSet on clients whenever the server changes the value.
	/// </summary>
	[SyncVar(hook = "OnNetworkNameSet")]
	public string networkName;
	/// <summary>
	/// Filled on the server by CmdBuyShow and shrunk by CmdCancelShow; NewSeasonStarted bills or
	/// pays out over it.
	/// </summary>
	public List<Show> ownedShows = new List<Show>();
	/// <summary>
	/// Server-side record of spawned schedule slots, used by CmdCancelShow to find every slot of a
	/// cancelled show.
	/// </summary>
	public List<ShowInSchedule> showsOnSchedule = new List<ShowInSchedule>();
	/// <summary>
	/// Null for human players; set only in the host's OnStartLocalPlayer, and the event RPCs route
	/// to it instead of the UI.
	/// </summary>
	public Bot bot;
	/// <summary>
	/// Filled only on the local player, with itself plus any bots it spawned.
	/// </summary>
	public List<Player> playerGroup = new List<Player>();
	public float chanceOfLocalEventPerDay = 0.1f;
	[SyncVar]
	public float chanceForShowToDevelopCharacteristic = 0.15f;
	[SyncVar]
	public float overdevelopmentBonus = 0.05f;

	//Prefabs, components, etc.
	public Text networkNameLabel;
	public Show newShowPrefab;
	public ShowInSchedule programPrefab;
	public RatingsReport ratingsReport;
	public Image scheduleBackground;
	public Schedule schedule;
	public Color localPlayerColor;

	//Unset status
	[HideInInspector]
	public bool initialized = false;

	//Corp
	[SyncVar(hook = "OnCorporationSet")]
	public NetworkInstanceId corpNetId;
	public CorporationInstance corpInstancePrefab;
	public CorporationInstance corpInstance;
	public Stats stats;
	
	/// <summary>
	/// Assigned in OnStartLocalPlayer so other code can reach this client's own player.
	/// </summary>
	static public Player local;

	//Events
	public delegate void BudgetChangedDelegate(float newBudget, Stats.CreditType spendingType);
	public delegate void NetworkImageChangedDelegate(string imageURL);
	public delegate void RatingsLoggedDelegate(Ratings ratings);
	public delegate void ShowCancelledDelegate(Show cancelledShow);
	public delegate void ShowPurchasedDelegate(Show newShow);

	public event RatingsLoggedDelegate RatingsLoggedEvent;
	public event BudgetChangedDelegate BudgetChangedEvent;
	public event NetworkImageChangedDelegate NetworkImageChangedEvent;
	/// <summary>
	/// Static, so handlers receive purchases and cancellations raised by any player instance.
	/// </summary>
	public static event ShowPurchasedDelegate ShowPurchasedEvent;
	public static event ShowCancelledDelegate ShowCancelledEvent;

	/// <summary>
	/// Runs as a coroutine; initialized turns true only after a one-second wait. Every server-side
	/// copy hooks the season event so each player pays its own fees. The day event is hooked only
	/// on the host's local player, so the global event roll happens once per day rather than once
	/// per player.
	/// </summary>
	IEnumerator Start() {
		transform.SetParent(Persistent.data.verticalLayout, false);
		Persistent.data.AddPlayer(this);

		if (isLocalPlayer) {
			Persistent.data.budgetDisplay.Initialize(this);
			Persistent.data.networkName.onEndEdit.AddListener(CmdChangeNetworkName);
		}
		if (NetworkServer.active) {
			Needle.NewSeasonStarted += NewSeasonStarted;
		}
		if (isLocalPlayer && NetworkServer.active) {
			Needle.DayStarted += NewDayStarted;
		}
		yield return new WaitForSeconds(1f);
		initialized = true;
	}

	/// <summary>
	/// When a client joins after the corporation was already assigned, corpNetId arrives already
	/// set. The hook is then resolved manually after a one-second delay.
	/// </summary>
	public override void OnStartClient() {
		base.OnStartClient();
		if (corpNetId != default(NetworkInstanceId)) {//Connecting afterward
			StartCoroutine (Persistent.DelayedCall (delegate { OnCorporationSet(corpNetId); }, 1f));
		}
	}

	/// <summary>
	/// Runs only on the owning client's copy: it marks the schedule with the local colour and, on
	/// the host, creates the bots.
	/// </summary>
	public override void OnStartLocalPlayer() {
		local = this;
		scheduleBackground.color = localPlayerColor;
		var allowedCorpIndexes = Persistent.data.gameState.availableCorporations;
		playerGroup.Add(this);
		if (NetworkServer.active) {
			// A missing or zero preference spawns no bots.
			int numBots = PlayerPrefs.GetInt("numBots");
			for(int i = 0; i < numBots; i++) {
				Player newPlayer = Instantiate(Persistent.data.playerPrefab);
				newPlayer.bot = newPlayer.gameObject.AddComponent<Bot>();
				newPlayer.bot.player = newPlayer;
				// The host's player object receives authority over each bot, so the host can send
				// Commands on the bot's behalf.
				NetworkServer.SpawnWithClientAuthority(newPlayer.gameObject, gameObject);

				Corporation bestCorporation;
				int[] corpCharacteristicIndexes;
				// The bot picks its corporation and characteristics; its budget starts at that
				// corporation's startingBudget before the corporation is set.
				newPlayer.bot.ChooseNewCorporation(out bestCorporation, out corpCharacteristicIndexes);
				newPlayer.CmdIncrementBudget(bestCorporation.startingBudget, Stats.CreditType.Investment);
				newPlayer.CmdSetCorporation(Persistent.data.GetCorporationIndex(bestCorporation), corpCharacteristicIndexes);

				playerGroup.Add(newPlayer);
			}
		}
		// No corporation yet, so the selector opens with three choices limited to the currently
		// available indexes.
		if(corpNetId == default(NetworkInstanceId)) {
			Persistent.data.newCorporationSelector.SelectNewCorporation(3, allowedCorpIndexes);
		}
	}

	#region Corporation
	/// <summary>
	/// If a corporation is already held, its index is marked available again and its instance
	/// destroyed before the replacement is spawned. Setting corpNetId last fires OnCorporationSet
	/// on clients once the instance exists.
	/// </summary>
	[Command]
	public void CmdSetCorporation(int corpIndexToSet, int[] characteristicIndexes) {
		if(corpInstance) {//Recycle corporation
			Persistent.data.gameState.availableCorporations[Persistent.data.GetCorporationIndex(corpInstance.corporation)] = true;
			NetworkServer.Destroy(corpInstance.gameObject);
		}
		corpInstance = Instantiate(corpInstancePrefab);
		corpInstance.ownerId = netId;
		corpInstance.corpIndex = corpIndexToSet;
		for(int i = 0; i < characteristicIndexes.Length; i++) {
			corpInstance.corpCharacteristics.Add(characteristicIndexes[i]);
		}
		Persistent.data.gameState.availableCorporations[corpIndexToSet] = false;
		NetworkServer.Spawn(corpInstance.gameObject);
		corpNetId = corpInstance.netId;
	}

	/// <summary>
	/// Resolves the corporation object from its net id. On the owner's client it copies the logo,
	/// colour and name into the UI, and on every client it renames this player after the
	/// corporation.
	/// </summary>
	public void OnCorporationSet(NetworkInstanceId newNetId) {
		corpNetId = newNetId;
		var corpInstanceObj = ClientScene.FindLocalObject(corpNetId);
		corpInstance = corpInstanceObj.GetComponent<CorporationInstance>();
		if(isLocalPlayer) {//Set image selection
			Image img = Persistent.data.networkLogo;
			img.sprite = corpInstance.corporation.corpImage;
			img.color = corpInstance.corporation.corpColor;
			Persistent.data.networkName.text = corpInstance.corporation.corpName;
		}

		OnNetworkNameSet(corpInstance.corporation.corpName);
	}

	public void InspectExistingCorporation() {
		print("Inspecting existing corp " + Time.time);
		Persistent.data.newCorporationSelector.InspectExistingCorporation(corpInstance);
	}
	#endregion

	/// <summary>
	/// Wired to the name field's onEndEdit in Start, so finishing an edit sends the new name to the
	/// server.
	/// </summary>
	[Command]
	public void CmdChangeNetworkName(string newName) {
		networkName = newName;
	}

	/// <summary>
	/// Renames the GameObject and label; writing networkName here only changes this client's copy.
	/// </summary>
	public void OnNetworkNameSet(string newName) {
		name = newName;
		networkName = newName;
		networkNameLabel.text = newName;
	}

	/// <summary>
	/// The show is randomized before spawning, so clients receive its generated state. Commission
	/// is the record's purchaseCost plus each characteristic's purchaseCostMod, e.g. 100 + 20 +
	/// (-5) = 115, deducted as Commission.
	/// </summary>
	[Command]
	public void CmdBuyShow(int recordIndex, int[] characteristics, ShowPurchaseOptions purchaseOptions) {
		Show newShow = Instantiate(newShowPrefab);
		newShow.recordIndex = recordIndex;
		newShow.ownerId = netId;
		for(int i = 0; i < characteristics.Length; i++) {
			newShow.characteristics.Add(characteristics[i]);
		}
		newShow.Randomize(purchaseOptions.developmentCost);
		ownedShows.Add(newShow);
		NetworkServer.Spawn(newShow.gameObject);
		RpcShowBought(newShow.gameObject);
		var record = Persistent.data.GetRecord(recordIndex);
		//Commission payment
		float commission = record.purchaseCost;
		foreach(int charIndex in characteristics) {
			commission += Persistent.data.GetCharacteristic(charIndex).purchaseCostMod;
		}
		CmdIncrementBudget(-commission, Stats.CreditType.Commission);
	}
	
	/// <summary>
	/// Runs on every client's copy. Only the owner's client raises the static purchase event, but
	/// every copy records the purchase time in stats.
	/// </summary>
	[ClientRpc]
	public void RpcShowBought(GameObject boughtShowObject) {
		Show boughtShow = boughtShowObject.GetComponent<Show>();
		if (isLocalPlayer) {
			ShowPurchasedEvent(boughtShow);
		}
		stats.lastTimePurchasedShow = Time.time;
	}

	/// <summary>
	/// Matching schedule slots are collected first and removed afterwards, because
	/// CmdRemoveShowFromSchedule removes from showsOnSchedule while the loop would still be
	/// enumerating it.
	/// </summary>
	[Command]
	public void CmdCancelShow(GameObject showToCancelObject) {
		Show showToCancel = showToCancelObject.GetComponent<Show>();
		var removeList = new List<GameObject>();
		foreach(ShowInSchedule programmedShow in showsOnSchedule) {
			if(programmedShow.showNetId == showToCancel.netId) {
				removeList.Add(programmedShow.gameObject);
			}
		}
		foreach(GameObject removeShow in removeList) {
			CmdRemoveShowFromSchedule(removeShow);
		}
		Persistent.data.ownedProgrammingList.Remove(showToCancel);
		ownedShows.Remove(showToCancel);

		if(ShowCancelledEvent != null) {
			ShowCancelledEvent(showToCancel);
		}
		NetworkServer.Destroy(showToCancelObject);
	}

	/// <summary>
	/// Rejects placements that overrun the schedule: with 24 units, index 22 and duration 3 gives
	/// 25 &gt; 24. A unit counts as taken only if its scheduled show is fully visible (alpha 1).
	/// </summary>
	[Command]
	public void CmdAddShowToSchedule(GameObject showToAdd, int scheduleUnitIndex) {
		Show show = showToAdd.GetComponent<Show>();

		if(scheduleUnitIndex + show.duration > schedule.units.Length) {//Too long for the schedule
			return;
		}

		for(int i = scheduleUnitIndex; i < scheduleUnitIndex + show.duration; i++) {
			if(schedule.units[i].showOnSchedule && schedule.units[i].showOnSchedule.visibility.alpha == 1f) {//Space taken
				return;
			}
		}

		ShowInSchedule newShowInstance = Instantiate(programPrefab);
		newShowInstance.ownerId = netId;
		newShowInstance.scheduleIndex = scheduleUnitIndex;
		newShowInstance.showNetId = show.netId;
		showsOnSchedule.Add(newShowInstance);
		// Paired with the decrement in CmdRemoveShowFromSchedule.
		show.scheduledInstances = show.scheduledInstances + 1;
		NetworkServer.Spawn(newShowInstance.gameObject);
	}

	/// <summary>
	/// Removing a slot costs the show growth equal to the magnitude of its growthPotential: a
	/// potential of 0.2 or -0.2 both give ModifyGrowth(-0.2).
	/// </summary>
	[Command]
	public void CmdRemoveShowFromSchedule(GameObject showInScheduleObj) {
		ShowInSchedule showInSchedule = showInScheduleObj.GetComponent<ShowInSchedule>();
		if(showInSchedule) {
			Show show = NetworkServer.FindLocalObject(showInSchedule.showNetId).GetComponent<Show>();
			if(show) {
				show.ModifyGrowth(-Mathf.Abs(show.growthPotential));
				show.scheduledInstances = show.scheduledInstances - 1;
			}
			showsOnSchedule.Remove(showInSchedule);
		}
		NetworkServer.Destroy(showInScheduleObj);
	}

	/// <summary>
	/// A zero increment returns before any RPC, so no budget event is raised for it.
	/// </summary>
	[Command]
	public void CmdIncrementBudget(float increment, Stats.CreditType spendingType) {
		if(increment == 0) {
			return;
		}
		float newBudget = budget + increment;//prevents a mysterious race condition where if increments are sent from client->[server->client] too regularly it sets incorrectly
		budget = newBudget;
		RpcChangedBudget(budget, spendingType);
	}

	/// <summary>
	/// Runs on all copies, but only the owning client raises BudgetChangedEvent.
	/// </summary>
	[ClientRpc]
	public void RpcChangedBudget(float newBudget, Stats.CreditType spendingType) {
		if(isLocalPlayer && BudgetChangedEvent != null) {
			BudgetChangedEvent(newBudget, spendingType);
		}
	}
	
	/// <summary>
	/// Passes the ratings to the listeners, to every on-air show owned by this player, and to the
	/// ratings report.
	/// </summary>
	[ClientRpc]
	public void RpcDeliverRatings(Ratings deliveredRatings) {
		RatingsLoggedEvent(deliveredRatings);
		foreach(Show show in Persistent.data.GetAllShowsOnAir()) {
			if(show.ownerId == netId) {
				show.LogRatings(deliveredRatings);
			}
		}
		ratingsReport.LogRatings(deliveredRatings);
	}

	[ClientRpc]
	public void RpcClearRatings() {
		// Clears the report by logging an empty Ratings.
		ratingsReport.LogRatings(new Ratings());
	}

	/// <summary>
	/// Relays the URL through the server so every client's copy raises NetworkImageChangedEvent.
	/// </summary>
	[Command]
	public void CmdSetNetworkImage(string imageURL) {
		RpcSetNetworkImage(imageURL);
	}

	[ClientRpc]
	public void RpcSetNetworkImage(string imageURL) {
		NetworkImageChangedEvent(imageURL);
	}
	
	/// <summary>
	/// A victoryPlace of 0 means not yet placed. The first player to reach progress 1 gets place 1,
	/// the next gets 2, and later calls from an already placed player do not declare victory again.
	/// </summary>
	[Command]
	public void CmdSetVictoryProgress(float progress) {
		corpInstance.victoryProgress = progress;
		if(progress >= 1f && corpInstance.victoryPlace == 0) {
			Persistent.data.gameState.victoryCount = Persistent.data.gameState.victoryCount + 1;
			corpInstance.victoryPlace = Persistent.data.gameState.victoryCount;
			Persistent.data.victoryScreen.DeclareVictory(networkName, corpInstance);
		}
	}

	/// <summary>
	/// Each owned show ages one season. Only shows past seasonsRequiredForSyndication pay their
	/// syndicationBonus, and the rest cost maintenance: if three seasons are required, a show in
	/// its third season still pays maintenance. The two totals are booked separately, so each is
	/// recorded under its own credit type.
	/// </summary>
	[ServerCallback]
	public void NewSeasonStarted() {
		if(!NetworkServer.active) {
			return;
		}
		float maintenanceFees = 0f;
		float syndicationBonus = 0f;
		foreach(Show show in ownedShows) {
			show.seasonsOnAir = show.seasonsOnAir + 1;
			if(show.seasonsOnAir > Show.seasonsRequiredForSyndication) {
				syndicationBonus += show.syndicationBonus;
			}
			else {
				maintenanceFees += show.maintenanceCost;
			}
		}
		
		CmdIncrementBudget(syndicationBonus, Stats.CreditType.Syndication);
		CmdIncrementBudget(-maintenanceFees, Stats.CreditType.Maintenance);
	}

	/// <summary>
	/// Rolls once per day against the global chance, then makes up to 100 random picks and
	/// broadcasts the first eligible event's index to every player. If no pick is eligible, no
	/// event occurs that day.
	/// </summary>
	[ServerCallback]
	public void NewDayStarted(int day) {
		if(!NetworkServer.active) {
			return;
		}
		float rand = Random.value;
		if(rand < Persistent.data.gameState.chanceOfGlobalEventPerDay) {
			int attempts = 100;
			var globalEvents = Persistent.data.globalEventCollection.events;
			for(int i = 0; i < attempts; i++) {
				if(globalEvents.Count == 0) {
					break;
				}
				int index = Random.Range(0, globalEvents.Count);
				ShowEvent chosenEvent = globalEvents[index];
				if(chosenEvent.CheckIfEligible(null, this)) {
					foreach(Player player in Persistent.data.players) {
						player.RpcGlobalEvent(index);
					}
					break;
				}
			}
		}
	}

	#region CmdSpawnEvent assortment
	/// <summary>
	/// Acts only on the copy that is the local player or a bot, and only once its corporation has
	/// loaded.
	/// </summary>
	[ClientRpc]
	public void RpcGlobalEvent(int eventIndex) {
		if(!bot && !isLocalPlayer) {
			return;
		}
		if(!corpInstance) {//Loading in
			return;
		}
		ShowEvent globalEvent = Persistent.data.globalEventCollection.events[eventIndex];
		if(!bot) {
			Persistent.data.eventSelection.InspectEvent(globalEvent);
		}
		else {
			bot.InspectEvent(globalEvent, null);
		}
	}

	[Command]
	public void CmdSpawnEventForAllOtherPlayers(GameObject playerNotToSpawn, int eventIndex) {
		foreach(Player player in Persistent.data.players) {
			if(player.gameObject != playerNotToSpawn) {
				player.RpcLocalEvent(null, eventIndex);
			}
		}
	}

	[Command]
	public void CmdSpawnEventForOtherPlayer(GameObject otherPlayerObj, int eventIndex) {
		Player otherPlayer = otherPlayerObj.GetComponent<Player>();
		otherPlayer.RpcLocalEvent(null, eventIndex);
	}
	
	[Command]
	public void CmdSpawnEventForShow(GameObject showObj, int eventIndex) {
		Show show = showObj.GetComponent<Show>();
		show.owner.RpcLocalEvent(showObj, eventIndex);
	}

	/// <summary>
	/// Indexes the show-event collection, which is separate from the global events used by
	/// RpcGlobalEvent.
	/// </summary>
	[ClientRpc]
	public void RpcLocalEvent(GameObject showObj, int eventIndex) {
		if(!bot && !isLocalPlayer) {
			return;
		}
		Show show = null;
		if(showObj) {//null if forced on all other players
			show = showObj.GetComponent<Show>();
		}
		ShowEvent showEvent = Persistent.data.showEventCollection.events[eventIndex];
		if(!bot) {
			Persistent.data.eventSelection.InspectEvent(showEvent, show);
		}
		else {
			bot.InspectEvent(showEvent, show);
		}
	}
	
	
	#endregion
	
	#region Event Modifying Functions
	[Command]
	public void CmdChangeGlobalEventChance(float eventChanceMod) {
		GameState game = Persistent.data.gameState;
		game.chanceOfGlobalEventPerDay = game.chanceOfGlobalEventPerDay + eventChanceMod;
	}

	[Command]
	public void CmdResetGrowth(GameObject showObj) {
		Show show = showObj.GetComponent<Show>();
		show.ResetGrowth();
	}

	[Command]
	public void CmdModifyGrowth(GameObject showObj, float growthMod) {
		Show show = showObj.GetComponent<Show>();
		show.ModifyGrowth(growthMod);
	}

	[Command]
	public void CmdRandomizeShowQuality(GameObject showObj) {
		Show show = showObj.GetComponent<Show>();
		show.quality = Random.value;
	}

	[Command]
	public void CmdModifyShowQuality(GameObject showObj, float amountToModify) {
		Show show = showObj.GetComponent<Show>();
		show.quality = show.quality + amountToModify;
	}

	[Command]
	public void CmdModifyAdRevenue(AdRevenue modAdRevenue) {
		Persistent.data.needle.globalDemographics.ModAdRevenue(modAdRevenue);
	}

	/// <summary>
	/// Also unhooks the day handler on copies that never hooked it; removing a handler that was
	/// never added does nothing in C#.
	/// </summary>
	void OnDisable() {
		Persistent.data.RemovePlayer(this);
		if(NetworkServer.active) {
			Needle.NewSeasonStarted -= NewSeasonStarted;
			Needle.DayStarted -= NewDayStarted;
		}
	}

	/// <summary>
	/// Undoes the onEndEdit listener added in Start for the local player.
	/// </summary>
	void OnDestroy() {
		if(isLocalPlayer) {
			Persistent.data.networkName.onEndEdit.RemoveListener(CmdChangeNetworkName);
		}
	}

	[Command]
	public void CmdAddCharacteristicToShow(GameObject showToModify, int charToAdd) {
		Show show = showToModify.GetComponent<Show>();
		print("Adding characteristic " + charToAdd + " to show " + showToModify.name);
		show.characteristics.Add(charToAdd);
	}
	
	[Command]
	public void CmdRemoveCharacteristicFromShow(GameObject showToModify, int charToRemove) {
		Show show = showToModify.GetComponent<Show>();
		print("Removing characteristic " + charToRemove + " from show " + showToModify.name);
		show.characteristics.Remove(charToRemove);
	}
	
	[Command]
	public void CmdAddCharacteristicToCorporation(int charToAdd) {
		corpInstance.corpCharacteristics.Add(charToAdd);
		print("Adding characteristic " + charToAdd + " to corporation " + corpInstance.corporation.corpName);
	}
	
	[Command]
	public void CmdRemoveCharacteristicFromCorporation(int charToRemove) {
		corpInstance.corpCharacteristics.Remove(charToRemove);
	}

	[Command]
	public void CmdModifyOverdevelopment(float overDevMod) {
		overdevelopmentBonus = overdevelopmentBonus + overDevMod;
	}

	[Command]
	public void CmdModifyChanceForShowCharacteristic(float chanceMod) {
		chanceForShowToDevelopCharacteristic = chanceForShowToDevelopCharacteristic + chanceMod;
	}
	#endregion
}
