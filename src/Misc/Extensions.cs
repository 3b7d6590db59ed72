/*
 * Small helpers for float lists and arrays, random picks, and numeric strings.
 */
using System.Collections.Generic;
using System.Linq;

public static class ListExtensions {
	// Element-wise sum; the shorter list counts as zeros where it ends
	public static List<float> CombineWith(this List<float> list, List<float> other) {
		List<float> combined = new List<float>();
		// For example, [1, 2, 3] with [4] gives [5, 2, 3], and two empty lists give an empty list.
		for (int i = 0; i < System.Math.Max(list.Count, other.Count); i++) {
			combined.Add(list.ElementAtOrDefault(i) + other.ElementAtOrDefault(i));
		}
		return combined;
	}

	public static T RandomItem<T>(this T[] array) {
		// Random.Range with int bounds excludes the upper bound, so every index is reachable and
		// none lies past the end; an empty array has no valid index.
		return array[UnityEngine.Random.Range(0, array.Length)];
	}

	public static T RandomItem<T>(this List<T> list) {
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public static int SelectIndexWithHighestValue(this float[] values) {
		// Ties keep the earliest index, so [2, 5, 5] gives 1. An empty array returns 0, which is
		// not a valid index.
		int best = 0;
		for (int i = 1; i < values.Length; i++) {
			if (values[i] > values[best]) {
				best = i;
			}
		}
		return best;
	}

	public static int[] GetHighestValueIndexes(this float[] values) {
		// Uses exact equality with the maximum, so [2, 5, 5] gives [1, 2]. Max throws on an empty
		// array.
		float highest = values.Max();
		return Enumerable.Range(0, values.Length).Where(i => values[i] == highest).ToArray();
	}

	// Drops the nulls in place
	public static void Validate<T>(this List<T> list) where T : class {
		list.RemoveAll(item => item == null);
	}
}

public static class StringExtensions {
	// Keeps that many digits after the point
	public static string TruncateSignificantDigits(this string number, int digits) {
		// Cuts without rounding. "3.14159" with 2 finds the point at 1 and keeps 4 characters,
		// giving "3.14", and "2.999" with 1 gives "2.9". Strings without a point, or already short
		// enough, come back unchanged.
		int point = number.IndexOf('.');
		if (point < 0 || number.Length <= point + digits + 1) {
			return number;
		}
		return number.Substring(0, point + digits + 1);
	}
}
