/*
 * Holds one player's networked corporation state. SyncVars carry the owner, the corporation's
 * catalogue index and victory standing, and corpCharacteristics carries characteristic indexes
 * that each client mirrors into live, instantiated characteristics. OnStartClient resolves the
 * owning Player, builds those instances, hooks the sync callback and subscribes to game events.
 * Each handler then forwards its event to every characteristic together with that Player.
 * OnDestroy undoes the subscriptions and destroys the instances.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

public class CorporationInstance : NetworkBehaviour {
	[SyncVar]
	public NetworkInstanceId ownerId;
	[SyncVar]
	public int corpIndex;
	[SyncVar]
	public float victoryProgress;
	[SyncVar]
	public int victoryPlace;
	/// <summary>
	/// Entries are indexes into Persistent.data.corpCharCollection.characteristics. The
	/// characteristics list below holds one clone per entry at the same position, and
	/// RemoveCharacteristic and CharacteristicsChanged rely on that alignment.
	/// </summary>
	public SyncListInt corpCharacteristics = new SyncListInt();

	public Player player;
	public List<CorporationCharacteristic> characteristics = new List<CorporationCharacteristic>();

	public Corporation corporation {
		get {
			// Resolved on every read from the synced index, so changing corpIndex switches the
			// corporation without other bookkeeping.
			return Persistent.data.corpCollection.corporations[corpIndex];
		}
	}

	public bool allowGrowthLoss {
		get {
			foreach (CorporationCharacteristic characteristic in characteristics) {
				// A single PreventGrowthLoss among the characteristics is enough to return false.
				if (characteristic is PreventGrowthLoss) {
					return false;
				}
			}
			return true;
		}
	}

	public override void OnStartClient() {
		base.OnStartClient();
		player = ClientScene.FindLocalObject(ownerId).GetComponent<Player>();
		foreach (int index in corpCharacteristics) {
			characteristics.Add(Instantiate(Persistent.data.corpCharCollection.characteristics[index]));
		}
		// Only changes after this line reach CharacteristicsChanged; the loop above covers the
		// entries already synced.
		corpCharacteristics.Callback = CharacteristicsChanged;

		Needle.DayStarted += DayStarted;
		Needle.NewSeasonStarted += SeasonStarted;
		player.BudgetChangedEvent += BudgetChanged;
		Player.ShowCancelledEvent += ShowCancelled;
		Player.ShowPurchasedEvent += ShowPurchased;
		// Development spending is only forwarded for the local player's corporation.
		if (player.isLocalPlayer) {
			Persistent.data.newShowSelector.ShowsDevelopedEvent += ShowsDeveloped;
		}

		// Iterating a copy keeps the loop valid if a characteristic changes the list, for example
		// through RemoveCharacteristic.
		foreach (CorporationCharacteristic characteristic in characteristics.ToArray()) {
			characteristic.OnGameStarted(player);
		}
	}

	/// <summary>
	/// An add clones the catalogue entry whose index was appended at that position. A removal
	/// destroys the clone at the same position and drops it, keeping both lists aligned.
	/// </summary>
	void CharacteristicsChanged(SyncListInt.Operation op, int index) {
		if (op == SyncListInt.Operation.OP_ADD) {
			characteristics.Add(Instantiate(Persistent.data.corpCharCollection.characteristics[corpCharacteristics[index]]));
		}
		else if (op == SyncListInt.Operation.OP_REMOVE || op == SyncListInt.Operation.OP_REMOVEAT) {
			Destroy(characteristics[index].gameObject);
			characteristics.RemoveAt(index);
		}
	}

	public void RemoveCharacteristic(CorporationCharacteristic characteristic) {
		// The characteristic must be in the list: IndexOf gives -1 otherwise and RemoveAt throws.
		// The removal goes through the synced list, so the local clone is dropped by the callback
		// rather than here.
		corpCharacteristics.RemoveAt(characteristics.IndexOf(characteristic));
	}

	void DayStarted(int day) {
		foreach (CorporationCharacteristic characteristic in characteristics.ToArray()) {
			characteristic.OnDayStarted(day, player);
		}
	}

	void SeasonStarted() {
		foreach (CorporationCharacteristic characteristic in characteristics.ToArray()) {
			characteristic.OnSeasonStarted(player);
		}
		// Runs after the season effects above, so the victory check sees their results; the value
		// is sent as a command.
		player.CmdSetVictoryProgress(corporation.CheckForVictory(player));
	}

	void BudgetChanged(float newBudget, Stats.CreditType spendingType) {
		foreach (CorporationCharacteristic characteristic in characteristics.ToArray()) {
			characteristic.BudgetChanged(newBudget, spendingType, player);
		}
	}

	void ShowCancelled(Show show) {
		foreach (CorporationCharacteristic characteristic in characteristics.ToArray()) {
			characteristic.ShowCancelled(show, player);
		}
	}

	void ShowPurchased(Show show) {
		// The purchase event is static and reaches every instance, so only shows owned by this
		// corporation's owner pass.
		if (show.ownerId != ownerId) {
			return;
		}
		foreach (CorporationCharacteristic characteristic in characteristics.ToArray()) {
			characteristic.ShowPurchased(show, player);
		}
	}

	void ShowsDeveloped(float amountSpent) {
		foreach (CorporationCharacteristic characteristic in characteristics.ToArray()) {
			characteristic.ShowsDeveloped(amountSpent, player);
		}
	}

	void OnDestroy() {
		Needle.DayStarted -= DayStarted;
		Needle.NewSeasonStarted -= SeasonStarted;
		Player.ShowCancelledEvent -= ShowCancelled;
		Player.ShowPurchasedEvent -= ShowPurchased;
		// player is only set in OnStartClient, and Unity's object check also skips an owner that
		// has already been destroyed.
		if (player) {
			player.BudgetChangedEvent -= BudgetChanged;
			if (player.isLocalPlayer) {
				Persistent.data.newShowSelector.ShowsDevelopedEvent -= ShowsDeveloped;
			}
		}
		foreach (CorporationCharacteristic characteristic in characteristics) {
			Destroy(characteristic.gameObject);
		}
	}
}
