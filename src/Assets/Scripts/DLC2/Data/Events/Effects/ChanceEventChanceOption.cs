/*
 * Event option effect that changes the player's daily local event chance directly and the global
 * event chance through a command.
 */
using UnityEngine;

public class ChanceEventChanceOption : EventEffect 
{
    /// <summary>
    /// Both mods are in percentage points: 5 becomes 0.05.
    /// </summary>
    public float localEventMod;
    public float globalEventMod;
    
    public override void OptionSelected(Show relevantShow)
    {
        player.chanceOfLocalEventPerDay += localEventMod / 100f;
        player.CmdChangeGlobalEventChance(globalEventMod / 100f);

        base.OptionSelected(relevantShow);
    }
}
