/*
 * Event option effect that either resets the growth of the event's show or changes it by
 * modifyGrowthBy, through the player's commands. When clearGrowth is set, it wins over any
 * modifyGrowthBy value.
 */
using UnityEngine;

public class ModifyGrowth : EventEffect 
{
    public float modifyGrowthBy;
    public bool clearGrowth;

    public override void OptionSelected(Show relevantShow)
    {
        if (clearGrowth)
        {
            player.CmdResetGrowth(relevantShow.gameObject);
        }
        else
        {
            player.CmdModifyGrowth(relevantShow.gameObject, modifyGrowthBy);
        }

        base.OptionSelected(relevantShow);
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "modifyGrowthBy":
                    return modifyGrowthBy.ToString();

                default:
                    return base[s];
            }
        }
        set 
        {
            switch(s)
            {
                case "modifyGrowthBy":
                    modifyGrowthBy = float.Parse(value);
                    break;

                // Parsed with bool.Parse, so the string must read true or false, in any letter
                // case.
                case "clearGrowth":
                    clearGrowth = bool.Parse(value);
                    break;
            }
            base[s] = value;
        }
    }
}
