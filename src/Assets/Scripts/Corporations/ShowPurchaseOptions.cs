/*
 * A serializable struct carrying a single developmentCost value.
 */
using System;

[Serializable]
public struct ShowPurchaseOptions {
	public float developmentCost;
}
