/*
 * Makes named GameObjects under a parent and attaches one component to each, so scene builders can
 * create canvases, labels, buttons, prefix-suffix fields, sized rects and hidden popups in one
 * call. Every helper except Prefab goes through Object, which does the parenting and sets the
 * active state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

// What the scene files and prefabs did in the editor: objects made and wired in code
public static class Ui {
	public static GameObject Object(string name, Transform parent, bool active = true) {
		GameObject obj = new GameObject(name);
		// Passing false for worldPositionStays keeps the child's local position and scale as set,
		// rather than adjusting them to hold its world placement under the new parent.
		obj.transform.SetParent(parent, false);
		obj.SetActive(active);
		return obj;
	}

	public static T Add<T>(string name, Transform parent) where T : Component {
		return Object(name, parent).AddComponent<T>();
	}

	public static T Prefab<T>(string name) where T : Component {
		return GameObject.CreatePrefab(name).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text = "") {
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick) {
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(onClick);
		return button;
	}

	public static PrefixSuffixLabel Field(string name, Transform parent, string prefix, string suffix = "", string text = "") {
		PrefixSuffixLabel field = Add<PrefixSuffixLabel>(name, parent);
		field.prefix = prefix;
		field.suffix = suffix;
		// The Text goes on the field's own object and is stored in label before text is assigned.
		field.label = field.gameObject.AddComponent<Text>();
		field.text = text;
		return field;
	}

	public static RectTransform Rect(string name, Transform parent, float width = 0, float height = 0) {
		RectTransform rect = Object(name, parent).GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(width, height);
		return rect;
	}

	// A popup that Animate fades and scales in and out
	public static CanvasGroup Popup(string name, Transform parent) {
		CanvasGroup group = Add<CanvasGroup>(name, parent);
		// The popup starts hidden until something activates it.
		group.gameObject.SetActive(false);
		return group;
	}

	/// <summary>
	/// Values come in time and value pairs, so Curve(0, 0, 1, 1) gives keys (0, 0) and (1, 1). With
	/// an odd count, integer division drops the last value, so five values give two keys.
	/// </summary>
	public static AnimationCurve Curve(params float[] timesAndValues) {
		Keyframe[] keys = new Keyframe[timesAndValues.Length / 2];
		for (int i = 0; i < keys.Length; i++) {
			keys[i] = new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1]);
		}
		return new AnimationCurve(keys);
	}
}
