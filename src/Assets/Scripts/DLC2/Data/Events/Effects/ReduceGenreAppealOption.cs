/*
 * Event option effect whose selection only calls the empty base OptionSelected.
 */
using UnityEngine;

public class ReduceGenreAppealOption : EventEffect 
{
    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);
    }
}
