/*
 * Serializable description of a show type, read by ShowInspector as the base values that
 * characteristics then modify.
 */
using UnityEngine;

[System.Serializable]
public class ShowRecord {

	public string name;
	public string genre;
	public string description;
	/// <summary>
	/// Displayed multiplied by 30 in the inspector.
	/// </summary>
	public int duration;
	public Show.Type type;

	public float purchaseCost;
	public float developmentCostMin;
	public float maintenanceCost;
	public float syndicationBonus;
	public float appealUnder18;
	public float appeal18To34;
	public float appeal35To54;
	public float appeal55Plus;
	public float appealToMen;
	public float appealToWomen;
	public float appealToGeneralEd;	// "high school education or less
	public float appealToUndergraduates;
	public float appealToGraduates;
	public float appealToUnder30K;
	public float appealTo30KTo50K;
	public float appealTo50KTo75K;
	public float appealTo75KPlus;
	public float appealToConservatives;
	public float appealToLiberals;
	public float appealToReligious;
	/// <summary>
	/// Characteristics add their fatigueThresholdMod to this, while maintenance cost and
	/// syndication bonus are multiplied.
	/// </summary>
	public int fatigueThreshold;
	public float fccThreatLevel;

}
