/*
 * Event condition whose chance scales with show quality, or with one minus quality when invert is
 * set.
 */
using UnityEngine;

public class ShowQualityCondition : ShowEventCondition
{
    public float chancePerCompleteQuality;
    public bool invert = false;
    public override float ChanceToOccur(Show showToCheck, Player player)
    {
        if (invert) 
        {
            // Quality 0.8 with 0.5 per full quality gives 0.1 here, or 0.4 without invert.
            return (1-showToCheck.quality) * chancePerCompleteQuality;
        }
        else 
        {
            return showToCheck.quality * chancePerCompleteQuality;
        }
    }
}
