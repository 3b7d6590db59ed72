/*
 * Turns on the victory panel and writes the winner's network name, corporation name and finishing
 * place into its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryScreen : MonoBehaviour {
	public GameObject root;
	public Text label;

	public void DeclareVictory(string networkName, CorporationInstance corp) {
		root.SetActive(true);
		label.text = networkName + " (" + corp.corporation.corpName + ") has won, in place " + corp.victoryPlace + "!";
	}
}
