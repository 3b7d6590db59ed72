/*
 * An event effect that, when its option is picked, finds the show characteristic record whose name
 * equals characteristicToRemove and asks the player to remove that record's index from the show.
 */
using UnityEngine;
using System;

public class RemoveCharFromShow : EventEffect
{
    public string characteristicToRemove;

    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);

        int index = -1;
        // The scan never breaks early, so with repeated names the last match's index is used. No
        // match leaves -1, and then it only logs a warning.
        for (int i = 0; i < Persistent.data.allShowCharacteristics.records.Count; i++)
        {
            ShowCharacteristic sc = Persistent.data.allShowCharacteristics.records[i];
            if (sc.name == characteristicToRemove)
            {
                index = i;
            }
        }

        if (index != -1)
        {
            player.CmdRemoveCharacteristicFromShow(relevantShow.gameObject, index);
        }
        else
        {
            Debug.LogWarning("Could not find characteristic in records with name " + characteristicToRemove);
        }

    }

    #region Variables
    public override string this[string s]
    {
        set
        {
            switch (s)
            {
                case "characteristicToRemove": characteristicToRemove = value; break;
            }
        }
        get
        {
            switch (s)
            {
                // Reads return the name lowercased. Unknown keys give an empty string, which
                // ProcessText treats as no value.
                case "characteristicToRemove": return characteristicToRemove.ToLower();
                default: return string.Empty;
            }
        }
    }
    #endregion
}
