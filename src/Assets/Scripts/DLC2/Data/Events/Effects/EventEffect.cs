/*
 * Base for event option effects. Subclasses override OptionSelected to act for the player and the
 * event's show. They override the string indexer so event text can read values and data can set
 * them by name. confirmationOverride returns null here.
 */
using UnityEngine;

public abstract class EventEffect : MonoBehaviour
{
    [HideInInspector]
    public Player player;

    [HideInInspector]
    public int optionIndex = -1;

    public virtual void OptionSelected(Show relevantShow)
    {
    }

    public virtual string this[string s] 
    {
        get 
        {
            switch(s)
            {
                case "myVar":
                    return string.Empty;

                default:
                    return string.Empty;
            }
        }
        set 
        {
            switch(s)
            {
                case "myVar":
                    value = value;
                    break;
            }
        }
    }

    public virtual EventConfirmation confirmationOverride
    {
        get { return null; }
    }
}
