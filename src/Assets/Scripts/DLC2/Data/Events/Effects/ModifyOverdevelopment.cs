/*
 * Event option effect that sends modOverDevBy unchanged to the player's overdevelopment command
 * and does not use the event's show. The indexer reads and parses the value and passes other keys
 * to the base.
 */
using UnityEngine;

public class ModifyOverdevelopment : EventEffect 
{
    public float modOverDevBy;

    public override void OptionSelected(Show relevantShow)
    {
        player.CmdModifyOverdevelopment(modOverDevBy);

        base.OptionSelected(relevantShow);
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "modOverDevBy":
                    return modOverDevBy.ToString();

                default:
                    return base[s];
            }
        }
        set 
        {
            switch(s)
            {
                case "modOverDevBy":
                    modOverDevBy = float.Parse(value);
                    break;
            }
            base[s] = value;
        }
    }
}
