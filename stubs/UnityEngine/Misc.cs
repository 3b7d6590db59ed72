// Stand-in for UnityEngine's small types: Time, Debug, PlayerPrefs, Screen, LayerMask, Sprite, Texture,
// WaitForSeconds, Coroutine, CanvasGroup and the attributes the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine {
	public static class Time {
		internal static double now;
		static DateTime started = Process.GetCurrentProcess().StartTime;

		public static int frameCount { get; private set; }
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Every frame lasts exactly Step seconds here, where Unity's deltaTime follows the real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return Loop.Step; } }
		public static float realtimeSinceStartup { get { return (float)(DateTime.Now - started).TotalSeconds; } }

		internal static void Advance() {
			frameCount++;
			now = frameCount * (double)Loop.Step;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Window.Write(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message) {
			Log(message);
		}

		public static void LogError(object message) {
			Log(message);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Holds only ints and only in memory; Unity's PlayerPrefs also holds floats and strings
		/// and saves them to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1920 by 1080 here, whatever the real display.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public struct LayerMask {
		static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(layers, layerName);
		}
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double until;
		internal Coroutine waitFor;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
