using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component that keeps the list of ShowCharacteristic records on its object.
/// </summary>
public class CharacteristicsCollection : MonoBehaviour
{
    // Cache all the titles/descriptions for these here.
    public List<ShowCharacteristic> records = new List<ShowCharacteristic>();
}
