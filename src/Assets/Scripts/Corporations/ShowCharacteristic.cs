/*
 * Serializable data for one show characteristic. Show multiplies its appeal, maintenance and
 * syndication values by the *Mod fields here, and adds fatigueThresholdMod, fccThreatLevelMod and
 * growthMod. MatchesType reports whether the characteristic's genre list contains a given type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ShowCharacteristic {
  public string name;
  public string description;
  public bool excludeFromDevelopment = false;

  public float purchaseCostMod;
  public float developmentCostMin;
  public float maintenanceCostMod;
  public float syndicationBonusMod;

  /// <summary>
  /// Multipliers: 1 leaves a value unchanged, and the default of 0 zeroes the matching appeal.
  /// </summary>
  public float appealUnder18Mod;
  public float appeal18To34Mod;
  public float appeal35To54Mod;
  public float appeal55PlusMod;
  public float appealToMenMod;
  public float appealToWomenMod;
  public float appealToGeneralEdMod;
  public float appealToUndergraduatesMod;
  public float appealToGraduatesMod;
  public float appealToUnder30KMod;
  public float appealTo30KTo50KMod;
  public float appealTo50KTo75KMod;
  public float appealTo75KPlusMod;
  public float appealToConservativesMod;
  public float appealToLiberalsMod;
  public float appealToReligiousMod;

  /// <summary>
  /// Added to the show's runs per week; the default of 0 has no effect.
  /// </summary>
  public int fatigueThresholdMod = 0;
  public float fccThreatLevelMod = 0f;

  /// <summary>
  /// Summed with the show's growthPotential when it goes on air.
  /// </summary>
  public float growthMod = 0;

  /// <summary>
  /// An empty list matches no genre in MatchesType.
  /// </summary>
  public List<Show.Type> types = new List<Show.Type>();
  public List<float> costModByGenre = new List<float>();

  // how valuable is it when being sold & acquired by the computer corps?
  public float aiValue = 0;

  public bool MatchesType(Show.Type showType) {
    return types.Contains(showType);
  }
}
