// Stand-in for Graph Maker's axis and pie graphs (WMG_*): series, groups and slices held as data, printed on screen.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using UnityEngine;

public class WMG_List<T> : IEnumerable<T> {
	List<T> items = new List<T>();

	public int Count { get { return items.Count; } }

	public T this[int index] {
		get { return items[index]; }
		set { items[index] = value; }
	}

	public void SetList(IEnumerable<T> list) {
		items = new List<T>(list);
	}

	public IEnumerator<T> GetEnumerator() {
		return items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() {
		return GetEnumerator();
	}
}

public class WMG_Axis {
	public enum labelTypes { ticks, groups, manual }

	public labelTypes LabelType = labelTypes.ticks;
}

public class WMG_Series {
	public bool UseXDistBetweenToSpace, AutoUpdateXDistBetween;
	public WMG_List<Vector2> pointValues = new WMG_List<Vector2>();
	public string seriesName = "Series";
	public Color pointColor = Color.white, lineColor = Color.white;
	internal float heightScale = 1f;
}

public class WMG_Axis_Graph : MonoBehaviour, IScreenItem {
	public WMG_Axis xAxis = new WMG_Axis();
	public WMG_List<string> groups = new WMG_List<string>();
	public bool useGroups;
	List<WMG_Series> series = new List<WMG_Series>();

	public void Init() {
		series.Clear();
		groups.SetList(new string[0]);
	}

	/// <summary>
	/// Makes a plain data object here, with no series prefab or child GameObject as in Graph Maker.
	/// </summary>
	public WMG_Series addSeries() {
		WMG_Series added = new WMG_Series();
		series.Add(added);
		return added;
	}

	/// <summary>
	/// Only InOutQuad keeps its ease here and any other Ease runs linear. Only the y of each scale
	/// is used, moving heightScale, which ScreenText multiplies in. Graph Maker hands the ease to
	/// DOTween instead.
	/// </summary>
	public void animScaleAllAtOnce(bool isPoint, float duration, float delay, Ease ease, List<Vector3> before, List<Vector3> after) {
		List<WMG_Series> animated = new List<WMG_Series>(series);
		LeanTween.value(gameObject, t => {
			for (int i = 0; i < animated.Count; i++) {
				animated[i].heightScale = before[i].y + (after[i].y - before[i].y) * t;
			}
		}, 0f, 1f, duration).setDelay(delay).setEase(ease == Ease.InOutQuad ? LeanTweenType.easeInOutQuad : LeanTweenType.linear);
	}

	public string ScreenText {
		get {
			bool labelled = useGroups && xAxis.LabelType == WMG_Axis.labelTypes.groups;
			List<string> lines = new List<string>();
			foreach (WMG_Series s in series) {
				List<string> points = new List<string>();
				for (int i = 0; i < s.pointValues.Count; i++) {
					string x = labelled && i < groups.Count ? groups[i] : Format(s.pointValues[i].x);
					points.Add(x + " " + Format(s.pointValues[i].y * s.heightScale));
				}
				lines.Add(s.seriesName + ": " + string.Join(", ", points));
			}
			return "[graph] " + string.Join(" | ", lines);
		}
	}

	internal static string Format(float value) {
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}

public class WMG_Pie_Graph : MonoBehaviour, IScreenItem {
	public WMG_List<string> sliceLabels = new WMG_List<string>();
	public WMG_List<float> sliceValues = new WMG_List<float>();
	public WMG_List<Color> sliceColors = new WMG_List<Color>();

	public void Init() {
		sliceLabels.SetList(new string[0]);
		sliceValues.SetList(new float[0]);
		sliceColors.SetList(new Color[0]);
	}

	public string ScreenText {
		get {
			List<string> slices = new List<string>();
			for (int i = 0; i < sliceLabels.Count && i < sliceValues.Count; i++) {
				slices.Add(sliceLabels[i] + "=" + WMG_Axis_Graph.Format(sliceValues[i]));
			}
			return "[pie] " + string.Join(", ", slices);
		}
	}
}
