/*
 * Event option effect that finds a corporation characteristic by name in the corporation
 * characteristic collection. It sends that characteristic's index to the player's command that
 * removes it from their corporation. An unknown name only logs a warning. The indexer gives the
 * name in lowercase and sets it from data unchanged.
 */
using UnityEngine;

public class RemoveCharFromCorpOption : EventEffect 
{
    public string characteristicToRemove;  //Return the NAME of the (Corporation) Characteristic which is to be removed.
    
    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);
        
        // -1 means not found. If names repeat, the last matching index is used.
        int index = -1;
        for (int i = 0; i < Persistent.data.corpCharCollection.characteristics.Count; i++)
        {
            CorporationCharacteristic characteristic = Persistent.data.corpCharCollection.characteristics[i];
            if (characteristic.name == characteristicToRemove)
            {
                index = i;
            }
        }

        if (index != -1)
        {
            player.CmdRemoveCharacteristicFromCorporation(index);
        }
        else
        {
            Debug.LogWarning("Could not find corp characteristic in records with name " + characteristicToRemove);
        }
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "characteristicToRemove":
                    return characteristicToRemove.ToLower();

                default:
                    return string.Empty;
            }
        }
        set 
        {
            switch(s)
            {
                case "characteristicToRemove":
                    characteristicToRemove = value;
                    break;
            }
        }
    }
}
