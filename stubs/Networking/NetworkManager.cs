// Stand-in for Unity's UNET NetworkManager: a host in one process; with no game server to join, a client only says where it connects.
using System.Collections.Generic;

namespace UnityEngine.Networking {
	public class NetworkManager : MonoBehaviour {
		public static NetworkManager singleton;

		public GameObject playerPrefab;
		public string networkAddress = "localhost";
		public int networkPort = 7777;

		protected void Awake() {
			singleton = this;
		}

		/// <summary>
		/// Spawns scene objects and the player directly, with one local connection pair. UNET
		/// instead starts a server and a local client and adds the player through
		/// OnServerAddPlayer.
		/// </summary>
		public void StartHost() {
			NetworkServer.active = true;
			foreach (GameObject obj in new List<GameObject>(Loop.SceneObjects())) {
				if (obj.GetComponent<NetworkBehaviour>()) {
					NetworkServer.Spawn(obj);
				}
			}

			GameObject player = Instantiate(playerPrefab);
			NetworkConnection toClient = new NetworkConnection(), toServer = new NetworkConnection();
			NetworkBehaviour[] behaviours = player.GetComponents<NetworkBehaviour>();
			foreach (NetworkBehaviour behaviour in behaviours) {
				behaviour.localPlayer = true;
				behaviour.toClient = toClient;
				behaviour.toServer = toServer;
			}
			NetworkServer.Spawn(player);
			foreach (NetworkBehaviour behaviour in behaviours) {
				behaviour.OnStartLocalPlayer();
			}
		}

		public void StartClient() {
			Debug.Log("Connecting to " + networkAddress + ":" + networkPort);
		}

		public virtual void OnClientDisconnect(NetworkConnection conn) {
			NetworkServer.DestroyPlayersForConnection(conn);
		}

		public virtual void OnServerDisconnect(NetworkConnection conn) {
			NetworkServer.DestroyPlayersForConnection(conn);
		}

		protected void OnDestroy() {
			NetworkServer.Shutdown();
		}
	}
}
