// Stand-in for Vectrosity's VectorLine: a line's points on its own object; Draw keeps what was drawn, and the screen shows it.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Vectrosity {
	public enum LineType { Continuous, Discrete }

	public enum Joins { Fill, Weld, None }

	public class VectorLine {
		public List<Vector2> points2;
		public Color color = Color.white;
		public Joins joins = Joins.None;
		public int layer;
		internal List<Vector2> drawn = new List<Vector2>();
		GameObject gameObject;

		/// <summary>
		/// Texture, width and line type are ignored here, and Draw only copies the points;
		/// Vectrosity renders a mesh from them.
		/// </summary>
		public VectorLine(string name, List<Vector2> points, Texture texture, float width, LineType lineType) {
			points2 = points;
			gameObject = new GameObject(name);
			gameObject.AddComponent<DrawnLine>().line = this;
		}

		public RectTransform rectTransform {
			get { return gameObject.GetComponent<RectTransform>(); }
		}

		public bool active {
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public void Draw() {
			drawn = new List<Vector2>(points2);
		}
	}

	class DrawnLine : MonoBehaviour, IScreenItem {
		internal VectorLine line;

		public string ScreenText {
			get {
				string text = "[line] " + line.drawn.Count + " points drawn";
				if (line.drawn.Count > 0) {
					Vector2 last = line.drawn[line.drawn.Count - 1];
					text += ", last (" + last.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + last.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
				}
				return text;
			}
		}
	}
}
