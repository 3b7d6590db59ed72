/*
 * Exposes a single AnimationCurve set in the Inspector and has no behaviour.
 */
using UnityEngine;

public class RatingsByDay : MonoBehaviour {
    public AnimationCurve curve;
}
