/*
 * Event option effect that asks the player to cancel each show they own.
 */
using System.Collections.Generic;
using UnityEngine;

public class CancelAllShows : EventEffect 
{
    
    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);

        // Iterates a copy, so the loop is unaffected if cancelling removes shows from ownedShows.
        foreach (Show show in new List<Show>(player.ownedShows))
        {
            player.CmdCancelShow(show.gameObject);
        }
    }
}
