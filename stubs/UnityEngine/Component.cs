// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: what scripts reach from a component.
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		internal bool awoken, enabledNow, started;
		internal long serial = Loop.NextSerial();

		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// Typed as RectTransform here, where Unity's Component.transform is a Transform.
		/// </summary>
		public RectTransform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal virtual void Created() { }
	}

	public class Behaviour : Component {
		internal bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				Loop.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Loop.StartCoroutine(this, routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Loop.InvokeRepeating(this, methodName, time, repeatRate);
		}
	}
}
