/*
 * A characteristic with no overrides, so every hook keeps the base class's empty behaviour.
 */
using UnityEngine;

public class PreventGrowthLoss : CorporationCharacteristic
{

}
