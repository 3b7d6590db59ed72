/*
 * A scene-wide registry reached through the static data field. It holds references to scene UI and
 * managers, the content catalogues, and the players and shows in play. A catalogue index is the
 * position of its entry, and the Get…Index lookups invert that, so code can exchange plain ints in
 * place of object references. It also answers schedule queries across all players and opens the
 * show inspector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Persistent : MonoBehaviour {
	/// <summary>
	/// Set in Awake; anything reading it before this Awake runs sees null.
	/// </summary>
	public static Persistent data;

	//Scene
	public RectTransform verticalLayout;
	public Budget budgetDisplay;
	public InputField networkName;
	public Image networkLogo;
	public GameState gameState;
	public Player playerPrefab;
	public NewCorporationSelection newCorporationSelector;
	public NewShowSelection newShowSelector;
	public ProgrammingList ownedProgrammingList;
	public VictoryScreen victoryScreen;
	public ShowEventSelection eventSelection;
	public GenerateReport chartDisplay;
	public ShowInspector showInspector;
	public Needle needle;
	public CanvasScaler scaler;
	public Canvas canvas;

	//Collections
	public ShowCollection allShows;
	public CharacteristicsCollection allShowCharacteristics;
	public CorporationCollection corpCollection;
	public CorpCharacteristicCollection corpCharCollection;
	public ShowEventCollection showEventCollection;
	public ShowEventCollection globalEventCollection;
	/// <summary>
	/// LookupColorForShow indexes this by (int)Show.Type, so it needs an entry for every type value
	/// that is used.
	/// </summary>
	public Color[] showTypeColors = new Color[10];

	//In play
	public List<Player> players = new List<Player>();
	public List<Show> allShowsInPlay = new List<Show>();

	public List<Show> myShowsInPlay {
		get {
			// Builds a new list on each call.
			return allShowsInPlay.Where(show => show.isMine).ToList();
		}
	}

	public int numRecordsInPlay {
		get {
			// Counts distinct records: three shows from records 4, 4 and 7 give 2.
			return allShowsInPlay.Select(show => show.recordIndex).Distinct().Count();
		}
	}

	void Awake() {
		data = this;
	}

	public void AddPlayer(Player player) {
		players.Add(player);
	}

	public void RemovePlayer(Player player) {
		players.Remove(player);
	}

	public ShowRecord GetRecord(int index) {
		return allShows.records[index];
	}

	/// <summary>
	/// IndexOf returns -1 for an entry that is not in the catalogue; the same holds for the index
	/// lookups below.
	/// </summary>
	public int GetRecordIndex(ShowRecord record) {
		return allShows.records.IndexOf(record);
	}

	public ShowCharacteristic GetCharacteristic(int index) {
		return allShowCharacteristics.records[index];
	}

	public int GetCharacteristicIndex(ShowCharacteristic characteristic) {
		return allShowCharacteristics.records.IndexOf(characteristic);
	}

	public int GetCorporationIndex(Corporation corporation) {
		return corpCollection.corporations.IndexOf(corporation);
	}

	public int GetCorpCharIndex(CorporationCharacteristic characteristic) {
		return corpCharCollection.characteristics.IndexOf(characteristic);
	}

	public Color LookupColorForShow(Show.Type type) {
		return showTypeColors[(int)type];
	}

	public Show[] GetAllShowsOnAir() {
		return needle.showsOnAir;
	}

	public Show[] GetAllShowsOnAir(int unitIndex) {
		List<Show> shows = new List<Show>();
		// Follows the order of players, and a schedule entry with no linked show adds nothing.
		foreach (ShowInSchedule scheduled in GetAllShowsOnScheduleAtScheduleIndex(unitIndex)) {
			if (scheduled.linkedShow) {
				shows.Add(scheduled.linkedShow);
			}
		}
		return shows.ToArray();
	}

	public List<ShowInSchedule> GetAllShowsOnScheduleAtScheduleIndex(int index) {
		List<ShowInSchedule> scheduled = new List<ShowInSchedule>();
		foreach (Player player in players) {
			// index must be valid for every player's schedule units. A player with nothing at that
			// unit is skipped.
			ShowInSchedule showInUnit = player.schedule.units[index].showOnSchedule;
			if (showInUnit) {
				scheduled.Add(showInUnit);
			}
		}
		return scheduled;
	}

	public void InspectCurrentShow(Show show) {
		// Clears the characteristics left by the previously inspected show before FillFields adds
		// this one's.
		foreach (Transform child in showInspector.charPanel) {
			Destroy(child.gameObject);
		}
		showInspector.cancelButton.gameObject.SetActive(true);
		showInspector.FillFields(show);
		// Assigning replaces any earlier handler, so a cancel acts on the show being inspected;
		// the inspector hides after the command is sent.
		showInspector.OnCanceled = delegate(Show canceled) {
			Player.local.CmdCancelShow(canceled.gameObject);
			showInspector.gameObject.SetActive(false);
		};
		showInspector.gameObject.SetActive(true);
	}

	/// <summary>
	/// Must be run through StartCoroutine. It waits the given seconds with WaitForSeconds, then
	/// invokes call once.
	/// </summary>
	public static IEnumerator DelayedCall(Action call, float seconds) {
		yield return new WaitForSeconds(seconds);
		call();
	}
}
