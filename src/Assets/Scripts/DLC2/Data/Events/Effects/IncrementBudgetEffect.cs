/*
 * Event option effect that changes the player's budget under a chosen credit type, by a flat
 * amount, a share of the current budget, or both. Each part is either fixed or drawn at random
 * from a range. The indexer reads the four amounts and parses them from strings.
 */
using UnityEngine;

public class IncrementBudgetEffect : EventEffect 
{
    public float amountToDebit;
    public float amountToDebitMax;
    public float percentOfBudget;
    public float percentOfBudgetMax;
    public Stats.CreditType typeOfDebit;

    public override void OptionSelected(Show relevantShow)
    {
        // Zero skips the flat part. A nonzero max turns it into a draw, so -500..-200 could debit
        // 350. The draw overwrites amountToDebit.
        if (amountToDebit != 0)
        {
            if (amountToDebitMax != 0)
            {
                amountToDebit = Random.Range(amountToDebit, amountToDebitMax);
            }
            player.CmdIncrementBudget(amountToDebit, typeOfDebit);
        }
        
        // Zero skips the share part. A nonzero max draws the fraction the same way and overwrites
        // percentOfBudget.
        if (percentOfBudget != 0)
        {	
            if (percentOfBudgetMax != 0)
            {
                percentOfBudget = Random.Range(percentOfBudget, percentOfBudgetMax);
            }
            // The share is a fraction, not a percent: 0.1 with a budget of 2000 adds 200, and a
            // negative fraction takes money away.
            player.CmdIncrementBudget(player.budget * percentOfBudget, typeOfDebit);
        }

        base.OptionSelected(relevantShow);
    }

    public override string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "amountToDebit":
                    return amountToDebit.ToString();

                case "amountToDebitMax":
                    return amountToDebitMax.ToString();

                case "percentOfBudget":
                    return percentOfBudget.ToString();

                case "percentOfBudgetMax":
                    return percentOfBudgetMax.ToString();

                default:
                    return string.Empty;
            }
        }
        set 
        {
            switch(s)
            {
                case "amountToDebit":
                    amountToDebit = float.Parse(value);
                    break;

                case "amountToDebitMax":
                    amountToDebitMax = float.Parse(value);
                    break;

                case "percentOfBudget":
                    percentOfBudget = float.Parse(value);
                    break;

                case "percentOfBudgetMax":
                    percentOfBudgetMax = float.Parse(value);
                    break;
            }
        }
    }
}
