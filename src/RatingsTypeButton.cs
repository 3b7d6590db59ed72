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
        RatingsReport.RatingsType[] vals = System.Enum.GetValues(typeof(RatingsReport.RatingsType)) as RatingsReport.RatingsType[];
        int indexColor = 0;

        for (int i = 0; i < vals.Length; i++) {
            if (vals[i] == thisRatingsType) {
                indexColor = i;
            }
        }

        toggleColors.activeColor = colors[indexColor];

        ColorBlock temp = thisToggle.colors;
        temp.highlightedColor = colors[indexColor];
        thisToggle.colors = temp;
    }

    public void OnPointerClick(PointerEventData evt) {
        RatingsTypeChanged(thisRatingsType);
    }

}
