// Stand-in for UnityEngine.GameObject: its components, its active state and its place in or out of the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		internal bool _activeSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) {
			Loop.roots.Add(this);
		}

		internal GameObject(string name, bool prefab) {
			this.name = name;
			this.prefab = prefab;
			// Every object gets a RectTransform in this stub, where a new GameObject in Unity gets
			// a plain Transform.
			Attach(new RectTransform());
		}

		public static GameObject CreatePrefab(string name) {
			return new GameObject(name, true);
		}

		public RectTransform transform {
			get { return (RectTransform)components[0]; }
		}

		public bool activeSelf {
			get { return _activeSelf; }
		}

		public bool activeInHierarchy {
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool inScene {
			get {
				Transform t = transform;
				while (t.parent != null) t = t.parent;
				return !t.gameObject.prefab && !destroyed;
			}
		}

		internal bool live {
			get { return activeInHierarchy && inScene; }
		}

		public void SetActive(bool value) {
			if (_activeSelf == value) return;
			_activeSelf = value;
			Loop.Refresh(this);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			c.Created();
			Loop.Refresh(this);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}
	}
}
