/*
 * A MonoBehaviour that holds an ordered list of ShowRecord entries, looked up by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowCollection : MonoBehaviour {

	public List<ShowRecord> records = new List<ShowRecord>();
}
