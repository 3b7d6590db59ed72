/*
 * Event option effect that spawns a chosen event for all other players, identified by its index in
 * the global event collection. This player's object is passed to the command. A missing event is
 * logged as an error.
 */
using UnityEngine;

public class ForceEventOnOtherPlayersOption : EventEffect 
{
    public ShowEvent eventToForce;

    public override void OptionSelected(Show relevantShow)
    {
        int index = Persistent.data.showEventCollection.events.IndexOf(eventToForce);

        if (index > -1)
        {
            player.CmdSpawnEventForAllOtherPlayers(player.gameObject, index);
        }
        else
        {
            Debug.LogError(player.corpInstance.corporation.corpName + " tried to force event on other players but event " + eventToForce.title + " was not found in collection.");
        }
        
        base.OptionSelected(relevantShow);
    }
}
