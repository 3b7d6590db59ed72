using UnityEngine;

/// <summary>
/// Weekly curve, read by Needle with the time of week in days.
/// </summary>
public class DemographicBias : MonoBehaviour {
	public AnimationCurve bias; // interest in watching over the week, 0 to 7 days
}
