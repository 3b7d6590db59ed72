// Stand-in for UnityEngine.Events: UnityAction and UnityEvent with their listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		/// <summary>
		/// Holds only listeners added in code; Unity's UnityEvent also calls persistent listeners
		/// set in the Inspector.
		/// </summary>
		internal List<Delegate> calls = new List<Delegate>();

		internal object CopyWith(object made, Func<Delegate, Delegate> rebind) {
			((UnityEventBase)made).calls = calls.Select(rebind).ToList();
			return made;
		}

		public void RemoveAllListeners() {
			calls.Clear();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) {
			calls.Add(call);
		}

		public void RemoveListener(UnityAction call) {
			calls.Remove(call);
		}

		public void Invoke() {
			foreach (UnityAction call in calls.ToList()) call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) {
			calls.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call) {
			calls.Remove(call);
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in calls.ToList()) call(arg0);
		}
	}
}
