/*
 * Event condition whose chance is a weighted sum of the show record's stats: each weight field
 * multiplies the matching record value, and the products are added. A zero weight leaves that stat
 * out and a negative weight lowers the chance. Nothing clamps the total to 0..1.
 */
using UnityEngine;

public class ShowStatsCondition : ShowEventCondition
{
    /// <summary>
    /// Each weight multiplies the raw record value, so its scale has to suit that stat's own scale.
    /// </summary>
    public float purchaseCostChance;
    public float maintenanceCostChance;
    public float syndicationBonusChance;
    public float appealUnder18Chance;
    public float appeal18To34Chance;
    public float appeal35To54Chance;
    public float appeal55PlusChance;
    public float appealToMenChance;
    public float appealToWomenChance;
    public float appealToGeneralEdChance;
    public float appealToUndergraduatesChance;
    public float appealToGraduatesChance;
    public float appealToUnder30KChance;
    public float appealTo30KTo50KChance;
    public float appealTo50KTo75KChance;
    public float appealTo75KPlusChance;
    public float appealToConservativesChance;
    public float appealToLiberalsChance;
    public float fatigueThresholdChance;
    public float fccThreatLevelChance;

    public override float ChanceToOccur(Show showToCheck, Player player)
    {
        // Starts at 0, so the condition returns 0 when all weights are zero.
        float chanceToOccur = 0f;

        // For example, purchaseCost 200 with weight 0.001 adds 0.2. appealToMen 0.5 with weight
        // 0.4 adds 0.2 more, for a total of 0.4 if the other terms are zero.
        chanceToOccur += showToCheck.record.purchaseCost * purchaseCostChance;
        chanceToOccur += showToCheck.record.maintenanceCost * maintenanceCostChance;
        chanceToOccur += showToCheck.record.syndicationBonus * syndicationBonusChance;
        chanceToOccur += showToCheck.record.appealUnder18 * appealUnder18Chance;
        chanceToOccur += showToCheck.record.appeal18To34 * appeal18To34Chance;
        chanceToOccur += showToCheck.record.appeal35To54 * appeal35To54Chance;
        chanceToOccur += showToCheck.record.appeal55Plus * appeal55PlusChance;
        chanceToOccur += showToCheck.record.appealToMen * appealToMenChance;
        chanceToOccur += showToCheck.record.appealToWomen * appealToWomenChance;
        chanceToOccur += showToCheck.record.appealToGeneralEd * appealToGeneralEdChance;
        chanceToOccur += showToCheck.record.appealToUndergraduates * appealToUndergraduatesChance;
        chanceToOccur += showToCheck.record.appealToGraduates * appealToGraduatesChance;
        chanceToOccur += showToCheck.record.appealToUnder30K * appealToUnder30KChance;
        chanceToOccur += showToCheck.record.appealTo30KTo50K * appealTo30KTo50KChance;
        chanceToOccur += showToCheck.record.appealTo50KTo75K * appealTo50KTo75KChance;
        chanceToOccur += showToCheck.record.appealTo75KPlus * appealTo75KPlusChance;
        chanceToOccur += showToCheck.record.appealToConservatives * appealToConservativesChance;
        chanceToOccur += showToCheck.record.appealToLiberals * appealToLiberalsChance;
        chanceToOccur += showToCheck.record.fatigueThreshold * fatigueThresholdChance;
        chanceToOccur += showToCheck.record.fccThreatLevel * fccThreatLevelChance;

        return chanceToOccur;
    }
}
