/*
 * Ad revenue effect that rolls each bracket to a random value from 0 to 2 and then lets the base
 * send them. Each selection gets fresh values.
 */
using UnityEngine;

public class ModifyAdRevenuesRandom : ModifyAdRevenues
{
	public override void OptionSelected(Show relevantShow)
	{
        modUnder18 = Random.value * 2;
        mod18To34 = Random.value * 2;
        mod35To55 = Random.value * 2;
        mod55Plus = Random.value * 2;
        modUnder30K = Random.value * 2;
        mod30To50K = Random.value * 2;
        mod50To75K = Random.value * 2;
        mod75KPlus = Random.value * 2;

        base.OptionSelected(relevantShow);
	}
}
