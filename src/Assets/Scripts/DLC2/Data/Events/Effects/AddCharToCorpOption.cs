/*
 * Event option effect that finds a corporation characteristic by name in the corporation
 * characteristic collection. It sends that characteristic's index to the player's command that
 * adds it to their corporation. A name with no match only logs a warning. The indexer gives the
 * name to event text in lowercase and accepts it from data unchanged.
 */
using UnityEngine;

public class AddCharToCorpOption : EventEffect 
{
    public string characteristicToAdd;  //Return the NAME of the (Corporation) Characteristic which is to be added.
    
    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);
        
        // The whole list is scanned, so if names repeat, the last matching index wins.
        int index = -1;
        for (int i = 0; i < Persistent.data.corpCharCollection.characteristics.Count; i++)
        {
            CorporationCharacteristic characteristic = Persistent.data.corpCharCollection.characteristics[i];
            if (characteristic.name == characteristicToAdd)
            {
                index = i;
            }
        }

        if (index != -1)
        {
            player.CmdAddCharacteristicToCorporation(index);
        }
        else
        {
            Debug.LogWarning("Could not find corp characteristic in records with name " + characteristicToAdd);
        }
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "characteristicToAdd":
                    return characteristicToAdd.ToLower();

                default:
                    return string.Empty;
            }
        }
        set 
        {
            switch(s)
            {
                case "characteristicToAdd":
                    characteristicToAdd = value;
                    break;
            }
        }
    }
}
