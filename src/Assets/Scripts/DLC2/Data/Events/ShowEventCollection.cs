/*
 * Holds the pool of show events that the daily random checks draw from.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowEventCollection : MonoBehaviour
{
    public List<ShowEvent> events = new List<ShowEvent>();
}
