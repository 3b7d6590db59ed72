/*
 * Charges the entered development budget, shows up to three randomly drawn show records not
 * already in play as inspectors, and sends the picked one to the server as a purchase before
 * fading the panel out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class NewShowSelection : MonoBehaviour, IAnimatable {
	[HideInInspector]
	public List<ShowInspector> activeInspectors = new List<ShowInspector>();
	public Text inspectorLabel;
	private const string inspectorGuidance = "Pick one (or none) to purchase:";
	public RectTransform showSelectionPanel, showSelectorRoot;
	public CanvasGroup showSelectionOpacity;
	public ShowInspector showInspectorPrefab;
	
	public delegate void ShowsDevelopedDelegate(float amountSpent);
	public event ShowsDevelopedDelegate ShowsDevelopedEvent;
	
	public InputField budgetLabel;
	
	private bool _animating;
	/// <summary>
	/// Set through IAnimatable; while true, SelectShow and ClearShowList do nothing.
	/// </summary>
	public bool animating {
		get {
			return _animating;
		}
		set {
			_animating = value;
		}
	}

	public void GenerateShowSelection() {
		float budgetInMillions = 0;
		// E.g. "$5M" becomes "5"; text that still fails to parse returns before anything is spent.
		string cleanedBudgetStr = budgetLabel.text.Trim('$').Trim('M');
		
		if (!float.TryParse(cleanedBudgetStr, out budgetInMillions)) {
			return;
		}
		
		inspectorLabel.text = inspectorGuidance;
		List<int> recordIndexes = GetRandomRecordIndexes(3);
		for (int i = 0; i < recordIndexes.Count; i++) {
			ShowInspector inspector = Instantiate(showInspectorPrefab);
			inspector.devCostField.text = budgetInMillions.ToString();
			inspector.RandomizeStartingCharacteristics(Persistent.data.GetRecord(recordIndexes[i]), budgetInMillions);
			inspector.FillFields(recordIndexes[i]);
			inspector.OnPicked = SelectShow;
			inspector.rectTransform.SetParent(showSelectionPanel, false);
			activeInspectors.Add(inspector);
		}
		
		// The budget is spent when the choices are generated, whether or not one is bought.
		Player.local.CmdIncrementBudget(-budgetInMillions, Stats.CreditType.Development);
		if (ShowsDevelopedEvent != null) {
			ShowsDevelopedEvent(-budgetInMillions);
		}
		Animate.FadeAndScaleIn(showSelectionOpacity, showSelectorRoot, this, 0.25f);
	}
	
	public static List<int> GetRandomRecordIndexes(int count) {
		List<int> recordIndexes = new List<int>();
		// The draw count is capped by records not in play; e.g. 10 records with 8 in play allow 2.
		int maxNum = Mathf.Min(count, Mathf.Max(0, Persistent.data.allShows.records.Count - Persistent.data.numRecordsInPlay));
		
		var recordsToSelectFrom = new List<ShowRecord>(Persistent.data.allShows.records);
		foreach (Show show in Persistent.data.allShowsInPlay) {
			recordsToSelectFrom.Remove(show.record);
		}
		
		// Sampling without replacement, so one call returns no duplicate records.
		for (int i = 0; i < maxNum; i++) {
			int randomIndex = Random.Range(0, recordsToSelectFrom.Count);
			recordIndexes.Add(Persistent.data.GetRecordIndex(recordsToSelectFrom[randomIndex]));
			recordsToSelectFrom.RemoveAt(randomIndex);
		}
		
		return recordIndexes;
	}

	public void SelectShow(int recordIndex, int[] characteristics, ShowPurchaseOptions purchaseOptions) {
		if (animating) {
			return;
		}
		
		Player.local.CmdBuyShow(recordIndex, characteristics, purchaseOptions);
		ClearShowList();
	}
	
	public void ClearShowList() {
		if (!gameObject.activeInHierarchy) {
			return;
		}
		if (animating) {
			return;
		}
		
		// Only the references are dropped; the inspector objects themselves are destroyed in
		// OnDisable.
		activeInspectors = new List<ShowInspector>();
		Animate.FadeAndScaleOut(showSelectionOpacity, showSelectorRoot, this, null, 0.25f);
	}
	
	void OnDisable() {
		// Inspectors were parented under showSelectionPanel, so this removes every one of them.
		foreach (Transform child in showSelectionPanel.transform) {
			Destroy(child.gameObject);
		}
	}
}
