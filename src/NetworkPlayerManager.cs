/*
 * On disconnect, removes the matching player from the shared player list along with their shows;
 * the server side also destroys those show objects for every client.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkPlayerManager : NetworkManager {		// must add custom function in order for player to leave server
	public override void OnClientDisconnect(NetworkConnection conn) {
		base.OnClientDisconnect(conn);
		foreach (var player in Persistent.data.players) {
			if (player.connectionToServer == conn) {
				foreach (var show in player.ownedShows) {
					Persistent.data.allShowsInPlay.Remove(show);
				}
				
				Persistent.data.players.Remove(player);
				// Stopping here is required, since the list was just modified and continuing the
				// foreach would throw.
				break;
			}
		}
	}
	
	public override void OnServerDisconnect(NetworkConnection conn) {
		base.OnServerDisconnect(conn);
		foreach (var player in Persistent.data.players) {
			if (player.connectionToClient == conn) {
				foreach (var show in player.ownedShows) {
					Persistent.data.allShowsInPlay.Remove(show);
					NetworkServer.Destroy(show.gameObject);
				}
				
				Persistent.data.players.Remove(player);
				break;
			}
		}
	}
}
