using UnityEngine;

public class RandomizeQuality : EventEffect 
{
    public override void OptionSelected(Show relevantShow)
    {
        player.CallCmdRandomizeShowQuality(relevantShow.gameObject);
        base.OptionSelected(relevantShow);
    }
}
