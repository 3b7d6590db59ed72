// Stand-in for UnityEngine.UI: the widgets the game uses, as components holding what they show.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class InputField : Behaviour {
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		public string text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
	}

	public class Button : Behaviour, IPointerClickHandler {
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// Any click invokes onClick here; Unity's Button acts only on a left click while active
		/// and interactable.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) {
			onClick.Invoke();
		}
	}

	[Serializable]
	public struct ColorBlock {
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;

		public static ColorBlock defaultColorBlock {
			get {
				return new ColorBlock {
					normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f),
					pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
					colorMultiplier = 1, fadeDuration = 0.1f
				};
			}
		}
	}

	public class Toggle : Behaviour, IPointerClickHandler {
		public bool isOn = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;

		/// <summary>
		/// Only flips isOn here; Unity's Toggle also raises onValueChanged.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) {
			isOn = !isOn;
		}
	}

	public class Canvas : Behaviour { }

	public class CanvasScaler : Behaviour {
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}
