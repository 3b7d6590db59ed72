/*
 * A base condition that adds nothing; an override's return value is added to an event's chance.
 */
using UnityEngine;

public class ShowEventCondition : MonoBehaviour
{
    public virtual float ChanceToOccur(Show forShow, Player player)
    {
        return 0;
    }
}
