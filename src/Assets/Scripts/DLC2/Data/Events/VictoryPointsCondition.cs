using UnityEngine;

public class VictoryPointsCondition : ShowEventCondition
{
    public float chancePerVictoryPercent;

    public override float ChanceToOccur(Show showToCheck, Player player)
    {
        float chance = player.corpInstance.victoryProgress * chancePerVictoryPercent;
        return chance;
    }
}
