/*
 * Builds the lobby screen in code: a canvas carries the LAN lobby component, three min-max
 * preference controls fill the lobby's player, bot and difficulty fields with their value labels,
 * and two buttons call the lobby's HostLAN and JoinLAN.
 */
using UnityEngine;
using UnityEngine.UI;

// Scene 0: the lobby
public static class LobbyScene {
	public static void Build() {
		Transform canvas = Ui.Add<Canvas>("Lobby", null).transform;
		LobbyLANManager lobby = canvas.gameObject.AddComponent<LobbyLANManager>();
		lobby.maxPlayers = Pref("MaxPlayers", canvas, "maxPlayers", 2, 8, 4);
		lobby.numBots = Pref("Bots", canvas, "numBots", 0, 3, 2);
		lobby.botDifficulty = Pref("Difficulty", canvas, "botDifficulty", 0, 2, 1);
		Ui.Button("HostLAN", canvas, lobby.HostLAN);
		Ui.Button("JoinLAN", canvas, lobby.JoinLAN);
	}

	/// <summary>
	/// The value label starts at the given value, and the More and Fewer buttons call the control's
	/// Increment and Decrement. For example, Bots has a range of 0 to 3 and starts at 2. The
	/// returned label is the Text the lobby field then holds.
	/// </summary>
	static Text Pref(string name, Transform parent, string prefKey, int min, int max, int value) {
		MinMaxPrefButton pref = Ui.Add<MinMaxPrefButton>(name, parent);
		pref.prefKey = prefKey;
		pref.min = min;
		pref.max = max;
		pref.buttonDisplay = Ui.Label(name + "Value", pref.transform, value.ToString());
		Ui.Button("More" + name, pref.transform, pref.Increment);
		Ui.Button("Fewer" + name, pref.transform, pref.Decrement);
		return pref.buttonDisplay;
	}
}
