/*
 * Reads the stored start mode and adds a LAN broadcaster or listener component, or starts a host
 * directly in Debug mode.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MainLANManager : MonoBehaviour {

	void Start() {
		StartMatchAs matchAs = (StartMatchAs) PlayerPrefs.GetInt("startMatchAs", (int)StartMatchAs.LANHost);
		// Playing this scene right at launch skips LAN discovery, since a preference stored by an
		// earlier run would otherwise auto-host or auto-join.
		if (Time.realtimeSinceStartup < 0.5f) {		// if you have just launched the game
			matchAs = StartMatchAs.Debug;			// then definitely don't auto-start as lan host or client
		}
		
		if (matchAs != StartMatchAs.Debug) {
			if (matchAs == StartMatchAs.LANHost) {
				LANBroadcast broadcaster = gameObject.AddComponent<LANBroadcast>();
				broadcaster.showGUI = false;
			}
			
			if (matchAs == StartMatchAs.LANClient) {
				LANListener listener = gameObject.AddComponent<LANListener>();
				listener.showGUI = false;
			}
        }
        else {
            Debug.LogWarning("Found no network info in the scene to connect with!");
            NetworkManager.singleton.StartHost();
        }
	}
}
