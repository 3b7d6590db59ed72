/*
 * Runs the corporation picker panel. It fills selectionPanel with inspectors, either for a random
 * subset of the available corporations or for the local player's current one, then fades the panel
 * in. On a pick it sends the choice to the server and fades out. Clear destroys the inspectors,
 * both directly before refilling and as the fade-out's end callback.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

public class NewCorporationSelection : MonoBehaviour, IAnimatable {
	public CorporationInspector inspectorPrefab;
	public RectTransform selectionPanel, root;
	public CanvasGroup opacity;
	List<CorporationInspector> inspectors = new List<CorporationInspector>();

	private bool _animating;
	public bool animating {
		get {
			return _animating;
		}
		set {
			_animating = value;
		}
	}

	public void SelectNewCorporation(int count, SyncListBool available) {
		Clear();
		List<Corporation> offered = new List<Corporation>();
		// available is read by position, so entry i must match corporation i in the catalogue.
		for (int i = 0; i < available.Count; i++) {
			if (available[i]) {
				offered.Add(Persistent.data.corpCollection.corporations[i]);
			}
		}
		// Random entries are dropped until count remain, and the rest keep catalogue order. With
		// true at 0, 2 and 3 and a count of 2, one of the three goes. A count at or above the
		// available total offers them all.
		while (offered.Count > count) {
			offered.RemoveAt(Random.Range(0, offered.Count));
		}
		foreach (Corporation corporation in offered) {
			CorporationInspector inspector = AddInspector();
			inspector.GenerateInspector(corporation);
			inspector.OnPicked = Picked;
		}
		Animate.FadeAndScaleIn(opacity, root, this, 0.25f);
	}

	public void InspectExistingCorporation(CorporationInstance instance) {
		// Does nothing before the local player has a corporation.
		if (!Player.local.corpInstance) {
			return;
		}
		Clear();
		AddInspector().GenerateInspector(instance);
		Animate.FadeAndScaleIn(opacity, root, this, 0.25f);
	}

	CorporationInspector AddInspector() {
		CorporationInspector inspector = Instantiate(inspectorPrefab);
		inspector.transform.SetParent(selectionPanel, false);
		inspectors.Add(inspector);
		return inspector;
	}

	void Picked(Corporation corporation, List<CorporationCharacteristic> characteristics) {
		// A click while the panel fades in or out is ignored.
		if (animating) {
			return;
		}
		Player player = Player.local;
		// The starting budget is credited only on the first pick, so choosing again later does not
		// add it.
		if (!player.corpInstance) {
			player.CmdIncrementBudget(corporation.startingBudget, Stats.CreditType.Investment);
		}
		int[] characteristicIndexes = new int[characteristics.Count];
		for (int i = 0; i < characteristics.Count; i++) {
			// A characteristic missing from the catalogue maps to -1.
			characteristicIndexes[i] = Persistent.data.GetCorpCharIndex(characteristics[i]);
		}
		player.CmdSetCorporation(Persistent.data.GetCorporationIndex(corporation), characteristicIndexes);
		Dismiss();
	}

	// A corporation taken meanwhile can no longer be picked
	public void CorporationTaken(int corpIndex) {
		foreach (CorporationInspector inspector in inspectors) {
			// Skips destroyed inspectors and hides the choose button of any showing the taken
			// index.
			if (inspector && Persistent.data.GetCorporationIndex(inspector.currentCorp) == corpIndex) {
				inspector.chooseButton.gameObject.SetActive(false);
			}
		}
	}

	public void Dismiss() {
		// Clear runs as the fade's completion callback, so the inspectors stay visible until the
		// fade ends.
		Animate.FadeAndScaleOut(opacity, root, this, Clear, 0.25f);
	}

	void Clear() {
		foreach (CorporationInspector inspector in inspectors) {
			if (inspector) {
				Destroy(inspector.gameObject);
			}
		}
		// A fresh list drops the references to the destroyed inspectors.
		inspectors = new List<CorporationInspector>();
	}
}
