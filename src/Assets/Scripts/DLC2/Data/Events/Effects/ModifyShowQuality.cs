/*
 * Event option effect that changes the event's show quality by a whole-number percentage,
 * converted to a fraction before the command is called.
 */
using UnityEngine;

public class ModifyShowQuality : EventEffect 
{
    public int qualityModification;

    public override void OptionSelected(Show relevantShow)
    {
        // The float cast avoids integer division: 15 becomes 0.15, not 0.
        player.CmdModifyShowQuality(relevantShow.gameObject, (float)qualityModification / 100f);
        base.OptionSelected(relevantShow);
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "qualityModification":
                    // The getter returns the fraction, but the setter takes the integer, so 15
                    // reads back as 0.15.
                    return ((float)qualityModification / 100f).ToString();

                default:
                    return string.Empty;
            }
        }
        set 
        {
            switch(s)
            {
                case "qualityModification":
                    qualityModification = int.Parse(value);
                    break;
            }
        }
    }
}
