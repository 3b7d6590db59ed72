/*
 * Stores a bare text value and shows it in label wrapped in prefix and suffix; later prefix or
 * suffix changes appear only on the next set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefixSuffixLabel : MonoBehaviour {
	public string prefix;
	public string suffix;
	public Text label;
	[SerializeField]
	string _text = string.Empty;

	public string text {
		get {
			return _text;
		}
		set {
			_text = value;
			label.text = prefix + value + suffix;
		}
	}
}
