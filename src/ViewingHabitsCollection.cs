/*
 * Keeps six daily viewing-interest curves, split by age bracket and by gender, in one serializable
 * set held by a component.
 */
using System;
using UnityEngine;

[Serializable]
public class ViewingHabits {
	// interest in watching over the day, 0 to 24 hours
	public AnimationCurve habitsUnder18;
	public AnimationCurve habits18To34;
	public AnimationCurve habits35To54;
	public AnimationCurve habits55Plus;
	public AnimationCurve habitsOfMen;
	public AnimationCurve habitsOfWomen;
}

public class ViewingHabitsCollection : MonoBehaviour {
	public ViewingHabits viewingHabits;
}
