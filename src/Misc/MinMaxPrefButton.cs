/*
 * Integer picker backed by PlayerPrefs: Start loads the stored value, falling back to the label's
 * number, and writes it back; each press moves it by one within min..max, so with max 3 a value of
 * 3 stays 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinMaxPrefButton : MonoBehaviour {

	public int min = 0;
	public int max;
	public string prefKey;
	public Text buttonDisplay;

	// Use this for initialization
	void Start () {
		buttonDisplay.text = PlayerPrefs.GetInt(prefKey, int.Parse(buttonDisplay.text)).ToString();
		PlayerPrefs.SetInt(prefKey, int.Parse(buttonDisplay.text));
	}
	
	public void Increment() {
		int value = Mathf.Clamp(int.Parse(buttonDisplay.text) + 1, min, max);
		buttonDisplay.text = value.ToString();
		PlayerPrefs.SetInt(prefKey, value);
	}

	public void Decrement() {
		int value = Mathf.Clamp(int.Parse(buttonDisplay.text) - 1, min, max);
		buttonDisplay.text = value.ToString();
		PlayerPrefs.SetInt(prefKey, value);
	}

}
