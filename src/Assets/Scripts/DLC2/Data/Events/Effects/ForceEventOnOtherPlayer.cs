/*
 * Event option effect that spawns a chosen event on one other player. That player is chosen at
 * random after the acting player is removed from the global player list. The event is identified
 * by its index in the global event collection, and a missing event is logged as an error.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForceEventOnOtherPlayer : EventEffect 
{
    public ShowEvent eventToForce;

    private Player playerToForceEventUpon;

    public override void OptionSelected(Show relevantShow)
    {
        int index = Persistent.data.showEventCollection.events.IndexOf(eventToForce);

        if (index > -1)
        {
            if (playerToForceEventUpon == null)
            {
                playerToForceEventUpon = ChooseRandomOtherPlayer();
            }
            player.CmdSpawnEventForOtherPlayer(playerToForceEventUpon.gameObject, index);
        }
        else
        {
            Debug.LogError(player.corpInstance.corporation.corpName + " tried to force event on other player " + (playerToForceEventUpon ? playerToForceEventUpon.name : "") + " but event " + eventToForce.title + " was not found in collection.");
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
                    // Each read picks a fresh random player and stores it. OptionSelected reuses
                    // the stored player, so the target is whoever the latest read chose.
                    playerToForceEventUpon = ChooseRandomOtherPlayer();
                    return playerToForceEventUpon.name;

                default:
                    return string.Empty;
            }
        }
        set 
        {
            
        }
    }

    Player ChooseRandomOtherPlayer()
    {
        List<Player> otherPlayers = new List<Player>(Persistent.data.players);
        otherPlayers.Remove(player);
        return otherPlayers.ToArray().RandomItem();
    }
}
