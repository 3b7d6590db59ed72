/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing while attached.
 */
using UnityEngine;

public class QualityVariationCorp : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
