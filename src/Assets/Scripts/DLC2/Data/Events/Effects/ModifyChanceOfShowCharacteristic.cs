/*
 * Event option effect that passes modChance unchanged to the player's command that modifies the
 * chance for show characteristics. The indexer reads and parses modChance and passes other keys to
 * the base.
 */
using UnityEngine;

public class ModifyChanceOfShowCharacteristic : EventEffect 
{
    public float modChance;

    public override void OptionSelected(Show relevantShow)
    {
        player.CmdModifyChanceForShowCharacteristic(modChance);
        base.OptionSelected(relevantShow);
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "modChance":
                    return modChance.ToString();

                default:
                    return base[s];
            }
        }
        set 
        {
            switch(s)
            {
                case "modChance":
                    modChance = float.Parse(value);
                    break;
            }
            base[s] = value;
        }
    }
}
