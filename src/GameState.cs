/*
 * On the host, fills availableCorporations with one true entry per corporation, then on every
 * client hooks list changes to AvailableCorporationsChanged.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class GameState : NetworkBehaviour {
	[SyncVar]
	public int victoryCount;
	public SyncListBool availableCorporations = new SyncListBool();
	
	[SyncVar]
	public float chanceOfGlobalEventPerDay = .1f;
	
	public override void OnStartClient() {
		if (NetworkServer.active) {
			for (int i = 0; i < Persistent.data.corpCollection.corporations.Count; i++) {
				availableCorporations.Add(true);
			}
		}
		availableCorporations.Callback = AvailableCorporationsChanged; // special behavior for the GUI
	}
}
