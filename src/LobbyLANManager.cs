/*
 * Lobby buttons record whether to host or join in the "startMatchAs" preference, which
 * MainLANManager reads back, and load scene index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class LobbyLANManager : MonoBehaviour {
	public Text maxPlayers, numBots, botDifficulty;
	
	public void HostLAN() {
		PlayerPrefs.SetInt("startMatchAs", (int)StartMatchAs.LANHost);
		SceneManager.LoadScene(1);
	}
	
	public void JoinLAN() {
		PlayerPrefs.SetInt("startMatchAs", (int)StartMatchAs.LANClient);
		SceneManager.LoadScene(1);
	}
}
