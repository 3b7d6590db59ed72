/*
 * Each frame, tints an image with one of two colors by a toggle's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleColor : MonoBehaviour {
	public Toggle toggle;
	public Image image;
	public Color activeColor;
	public Color inactiveColor;

	void Update() {
		image.color = toggle.isOn ? activeColor : inactiveColor;
	}
}
