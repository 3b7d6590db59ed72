/*
 * Event option effect that spawns a chosen event on a random show owned by another player. The
 * target show is picked once and then reused, either when event text first reads it through the
 * indexer or when the option is selected. This keeps the show named in the text and the show
 * affected the same. The event is sent by its index in the global event collection.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForceEventForRandomShowOnOtherPlayer : EventEffect 
{
    public ShowEvent eventToForce;

    private Show showToTarget;

    public override void OptionSelected(Show relevantShow)
    {
        int index = Persistent.data.showEventCollection.events.IndexOf(eventToForce);

        if (!showToTarget)
        {
            showToTarget = ChooseRandomShow();
        }

        // An event missing from the collection is only logged.
        if (index > -1)
        {
            player.CmdSpawnEventForShow(showToTarget.gameObject, index);
        }
        else
        {
            Debug.LogError(showToTarget.owner.corpInstance.corporation.corpName + " tried to force event on other player " + showToTarget.owner.name + " but event " + eventToForce.title + " was not found in collection.");
        }
        
        base.OptionSelected(relevantShow);
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "otherPlayer":
                    if (!showToTarget)
                    {
                        showToTarget = ChooseRandomShow();
                    }
                    return showToTarget.owner.name;

                case "showToTarget":
                    if (!showToTarget)
                    {
                        showToTarget = ChooseRandomShow();
                    }
                    return showToTarget.showName;

                default:
                    return string.Empty;
            }
        }
        set 
        {
            
        }
    }

    Show ChooseRandomShow()
    {
        // Copies every show in play, removes the player's own, and RandomItem picks from what is
        // left.
        List<Show> allShows = new List<Show>(Persistent.data.allShowsInPlay);
        foreach(Show show in player.ownedShows)
        {
            allShows.Remove(show);
        }
        return allShows.ToArray().RandomItem();
    }
}
