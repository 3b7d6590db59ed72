// Stand-in for the game's window: the terminal. Log lines are printed; typed lines wait, click, type, drag and print the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
	internal interface IScreenItem {
		string ScreenText { get; }
	}

	public static class Window {
		const string Usage = "lines: wait N | click NAME | type NAME TEXT | drag NAME TARGET | screen [NAME] | help";
		static StringBuilder captured;

		internal static void Write(string line) {
			Console.WriteLine(line);
			captured?.AppendLine(line);
		}

		public static void Run(TextReader input) {
			string line;
			while ((line = input.ReadLine()) != null) Execute(line);
		}

		public static void Pass(float seconds) {
			// Unlike Unity, whose frames follow the wall clock, a wait here runs whole fixed steps
			// at once, as many as seconds over Loop.Step rounded to nearest, so a wait under half
			// a step runs no frame.
			int frames = (int)Math.Round(seconds / Loop.Step);
			for (int i = 0; i < frames; i++) Loop.Frame();
		}

		public static string Execute(string line) {
			StringBuilder outer = captured;
			StringBuilder mine = captured = new StringBuilder();
			try {
				Do(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			} finally {
				captured = outer;
				outer?.Append(mine);
			}
			return mine.ToString();
		}

		static void Do(string[] words) {
			if (words.Length == 0) return;
			string command = words[0];
			if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				Pass(seconds);
			} else if (command == "screen" && words.Length <= 2) {
				ILookup<string, GameObject> names = Names();
				if (words.Length == 1) foreach (GameObject root in Loop.roots.ToList()) Print(root, 0, names);
				else if (Find(words[1]) is GameObject go) Print(go, 0, names);
			} else if (command == "click" && words.Length == 2) {
				if (Find(words[1]) is GameObject go) Act(() => {
					if (!Send<IPointerClickHandler>(go, h => h.OnPointerClick(Pointer(go)))) Write("nothing happens on clicking " + words[1]);
				});
			} else if (command == "type" && words.Length >= 2) {
				if (Find(words[1]) is GameObject go) Act(() => Type(go, string.Join(" ", words.Skip(2))));
			} else if (command == "drag" && words.Length == 3) {
				if (Find(words[1]) is GameObject go && Find(words[2]) is GameObject target) Act(() => Drag(go, target));
			} else if (command == "help") {
				Write(Usage);
				Write("NAME is an object's name as the screen prints it; Name#k is the k-th active object of that name.");
			} else {
				Write(Usage);
			}
		}

		static void Act(Action action) {
			Loop.busy = true;
			Loop.Guard(action);
			Loop.busy = false;
			Loop.Settle();
		}

		static void Type(GameObject go, string text) {
			InputField field = go.GetComponent<InputField>();
			if (field == null) {
				Write(go.name + " is no input field");
				return;
			}
			field.text = text;
			field.onEndEdit.Invoke(text);
		}

		/// <summary>
		/// Unity's input module picks each receiver by raycasting from the pointer; here the named
		/// objects get the events directly, and the pointer position is a transform's world x and y
		/// rather than screen pixels.
		/// </summary>
		static void Drag(GameObject go, GameObject target) {
			Send<IBeginDragHandler>(go, h => h.OnBeginDrag(Pointer(go)));
			Send<IDragHandler>(go, h => h.OnDrag(Pointer(target)));
			Send<IDropHandler>(target, h => h.OnDrop(Pointer(target)));
			Send<IEndDragHandler>(go, h => h.OnEndDrag(Pointer(target)));
		}

		static PointerEventData Pointer(GameObject at) {
			Vector3 p = at.transform.position;
			return new PointerEventData { position = new Vector2(p.x, p.y) };
		}

		// As Unity's event system: the handlers on the nearest object, from this one up, that has any.
		static bool Send<T>(GameObject go, Action<T> call) {
			for (Transform t = go.transform; t != null; t = t.parent) {
				List<T> handlers = t.gameObject.components.Where(c => c.enabledNow).OfType<T>().ToList();
				if (handlers.Count == 0) continue;
				foreach (T handler in handlers) Loop.Guard(() => call(handler));
				return true;
			}
			return false;
		}

		static string Typeable(string name) {
			return name.Replace(' ', '_');
		}

		static ILookup<string, GameObject> Names() {
			return Loop.SceneObjects().Where(go => go.activeInHierarchy).ToLookup(go => Typeable(go.name));
		}

		static string Typeable(GameObject go, ILookup<string, GameObject> names) {
			List<GameObject> same = names[Typeable(go.name)].ToList();
			return same.Count > 1 ? Typeable(go.name) + "#" + (same.IndexOf(go) + 1) : Typeable(go.name);
		}

		static GameObject Find(string typed) {
			string name = typed;
			int k = 1, hash = typed.LastIndexOf('#');
			if (hash > 0 && int.TryParse(typed.Substring(hash + 1), out int n)) {
				name = typed.Substring(0, hash);
				k = n;
			}
			List<GameObject> found = Names()[name].ToList();
			if (k >= 1 && k <= found.Count) return found[k - 1];
			Write("no object named " + typed);
			return null;
		}

		static void Print(GameObject go, int depth, ILookup<string, GameObject> names) {
			if (!go.live) return;
			List<string> parts = new List<string>();
			foreach (Component c in go.components.Where(c => c.enabledNow)) {
				if (c is Text text && text.text != "") parts.Add(text.text.Replace("\n", " / "));
				else if (c is InputField field) parts.Add("[input] " + field.text);
				else if (c is Button) parts.Add("[button]");
				else if (c is Toggle toggle) parts.Add(toggle.isOn ? "[toggle on]" : "[toggle off]");
				else if (c is IScreenItem item) parts.Add(item.ScreenText);
				else if (c is IPointerClickHandler) parts.Add("[click]");
				if (c is IBeginDragHandler) parts.Add("[drag]");
				if (c is IDropHandler) parts.Add("[drop]");
			}
			if (parts.Count > 0) Write(new string(' ', depth * 2) + Typeable(go, names) + ": " + string.Join(" ", parts));
			foreach (Transform child in go.transform) Print(child.gameObject, depth + 1, names);
		}
	}
}
