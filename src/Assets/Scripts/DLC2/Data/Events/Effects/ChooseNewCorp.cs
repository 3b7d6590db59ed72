/*
 * Event option effect that replaces the player's corporation. A bot chooses a corporation and its
 * levels, which are set by index. A human player is sent to the new corporation selector with the
 * available corporations.
 */
using UnityEngine;

public class ChooseNewCorp : EventEffect
{
    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);

		if(player.bot)
		{
            Corporation newCorporation;
            int[] newCorporationLevels;
            player.bot.ChooseNewCorporation(out newCorporation, out newCorporationLevels);
            player.CmdSetCorporation(Persistent.data.GetCorporationIndex(newCorporation), newCorporationLevels);
		}
		else
		{
            Persistent.data.newCorporationSelector.SelectNewCorporation(3, Persistent.data.gameState.availableCorporations);	
		}
    }
}
