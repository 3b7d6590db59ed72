/*
 * One option button whose label is the option text with *tag* placeholders filled from the given
 * effects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowEventOptionView : MonoBehaviour
{
    public Text optionLabel;
    public Button button;

    public void Populate(string optionText, List<EventEffect> effectList)
    {
        string processedText = EffectsList.ProcessText(optionText, effectList);
        optionLabel.text = processedText;
    }

    /// <summary>
    /// Any disable, including deactivating a parent, destroys the button.
    /// </summary>
    private void OnDisable()
    {
        Destroy(gameObject);
    }
}
