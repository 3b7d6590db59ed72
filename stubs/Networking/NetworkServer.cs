// Stand-in for Unity's UNET NetworkServer and ClientScene, host mode in one process: one table of spawned objects.
using System.Collections.Generic;

namespace UnityEngine.Networking {
	public static class NetworkServer {
		static Dictionary<NetworkInstanceId, GameObject> spawned = new Dictionary<NetworkInstanceId, GameObject>();
		static uint lastId;

		static NetworkServer() {
			Loop.FrameEnded += CallChangedHooks;
		}

		public static bool active { get; internal set; }

		public static void Spawn(GameObject obj) {
			NetworkInstanceId id = new NetworkInstanceId(++lastId);
			spawned[id] = obj;
			NetworkBehaviour[] behaviours = obj.GetComponents<NetworkBehaviour>();
			foreach (NetworkBehaviour behaviour in behaviours) {
				behaviour.id = id;
				behaviour.spawned = true;
			}
			foreach (NetworkBehaviour behaviour in behaviours) {
				behaviour.OnStartServer();
			}
			foreach (NetworkBehaviour behaviour in behaviours) {
				behaviour.OnStartClient();
			}
		}

		/// <summary>
		/// Ignores player and always reports success; UNET gives the player's connection authority
		/// and returns false when that fails.
		/// </summary>
		public static bool SpawnWithClientAuthority(GameObject obj, GameObject player) {
			Spawn(obj);
			return true;
		}

		public static void Destroy(GameObject obj) {
			foreach (KeyValuePair<NetworkInstanceId, GameObject> entry in spawned) {
				if (ReferenceEquals(entry.Value, obj)) {
					spawned.Remove(entry.Key);
					break;
				}
			}
			Object.Destroy(obj);
		}

		public static void DestroyPlayersForConnection(NetworkConnection conn) {
			foreach (GameObject obj in new List<GameObject>(spawned.Values)) {
				NetworkBehaviour behaviour = obj ? obj.GetComponent<NetworkBehaviour>() : null;
				if (behaviour && conn != null && (behaviour.toClient == conn || behaviour.toServer == conn)) {
					Destroy(obj);
				}
			}
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId) {
			GameObject obj;
			spawned.TryGetValue(netId, out obj);
			return obj;
		}

		public static void Shutdown() {
			active = false;
			spawned.Clear();
		}

		static void CallChangedHooks() {
			foreach (KeyValuePair<NetworkInstanceId, GameObject> entry in new List<KeyValuePair<NetworkInstanceId, GameObject>>(spawned)) {
				if (!entry.Value) {
					spawned.Remove(entry.Key);
					continue;
				}
				foreach (NetworkBehaviour behaviour in entry.Value.GetComponents<NetworkBehaviour>()) {
					behaviour.CallChangedHooks();
				}
			}
		}
	}

	public static class ClientScene {
		public static GameObject FindLocalObject(NetworkInstanceId netId) {
			return NetworkServer.FindLocalObject(netId);
		}
	}
}
