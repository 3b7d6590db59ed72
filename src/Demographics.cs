/*
 * Builds a sample of 400 random viewers. For one viewer, DecideBetweenOptions picks a show with
 * odds weighted by its appeal, and DemographicToRatings counts that viewer into Ratings. Both use
 * the same age, gender, education, income and politics cutoffs, so a viewer lands in matching
 * brackets in each. AdRevenue holds what one viewer of each bracket is worth, and ModAdRevenue
 * scales those values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum SimpleGender {
	Male,
	Female
}

[Serializable]
public class AdRevenue {
	// what one viewer of each bracket is worth, in $M
	public float adValueUnder18 = 0.0012f;
	public float adValue18To34 = 0.0025f;
	public float adValue35To55 = 0.002f;
	public float adValue55Plus = 0.0014f;
	public float adValueUnder30K = 0.0012f;
	public float adValue30To50K = 0.0016f;
	public float adValue50To75K = 0.002f;
	public float adValue75KPlus = 0.0026f;
}

public class Demographics {
	public const int sampleSize = 400;

	public List<Demographic> sampleGroup = new List<Demographic>();
	public AdRevenue adRevenue = new AdRevenue();

	/// <summary>
	/// Int ranges stop before their upper bound: age runs 6 to 85, education 0 to 11 years and
	/// income 10 to 119 thousand. Politics spans -1 to 1, and gender is an even coin flip.
	/// </summary>
	public Demographics() {
		for (int i = 0; i < sampleSize; i++) {
			Demographic demographic = new Demographic();
			demographic.age = UnityEngine.Random.Range(6, 86);
			demographic.gender = UnityEngine.Random.value < 0.5f ? SimpleGender.Male : SimpleGender.Female;
			demographic.yearsOfEducation = UnityEngine.Random.Range(0, 12);
			demographic.income = UnityEngine.Random.Range(10, 120);
			demographic.politicsLeftToRight = UnityEngine.Random.Range(-1f, 1f);
			sampleGroup.Add(demographic);
		}
	}

	/// <summary>
	/// Multiplies each value by the matching field of mod, so 1 keeps it and 1.2 turns 0.0025 into
	/// 0.003. Calls compound, and a fresh AdRevenue passed as mod would multiply each value by its
	/// own small default.
	/// </summary>
	public void ModAdRevenue(AdRevenue mod) {
		adRevenue.adValueUnder18 *= mod.adValueUnder18;
		adRevenue.adValue18To34 *= mod.adValue18To34;
		adRevenue.adValue35To55 *= mod.adValue35To55;
		adRevenue.adValue55Plus *= mod.adValue55Plus;
		adRevenue.adValueUnder30K *= mod.adValueUnder30K;
		adRevenue.adValue30To50K *= mod.adValue30To50K;
		adRevenue.adValue50To75K *= mod.adValue50To75K;
		adRevenue.adValue75KPlus *= mod.adValue75KPlus;
	}
}

public class Demographic {
	public int age;
	public SimpleGender gender;
	public int yearsOfEducation;
	public int income; // in thousands
	public float politicsLeftToRight; // below 0 is liberal

	// How much a show appeals to this viewer's brackets
	float AppealOf(Show show) {
		float appeal = 0f;
		if (age < 18) {
			appeal += show.appealUnder18;
		}
		else if (age < 35) {
			appeal += show.appeal18To34;
		}
		else if (age < 56) {
			appeal += show.appeal35To54;
		}
		else {
			appeal += show.appeal55Plus;
		}
		appeal += gender == SimpleGender.Male ? show.appealToMen : show.appealToWomen;
		if (yearsOfEducation < 4) {
			appeal += show.appealToGeneralEd;
		}
		else if (yearsOfEducation < 9) {
			appeal += show.appealToUndergraduates;
		}
		else {
			appeal += show.appealToGraduates;
		}
		if (income < 30) {
			appeal += show.appealToUnder30K;
		}
		else if (income < 51) {
			appeal += show.appealTo30KTo50K;
		}
		else if (income < 76) {
			appeal += show.appealTo50KTo75K;
		}
		else {
			appeal += show.appealTo75KPlus;
		}
		appeal += politicsLeftToRight < 0f ? show.appealToLiberals : show.appealToConservatives;
		// Negative bracket appeals can sum below zero, and this floor keeps every weight at zero
		// or more for the weighted pick.
		return Mathf.Max(0f, appeal);
	}

	// The index of the show this viewer watches: the more a show appeals, the likelier
	public int DecideBetweenOptions(Show[] shows) {
		float[] appeals = new float[shows.Length];
		float totalAppeal = 0f;
		for (int i = 0; i < shows.Length; i++) {
			appeals[i] = AppealOf(shows[i]);
			totalAppeal += appeals[i];
		}
		// When every weight is zero, each show gets an equal chance.
		if (totalAppeal <= 0f) {
			return UnityEngine.Random.Range(0, shows.Length);
		}
		// This is a roulette pick. With appeals 1 and 3 the total is 4, and a draw of 0.5 gives
		// pick 2. Pick stays above zero after subtracting 1 and drops to -2 after subtracting 3,
		// so index 1 is returned.
		float pick = UnityEngine.Random.value * totalAppeal;
		for (int i = 0; i < shows.Length; i++) {
			pick -= appeals[i];
			if (pick <= 0f) {
				return i;
			}
		}
		// Guards against float rounding leaving pick a hair above zero after the last subtraction.
		return shows.Length - 1;
	}

	/// <summary>
	/// Adds one to rawRatings and one to exactly one counter in each of the five bracket groups.
	/// Through ref, the updates land in the caller's variable.
	/// </summary>
	public void DemographicToRatings(ref Ratings ratings) {
		ratings.rawRatings++;
		if (age < 18) {
			ratings.ratingsUnder18++;
		}
		else if (age < 35) {
			ratings.ratings18To34++;
		}
		else if (age < 56) {
			ratings.ratings35To55++;
		}
		else {
			ratings.ratings55Plus++;
		}
		if (gender == SimpleGender.Male) {
			ratings.ratingsWithMen++;
		}
		else {
			ratings.ratingsWithWomen++;
		}
		if (yearsOfEducation < 4) {
			ratings.ratingsWithGeneralEd++;
		}
		else if (yearsOfEducation < 9) {
			ratings.ratingsWithUndergrads++;
		}
		else {
			ratings.ratingsWithGrads++;
		}
		if (income < 30) {
			ratings.ratingsUnder30K++;
		}
		else if (income < 51) {
			ratings.ratings30To50K++;
		}
		else if (income < 76) {
			ratings.ratings50To75K++;
		}
		else {
			ratings.ratings75KPlus++;
		}
		if (politicsLeftToRight < 0f) {
			ratings.ratingsWithLiberals++;
		}
		else {
			ratings.ratingsWithConservatives++;
		}
	}
}
