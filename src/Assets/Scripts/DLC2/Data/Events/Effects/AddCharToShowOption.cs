/*
 * Event option effect that turns a show characteristic name into its index in the global show
 * characteristic records. It then adds that characteristic to the one show the event concerns,
 * through the player's command. An unknown name logs a warning and changes nothing. The indexer
 * gives the name in lowercase and accepts it from data as a string.
 */
using UnityEngine;

public class AddCharToShowOption : EventEffect 
{
    public string characteristicToAdd;  //Return the NAME of the (Show) Characteristic which is to be added.
    
    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);
        
        // -1 means not found. If names repeat, the last match wins.
        int index = -1;
        for (int i = 0; i < Persistent.data.allShowCharacteristics.records.Count; i++)
        {
            ShowCharacteristic characteristic = Persistent.data.allShowCharacteristics.records[i];
            if (characteristic.name == characteristicToAdd)
            {
                index = i;
            }
        }

        if (index != -1)
        {
            player.CmdAddCharacteristicToShow(relevantShow.gameObject, index);
        }
        else
        {
            Debug.LogWarning("Could not find characteristic in records with name " + characteristicToAdd);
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
