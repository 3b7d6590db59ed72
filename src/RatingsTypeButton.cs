/*
 * Colors a ratings-type toggle to match its type and broadcasts that type when clicked. Start
 * waits frame by frame for the local player. It then finds this type's position among the enum's
 * values and uses that position as an index into the report's color list, falling back to 0 if
 * there is no match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

public class RatingsTypeButton : MonoBehaviour,IPointerClickHandler {
    public Toggle thisToggle;
    public ToggleColor toggleColors;
    public delegate void RatingsTypeChangedDelegate(RatingsReport.RatingsType ratingsType);
    public static event RatingsTypeChangedDelegate RatingsTypeChanged;
    public RatingsReport.RatingsType thisRatingsType;

    IEnumerator Start() {
        while (Player.local == null) {
            yield return null;
        }

        var colors = Player.local.ratingsReport.ratingsColors;
        RatingsReport.RatingsType[] ratingsTypes = System.Enum.GetValues(typeof(RatingsReport.RatingsType)) as RatingsReport.RatingsType[];
        int colorIndex = 0;

        for (int i = 0; i < ratingsTypes.Length; i++) {
            if (ratingsTypes[i] == thisRatingsType) {
                colorIndex = i;
            }
        }

        toggleColors.activeColor = colors[colorIndex];

        // ColorBlock is a struct, so it is copied, changed and assigned back.
        ColorBlock colorBlock = thisToggle.colors;
        colorBlock.highlightedColor = colors[colorIndex];
        thisToggle.colors = colorBlock;
    }

    public void OnPointerClick(PointerEventData evt) {
        RatingsTypeChanged(thisRatingsType);
    }

}
