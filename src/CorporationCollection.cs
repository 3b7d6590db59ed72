/*
 * Holds a list of corporations, set up in the Unity inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorporationCollection : MonoBehaviour {
	public List<Corporation> corporations = new List<Corporation>();
}
