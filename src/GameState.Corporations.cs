/*
 * When a synced corporation slot is set to false, passes that index to the corporation selector.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class GameState {
	void AvailableCorporationsChanged(SyncListBool.Operation op, int index) {
		if (op == SyncListBool.Operation.OP_SET && !availableCorporations[index]) {
			Persistent.data.newCorporationSelector.CorporationTaken(index);
		}
	}
}
