/*
 * Event option effect that builds a new AdRevenue with one value per bracket field and sends it
 * through the player's ad revenue command. The indexer reads each bracket value by its field name
 * and parses it from a string. The random subclass overwrites all the fields before this runs.
 */
using UnityEngine;

public class ModifyAdRevenues : EventEffect 
{
	public float modUnder18;
	public float mod18To34;
	public float mod35To55;
	public float mod55Plus;
	public float modUnder30K;
    public float mod30To50K;
    public float mod50To75K;
    public float mod75KPlus;

	public override void OptionSelected(Show relevantShow)
	{
		AdRevenue modifyAmount;
		modifyAmount = new AdRevenue();
		modifyAmount.adValueUnder18 = modUnder18;
		modifyAmount.adValue18To34 = mod18To34;
		modifyAmount.adValue35To55 = mod35To55;
		modifyAmount.adValue55Plus = mod55Plus;
		modifyAmount.adValueUnder30K = modUnder30K;
		modifyAmount.adValue30To50K = mod30To50K;
        modifyAmount.adValue50To75K = mod50To75K;
        modifyAmount.adValue75KPlus = mod75KPlus;

		player.CmdModifyAdRevenue(modifyAmount);

		base.OptionSelected(relevantShow);
	}

	public override string this[string s] 
	{
		get 
		{
			switch(s)
			{
				case "modUnder18":
					return modUnder18.ToString();

				case "mod18To34":
					return mod18To34.ToString();

				case "mod35To55":
					return mod35To55.ToString();

				case "mod55Plus":
					return mod55Plus.ToString();

				case "modUnder30K":
					return modUnder30K.ToString();

                case "mod30To50K":
                    return mod30To50K.ToString();

                case "mod50To75K":
                    return mod50To75K.ToString();

                case "mod75KPlus":
                    return mod75KPlus.ToString();

				default:
					// Unknown keys fall through to EventEffect, which returns an empty string.
					return base[s];
			}
		}
		set 
		{
			switch(s)
			{
				case "modUnder18":
					modUnder18 = float.Parse(value);
					break;

				case "mod18To34":
					mod18To34 = float.Parse(value);
					break;

				case "mod35To55":
					mod35To55 = float.Parse(value);
					break;

				case "mod55Plus":
					mod55Plus = float.Parse(value);
					break;

				case "modUnder30K":
					modUnder30K = float.Parse(value);
					break;

                case "mod30To50K":
                    mod30To50K = float.Parse(value);
                    break;

                case "mod50To75K":
                    mod50To75K = float.Parse(value);
                    break;

                case "mod75KPlus":
                    mod75KPlus = float.Parse(value);
                    break;
			}
			// Every key, matched or not, is also handed to the base setter.
			base[s] = value;
		}
	}
}
