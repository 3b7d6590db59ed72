/*
 * Event condition whose chance is the player's corporation victory progress times
 * chancePerVictoryPercent, ignoring the show.
 */
using UnityEngine;

public class VictoryPointsCondition : ShowEventCondition
{
    public float chancePerVictoryPercent;

    public override float ChanceToOccur(Show showToCheck, Player player)
    {
        return player.corpInstance.victoryProgress * chancePerVictoryPercent;
    }
}
