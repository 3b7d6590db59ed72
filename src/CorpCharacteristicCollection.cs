/*
 * Holds a list of corporation characteristics, set up in the Unity inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpCharacteristicCollection : MonoBehaviour {
	public List<CorporationCharacteristic> characteristics = new List<CorporationCharacteristic>();
}
