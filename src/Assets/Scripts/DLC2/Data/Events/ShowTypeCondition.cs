using UnityEngine;

public class ShowTypeCondition : ShowEventCondition
{
    /// <summary>
    /// A percentage, so 25 gives 0.25 for a matching show.
    /// </summary>
    public int chanceIfTypeMatch;
    public Show.Type showType;

    public override float ChanceToOccur(Show showToCheck, Player player)
    {
        if (showToCheck.type == showType)
        {
            return (float)chanceIfTypeMatch / 100f; //chanceIfTypeMatch / 100 is an int / int so returns an int
        }
        return 0f;
    }
}
