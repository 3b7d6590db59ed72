// Stand-in for UnityEngine.SceneManagement: scenes are builders registered by the game's start.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static int pending = -1;

		public static void RegisterScene(int buildIndex, Action build) {
			builders[buildIndex] = build;
		}

		/// <summary>
		/// Loads at once unless Loop.busy is set, whereas Unity's LoadScene always completes in the
		/// next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) {
			pending = sceneBuildIndex;
			if (!Loop.busy) LoadPending();
		}

		internal static void LoadPending() {
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			foreach (GameObject root in Loop.roots.ToList()) Loop.Destroy(root);
			Loop.DestroyNow();
			Loop.holding = true;
			try {
				builders[index]();
			} finally {
				Loop.holding = false;
			}
			Loop.SyncScene();
			Loop.DestroyNow();
		}
	}
}
