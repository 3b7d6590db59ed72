// Stand-in for Unity's UNET NetworkBehaviour and its small types, host mode in one process: ids, roles, SyncVar hooks.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Networking {
	public class NetworkBehaviour : MonoBehaviour {
		class HookedVar {
			public FieldInfo field;
			public MethodInfo hook;
		}

		static Dictionary<Type, List<HookedVar>> hookedVarsByType = new Dictionary<Type, List<HookedVar>>();

		internal bool spawned, localPlayer;
		internal NetworkInstanceId id;
		internal NetworkConnection toServer, toClient;
		object[] lastValues;

		public NetworkInstanceId netId { get { return id; } }
		public bool isServer { get { return spawned && NetworkServer.active; } }
		public bool isClient { get { return spawned; } }
		public bool isLocalPlayer { get { return localPlayer; } }
		public NetworkConnection connectionToServer { get { return toServer; } }
		public NetworkConnection connectionToClient { get { return toClient; } }

		public virtual void OnStartServer() {
		}

		public virtual void OnStartClient() {
		}

		public virtual void OnStartLocalPlayer() {
		}

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) {
			return false;
		}

		public virtual void OnDeserialize(NetworkReader reader, bool initialState) {
		}

		internal override void Created() {
			base.Created();
			List<HookedVar> vars = HookedVars(GetType());
			lastValues = new object[vars.Count];
			for (int i = 0; i < vars.Count; i++) {
				lastValues[i] = vars[i].field.GetValue(this);
			}
		}

		/// <summary>
		/// The stub fires a hook only when this frame-end check finds a hooked field differing from
		/// its stored value, so a change undone within one frame fires nothing. UNET instead calls
		/// the hook from the SyncVar setter.
		/// </summary>
		internal void CallChangedHooks() {
			List<HookedVar> vars = HookedVars(GetType());
			for (int i = 0; i < vars.Count; i++) {
				object value = vars[i].field.GetValue(this);
				if (!object.Equals(value, lastValues[i])) {
					lastValues[i] = value;
					MethodInfo hook = vars[i].hook;
					Loop.Guard(() => hook.Invoke(this, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null));
				}
			}
		}

		static List<HookedVar> HookedVars(Type type) {
			List<HookedVar> vars;
			if (!hookedVarsByType.TryGetValue(type, out vars)) {
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				vars = new List<HookedVar>();
				foreach (FieldInfo field in type.GetFields(flags)) {
					SyncVarAttribute syncVar = field.GetCustomAttribute<SyncVarAttribute>();
					if (syncVar != null && syncVar.hook != null) {
						MethodInfo hook = type.GetMethod(syncVar.hook, flags, null, new[] { field.FieldType }, null);
						vars.Add(new HookedVar { field = field, hook = hook });
					}
				}
				hookedVarsByType[type] = vars;
			}
			return vars;
		}
	}

	[Serializable]
	public struct NetworkInstanceId {
		[SerializeField]
		uint m_Value;

		public NetworkInstanceId(uint value) {
			m_Value = value;
		}

		public uint Value { get { return m_Value; } }

		public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) {
			return a.m_Value == b.m_Value;
		}

		public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) {
			return a.m_Value != b.m_Value;
		}

		public override bool Equals(object other) {
			return other is NetworkInstanceId && (NetworkInstanceId)other == this;
		}

		public override int GetHashCode() {
			return (int)m_Value;
		}

		public override string ToString() {
			return m_Value.ToString();
		}
	}

	/// <summary>
	/// Empty here; UNET's NetworkConnection carries a connection id, an address and send methods.
	/// </summary>
	public class NetworkConnection {
	}

	public class NetworkWriter {
	}

	public class NetworkReader {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute {
		public string hook;
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute {
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ClientRpcAttribute : Attribute {
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ServerCallbackAttribute : Attribute {
	}
}
