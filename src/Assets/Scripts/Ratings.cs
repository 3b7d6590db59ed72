/*
 * Holds audience rating counts: one overall count and fifteen broken down by age, sex, education,
 * income and politics. It can average a list of these field by field, or format one as a single
 * line of text.
 */
using System.Collections.Generic;
using System.Linq;

public struct Ratings
{
    /// <summary>
    /// Every count is a ushort, so each one ranges from 0 to 65535.
    /// </summary>
    public ushort rawRatings;
    public ushort ratingsUnder18;
    public ushort ratings18To34;
    public ushort ratings35To55;
    public ushort ratings55Plus;
    public ushort ratingsWithMen;
    public ushort ratingsWithWomen;
    public ushort ratingsWithGeneralEd;
    public ushort ratingsWithUndergrads;
    public ushort ratingsWithGrads;
    public ushort ratingsUnder30K;
    public ushort ratings30To50K;
    public ushort ratings50To75K;
    public ushort ratings75KPlus;
    public ushort ratingsWithConservatives;
    public ushort ratingsWithLiberals;

    /// <summary>
    /// Each field makes its own pass over the list, and the average is truncated to ushort; values
    /// 3 and 4 average to 3.5, which becomes 3. DefaultIfEmpty turns an empty list into one
    /// all-zero Ratings, so empty input returns zeros instead of throwing, while a null list still
    /// throws. The mean of ushort values cannot exceed 65535, so the cast cannot overflow.
    /// </summary>
    public static Ratings GetAverage(List<Ratings> listToAverage) {
        Ratings averageRatings = new Ratings();
        averageRatings.rawRatings = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.rawRatings);
        averageRatings.ratingsUnder18 = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsUnder18);
        averageRatings.ratings18To34 = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratings18To34);
        averageRatings.ratings35To55 = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratings35To55);
        averageRatings.ratings55Plus = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratings55Plus);
        averageRatings.ratingsWithMen = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsWithMen);
        averageRatings.ratingsWithWomen = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsWithWomen);
        averageRatings.ratingsWithGeneralEd = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsWithGeneralEd);
        averageRatings.ratingsWithUndergrads = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsWithUndergrads);
        averageRatings.ratingsWithGrads = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsWithGrads);
        averageRatings.ratingsUnder30K = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsUnder30K);
        averageRatings.ratings30To50K = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratings30To50K);
        averageRatings.ratings50To75K = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratings50To75K);
        averageRatings.ratings75KPlus = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratings75KPlus);
        averageRatings.ratingsWithConservatives = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsWithConservatives);
        averageRatings.ratingsWithLiberals = (ushort)listToAverage.DefaultIfEmpty().Average(x => x.ratingsWithLiberals);
        return averageRatings;
    }
    public override string ToString() {
        // Lists all sixteen fields on one line, each after a short label, in declaration order.
        string description = "Raw ratings: " + rawRatings + " under 18: " + ratingsUnder18 + " 18 to 34: " + ratings18To34 + " 35 to 55: " + ratings35To55 + " 55+: " + ratings55Plus + " men: " + ratingsWithMen + " women: " + ratingsWithWomen + " noEd: " + ratingsWithGeneralEd + " undergrad: " + ratingsWithUndergrads + " postgrad: " + ratingsWithGrads + " under30K: " + ratingsUnder30K + " under 50K: " + ratings30To50K + " under 75K: " + ratings50To75K + " 75K+: " + ratings75KPlus + " conservatives: " + ratingsWithConservatives + " liberals: " + ratingsWithLiberals;
        return description;
    }
}
