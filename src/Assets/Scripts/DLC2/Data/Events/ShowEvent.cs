/*
 * Data for a random show event and its options. An event has a percent base chance plus conditions
 * whose results are added to it. Its options are two parallel lists: the option texts, and
 * EffectsList entries holding effect prefabs, per-effect variable assignments, a confirmation and
 * an optional follow-up event. ProcessText fills *tag* placeholders by asking each effect's string
 * indexer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShowEvent : MonoBehaviour
{
    public string title;
    public string description;
    /// <summary>
    /// This is a percent and is divided by 100 before use, so 25 gives a 0.25 starting chance.
    /// </summary>
    public float baseChance;
    public List<ShowEventCondition> conditions = new List<ShowEventCondition>();
    /// <summary>
    /// List of strings of the text of each option. One-to-one with optionEffects.
    /// </summary>
    [HideInInspector]
    public List<string> optionText = new List<string>();
    /// <summary>
    /// List of the effects associated with each option.
    /// </summary>
    [HideInInspector]
    public List<EffectsList> optionEffects = new List<EffectsList>();

    /// <summary>
    /// Sums the base chance and each condition's fraction, then rolls once. For example, base 25
    /// with one condition returning 0.1 passes when Random.value is below 0.35. A null or destroyed
    /// show skips the conditions.
    /// </summary>
    public bool CheckIfEligible(Show showToCheck, Player player)
    {
        // Determine the chance to occur for the event
        float chanceToOccur = baseChance / 100.0f;
        if (showToCheck)
        {
            foreach (ShowEventCondition cond in conditions)
            {
                chanceToOccur += cond.ChanceToOccur(showToCheck, player);
            }
        }
        return UnityEngine.Random.value < chanceToOccur;
    }
}

[Serializable]
public class EventConfirmation
{
    public string body = string.Empty;
    public string buttonText = string.Empty;
}

[Serializable]
public class EffectsList
{
    public ShowEvent nextEvent;
    public EventConfirmation confirmation = new EventConfirmation();
    public List<EventEffect> list = new List<EventEffect>();
    /// <summary>
    /// Holds one entry per effect in list, matched by index.
    /// </summary>
    public List<SetEffectVars> varsToSetPerEffect = new List<SetEffectVars>();

    /// <summary>
    /// Scans the original text for asterisk pairs and replaces *tag* in a working copy with the
    /// value from the first effect whose indexer returns non-empty for that tag; later effects find
    /// nothing left to replace. In "Lost *count* fans" the asterisks sit at 5 and 11, so 5
    /// characters give the tag "count".
    /// </summary>
    public static string ProcessText(string textToProcess, List<EventEffect> effects)
    {

        string finalText = textToProcess;
        int indexOfFirstTag = textToProcess.IndexOf("*");
        while (indexOfFirstTag != -1)
        {
            // Get the index of the next *, if it's -1 then set it to the last index
            int indexOfNextTag = textToProcess.IndexOf("*", indexOfFirstTag + 1);
            if (indexOfNextTag == -1)
            {
                // Without a closing asterisk, the tag stops one character short of the end.
                indexOfNextTag = textToProcess.Length - 1;
            }
            int lengthToGrab = Mathf.Max(0, indexOfNextTag - indexOfFirstTag - 1);
            string tag = textToProcess.Substring(indexOfFirstTag + 1, lengthToGrab);
            Debug.Log("Replacing tag " + tag + " with new variable");
            foreach(EventEffect effect in effects)
            {
                string findValue = effect[tag];
                if (findValue != string.Empty)
                {
                    finalText = finalText.Replace('*' + tag + '*', findValue);
                }
            }
            // Resumes after the closing asterisk, so each pair is read once.
            indexOfFirstTag = textToProcess.IndexOf("*", indexOfNextTag + 1);
        }
        return finalText;
    }
}

[Serializable]
public class SetEffectVars
{
    public List<SetEffectVar> vars = new List<SetEffectVar>();
}

[Serializable]
public class SetEffectVar
{
    public string varName;
    public string valueToSet;
}
