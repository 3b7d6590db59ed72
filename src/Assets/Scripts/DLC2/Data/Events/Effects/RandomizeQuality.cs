/*
 * Event option effect that asks the player's command to randomize the quality of the event's show.
 */
using UnityEngine;

public class RandomizeQuality : EventEffect 
{
    public override void OptionSelected(Show relevantShow)
    {
        player.CmdRandomizeShowQuality(relevantShow.gameObject);
        base.OptionSelected(relevantShow);
    }
}
