/*
 * Event option effect that cancels the event's show and credits money back to the player as
 * investment. The amount is either fixed or drawn at random from a range. The indexer reads both
 * amounts and parses them from strings.
 */
using UnityEngine;

public class CancelShowOption : EventEffect 
{
    public float recoupCosts;
    public float recoupCostsMax;

    public override void OptionSelected(Show relevantShow)
    {
        base.OptionSelected(relevantShow);

        // A max of zero keeps the fixed amount. Otherwise a value is drawn between recoupCosts and
        // recoupCostsMax, so 100..300 might give 212. The draw overwrites recoupCosts.
        if (recoupCostsMax != 0)
        {
            recoupCosts = Random.Range(recoupCosts, recoupCostsMax);
        }
        
        if (relevantShow.gameObject) 
        {
            player.CmdCancelShow(relevantShow.gameObject);
            player.CmdIncrementBudget(recoupCosts, Stats.CreditType.Investment);
        }
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "recoupCosts":
                    return recoupCosts.ToString();

                case "recoupCostsMax":
                    return recoupCostsMax.ToString();

                default:
                    return string.Empty;
            }
        }
        set 
        {
            switch(s)
            {
                case "recoupCosts":
                    recoupCosts = float.Parse(value);
                    break;

                case "recoupCostsMax":
                    recoupCostsMax = float.Parse(value);
                    break;
            }
        }
    }
}
