/*
 * Keeps one list row per purchased show. Awake subscribes Add to the static
 * Player.ShowPurchasedEvent, and each purchase instantiates a row under listParent. Remove
 * destroys rows by show, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgrammingList : MonoBehaviour {
	public ShowInProgrammingList entryPrefab;
	public RectTransform listParent;
	List<ShowInProgrammingList> entries = new List<ShowInProgrammingList>();

	void Awake() {
		Player.ShowPurchasedEvent += Add;
	}

	void Add(Show show) {
		ShowInProgrammingList entry = Instantiate(entryPrefab);
		// Passing false keeps the prefab's local layout values instead of preserving its world
		// position.
		entry.rectTransform.SetParent(listParent, false);
		entry.name = show.showName;
		entry.SetShow(show);
		entries.Add(entry);
	}

	public void Remove(Show show) {
		// Iterating a copy lets entries shrink inside the loop, and every row bound to the show is
		// removed, not just the first.
		foreach (ShowInProgrammingList entry in entries.ToArray()) {
			if (entry.show == show) {
				entries.Remove(entry);
				Destroy(entry.gameObject);
			}
		}
	}

	/// <summary>
	/// The event is static, so without this it would keep calling Add on a destroyed list.
	/// </summary>
	void OnDestroy() {
		Player.ShowPurchasedEvent -= Add;
	}
}
