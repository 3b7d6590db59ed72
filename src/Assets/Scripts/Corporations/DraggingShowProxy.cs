/*
 * Exposes a RectTransform, Image and Text for other scripts to set; it holds no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class DraggingShowProxy : MonoBehaviour {
	public RectTransform rectTransform;
	public Image background;
	public Text nameLabel;
}
