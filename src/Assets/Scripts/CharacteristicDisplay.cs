/*
 * References to one entry's layout rect and its two text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacteristicDisplay : MonoBehaviour
{
    public RectTransform rectTransform;
    public Text nameLabel;
    public Text descriptionLabel;
}
