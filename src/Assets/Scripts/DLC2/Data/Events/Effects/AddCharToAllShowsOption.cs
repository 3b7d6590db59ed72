/*
 * Event option effect that looks up a show characteristic by name in the global records and asks
 * the player to add it to the shows they own, with each show passing its own random roll. The
 * characteristic is sent to the player's command by its index in the records, not as an object.
 * The string indexer lets event text read both fields and lets data set them from strings.
 */
using UnityEngine;

public class AddCharToAllShowsOption : EventEffect 
{
    public string characteristicToAdd;  //Return the NAME of the (Show) Characteristic which is to be added.
    /// <summary>
    /// Compared against Random.value for each show, so 0.25 adds the characteristic to roughly a
    /// quarter of the player's shows.
    /// </summary>
    public float randomChance = 1f;
    
    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);
        
        // -1 marks not found. The loop scans the whole list, so if names repeat, the last matching
        // index is used.
        int index = -1;
        for (int i = 0; i < Persistent.data.allShowCharacteristics.records.Count; i++)
        {
            ShowCharacteristic characteristic = Persistent.data.allShowCharacteristics.records[i];
            if (characteristic.name == characteristicToAdd)
            {
                index = i;
            }
        }

        // An unknown name changes nothing, and this effect logs no warning for it.
        if (index != -1)
        {
            foreach (Show show in player.ownedShows)
            {
                if (Random.value < this.randomChance) {
                    player.CmdAddCharacteristicToShow(show.gameObject, index);
                }
            }
        }
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "characteristicToAdd":
                    // Lowercased for event text. The setter stores the value exactly as given.
                    return characteristicToAdd.ToLower();

                case "randomChance":
                    return randomChance.ToString();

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

                case "randomChance":
                    randomChance = float.Parse(value);
                    break;
            }
        }
    }
}
