// Stand-in for Unity's player loop: scene tracking, messages by name, Start/Update, coroutines, InvokeRepeating, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Loop {
		public const float Step = 0.05f;
		public static event Action FrameEnded;

		internal static List<GameObject> roots = new List<GameObject>();
		internal static bool holding, busy;
		static long serials;
		static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Repeat> repeats = new List<Repeat>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Repeat {
			public MonoBehaviour owner;
			public MethodInfo method;
			public double next;
			public float rate;
		}

		internal static long NextSerial() {
			return ++serials;
		}

		public static IEnumerable<GameObject> SceneObjects() {
			foreach (GameObject root in roots.ToList())
				foreach (GameObject go in Subtree(root)) yield return go;
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go) {
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject inner in Subtree(child.gameObject)) yield return inner;
		}

		static List<Component> ComponentsOf(IEnumerable<GameObject> objects) {
			return objects.SelectMany(go => go.components).ToList();
		}

		internal static MethodInfo FindMethod(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = found;
		}

		internal static object Send(Component c, string message) {
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null) return null;
			object result = null;
			Guard(() => result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null));
			return result;
		}

		internal static void Guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				Debug.LogError(e.ToString());
			}
		}

		// Brings Awake and OnEnable/OnDisable in line with each component's state.
		internal static void Refresh(GameObject go) {
			if (!holding) Sync(ComponentsOf(Subtree(go)));
		}

		internal static void SyncScene() {
			Sync(ComponentsOf(SceneObjects()).OrderBy(c => c.serial).ToList());
		}

		static void Sync(List<Component> comps) {
			foreach (Component c in comps) {
				if (c.awoken || c.destroyed || !c.gameObject.live) continue;
				c.awoken = true;
				Send(c, "Awake");
			}
			foreach (Component c in comps) {
				bool on = c.awoken && !c.destroyed && c.gameObject.live && (!(c is Behaviour b) || b.enabled);
				if (on == c.enabledNow) continue;
				c.enabledNow = on;
				Send(c, on ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Destroy(Object obj) {
			if (obj && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		internal static void DestroyNow() {
			while (toDestroy.Count > 0) {
				List<Object> batch = toDestroy;
				toDestroy = new List<Object>();
				foreach (Object obj in batch) {
					if (obj.destroyed) continue;
					if (obj is GameObject go) {
						List<GameObject> objects = Subtree(go).ToList();
						foreach (Component c in ComponentsOf(objects)) Kill(c);
						foreach (GameObject inner in objects) inner.destroyed = true;
						go.transform.Detach();
					} else if (obj is Component c && !(c is Transform)) {
						Kill(c);
						c.gameObject.components.Remove(c);
					}
				}
			}
		}

		static void Kill(Component c) {
			if (c.enabledNow) {
				c.enabledNow = false;
				Send(c, "OnDisable");
			}
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine(owner, routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Advance(Coroutine co) {
			co.frame = Time.frameCount;
			co.waitFor = null;
			Guard(() => {
				while (co.stack.Count > 0) {
					IEnumerator top = co.stack.Peek();
					if (!top.MoveNext()) {
						co.stack.Pop();
						continue;
					}
					if (top.Current is IEnumerator inner) {
						co.stack.Push(inner);
						continue;
					}
					// Any yielded value other than an IEnumerator, WaitForSeconds or Coroutine
					// resumes on the next frame here. Unity gives its own yield instructions, such
					// as waiting for the end of the frame, their own timing.
					if (top.Current is WaitForSeconds wait) co.until = Time.now + wait.seconds;
					co.waitFor = top.Current as Coroutine;
					return;
				}
			});
			if (co.stack.Count == 0) co.done = true;
		}

		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.owner.destroyed || !co.owner.gameObject.live) co.done = true;
				if (co.done || co.frame == Time.frameCount || Time.now < co.until - 1e-6) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string name, float time, float rate) {
			MethodInfo m = FindMethod(owner.GetType(), name);
			repeats.Add(new Repeat { owner = owner, method = m, next = Time.now + time, rate = rate });
		}

		static void RunRepeats() {
			repeats.RemoveAll(r => r.owner.destroyed);
			foreach (Repeat r in repeats.ToList()) {
				if (!r.owner.gameObject.live || Time.now < r.next - 1e-6) continue;
				r.next += r.rate;
				Guard(() => r.method.Invoke(r.owner, BindingFlags.DoNotWrapExceptions, null, null, null));
			}
		}

		/// <summary>
		/// Besides coroutines and repeats, each frame sends only Start and Update here; Unity's
		/// loop also sends FixedUpdate, LateUpdate and other messages, none of which reach
		/// components in this stub.
		/// </summary>
		public static void Frame() {
			busy = true;
			Time.Advance();
			List<Component> comps = ComponentsOf(SceneObjects());
			foreach (Component c in comps) {
				if (!c.enabledNow || c.started || c.destroyed) continue;
				c.started = true;
				if (Send(c, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
			}
			foreach (Component c in comps)
				if (c.enabledNow && c.started && !c.destroyed) Send(c, "Update");
			RunCoroutines();
			RunRepeats();
			LeanTween.Run();
			Guard(() => FrameEnded?.Invoke());
			busy = false;
			Settle();
		}

		// Carries out what waits for the end of a frame or a click: destroys, then a scene load.
		internal static void Settle() {
			DestroyNow();
			SceneManagement.SceneManager.LoadPending();
		}
	}
}
