/*
 * Draws one Vectrosity line per rating type on ratingsRect. LogRatings adds a point to every line
 * for each Ratings sample but draws only the lines whose flag is on. Awake builds the lines and
 * their parents. Start subscribes to season and button events and, once a local player exists,
 * applies the visibility flags. Each type's enum value indexes lines, ratingsParents,
 * ratingsColors and _enabledFlags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class RatingsReport : MonoBehaviour
{
	/// <summary>
	/// Values run from 0 to 11 without gaps, so each one doubles as an array index. A new type gets
	/// its own array slot in Awake, and it also needs a colour and cases in the switches.
	/// </summary>
	public enum RatingsType
    {
        totalRatings = 0,
        totalShare = 1,
        shareUnder18 = 2,
        share18To34 = 3,    
        share35To54 = 4,
        share55Plus = 5,
        shareMen = 6,
        shareWomen = 7,
        shareUnder30K = 8,
        share30To50K = 9,
        share50To75K = 10,
        share75KPlus = 11
    }

    public const float ratingsLineWidth = 1f;
    int numRatingsEnums;
    public Color[] ratingsColors;
    public RectTransform ratingsParentPrefab;
    RectTransform[] ratingsParents;
    public RectTransform ratingsRect;
    VectorLine[] lines;
    bool[] _enabledFlags;

    void Awake()
    {
        numRatingsEnums = (System.Enum.GetValues(typeof(RatingsType)).Length);
        lines = new VectorLine[numRatingsEnums];
        _enabledFlags = new bool[numRatingsEnums];
        // Only totalRatings starts visible.
        _enabledFlags[0] = true;
        ratingsParents = new RectTransform[numRatingsEnums];
        for (int i = 0; i < numRatingsEnums; i++)
        {
            // ratingsParents[i] must be assigned before ResetLine(i), which reads it.
            RectTransform ratingsParent = Instantiate(ratingsParentPrefab);
            ratingsParent.SetParent(ratingsRect, false);
            ratingsParents[i] = ratingsParent;
            ResetLine(i);
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
        Needle.NewSeasonStarted += NewSeasonStarted;
        RatingsTypeButton.RatingsTypeChanged += ToggleRatingsType;

        while (!Player.local)
        {
            yield return null;
        }
        // An uninitialized player gets this component's defaults, with only total ratings shown.
        // Otherwise the flags stored in the player's ratingsReport are copied in.
        if (!Player.local.initialized)
        {
            ToggleRatingsType(_enabledFlags);
        }
        else
        {
            ToggleRatingsType(Player.local.ratingsReport.enabledFlags);
        }
    }

    /// <summary>
    /// Scales a metric to pixel height. Total ratings are raw counts, so 5000 ratings reach the
    /// top: with a height of 300, 300 / 10000 * 2 = 0.06, and 5000 * 0.06 = 300. Share types are
    /// fractions, so a share of 1 fills the full height.
    /// </summary>
    float GetGraphMaximum(int ratingsType)
    {
        switch ((RatingsType)ratingsType)
        {
            case RatingsType.totalRatings: return ratingsRect.sizeDelta.y / 10000f * 2f;
            case RatingsType.totalShare: return ratingsRect.sizeDelta.y;
            default: return ratingsRect.sizeDelta.y;
        }
    }

    /// <summary>
    /// Flips one type, then reapplies the whole array so every line matches its flag.
    /// </summary>
    void ToggleRatingsType(RatingsType ratingsType)
    {
        int ratingsIndex = (int)ratingsType;
        _enabledFlags[ratingsIndex] = !_enabledFlags[ratingsIndex];
        ToggleRatingsType(_enabledFlags);
    }

    void ToggleRatingsType(bool[] ratingsTypes)
    {
        for (int i = 0; i < ratingsTypes.Length; i++)
        {
            _enabledFlags[i] = ratingsTypes[i];
            lines[i].active = ratingsTypes[i];
        }
    }

    /// <summary>
    /// Total ratings returns the raw count. Each share type divides the sample's group count by the
    /// same group in the needle's current ratings, for example 150 / 600 = 0.25. It returns 0 when
    /// that denominator is 0, so no infinity or NaN reaches a line.
    /// </summary>
    float GetCurrentMetric(Ratings ratingsToExtract, int ratingsIndex)
    {
        switch ((RatingsType)ratingsIndex)
        {
            case RatingsType.totalRatings: return ratingsToExtract.rawRatings;
            // The cast to float comes before the division; otherwise ushort division would
            // truncate any share below 1 to 0.
            case RatingsType.totalShare: return Persistent.data.needle.currentRatings.rawRatings == 0 ? 0 : (float)ratingsToExtract.rawRatings / Persistent.data.needle.currentRatings.rawRatings;
            case RatingsType.shareUnder18: return Persistent.data.needle.currentRatings.ratingsUnder18 == 0 ? 0 : (float)ratingsToExtract.ratingsUnder18 / Persistent.data.needle.currentRatings.ratingsUnder18;
            case RatingsType.share18To34: return Persistent.data.needle.currentRatings.ratings18To34 == 0 ? 0 : (float)ratingsToExtract.ratings18To34 / Persistent.data.needle.currentRatings.ratings18To34;
            case RatingsType.share35To54: return Persistent.data.needle.currentRatings.ratings35To55 == 0 ? 0 : (float)ratingsToExtract.ratings35To55 / Persistent.data.needle.currentRatings.ratings35To55;
            case RatingsType.share55Plus: return Persistent.data.needle.currentRatings.ratings55Plus == 0 ? 0 : (float)ratingsToExtract.ratings55Plus / Persistent.data.needle.currentRatings.ratings55Plus;
            case RatingsType.shareMen: return Persistent.data.needle.currentRatings.ratingsWithMen == 0 ? 0 : (float)ratingsToExtract.ratingsWithMen / Persistent.data.needle.currentRatings.ratingsWithMen;
            case RatingsType.shareWomen: return Persistent.data.needle.currentRatings.ratingsWithWomen == 0 ? 0 : (float)ratingsToExtract.ratingsWithWomen / Persistent.data.needle.currentRatings.ratingsWithWomen;
            case RatingsType.shareUnder30K: return Persistent.data.needle.currentRatings.ratingsUnder30K == 0 ? 0 : (float)ratingsToExtract.ratingsUnder30K / Persistent.data.needle.currentRatings.ratingsUnder30K;
            case RatingsType.share30To50K: return Persistent.data.needle.currentRatings.ratings30To50K == 0 ? 0 : (float)ratingsToExtract.ratings30To50K / Persistent.data.needle.currentRatings.ratings30To50K;
            case RatingsType.share50To75K: return Persistent.data.needle.currentRatings.ratings50To75K == 0 ? 0 : (float)ratingsToExtract.ratings50To75K / Persistent.data.needle.currentRatings.ratings50To75K;
            case RatingsType.share75KPlus: return Persistent.data.needle.currentRatings.ratings75KPlus == 0 ? 0 : (float)ratingsToExtract.ratings75KPlus / Persistent.data.needle.currentRatings.ratings75KPlus;
            default: return 0;
        }
    }

    public void LogRatings(Ratings ratingsToLog)
    {
        for (int i = 0; i < ratingsParents.Length; i++)
        {
            float currentMetric = GetCurrentMetric(ratingsToLog, i);
            // Points are added even to hidden lines, so a line switched on later already has its
            // history. X is the needle's horizontal position, and y is the metric times
            // GetGraphMaximum.
            lines[i].points2.Add(new Vector2(Persistent.data.needle.rectTransform.anchoredPosition.x, GetGraphMaximum(i) * currentMetric));
            if (_enabledFlags[i])
            {
                lines[i].Draw();
            }
        }
    }

    /// <summary>
    /// Empties each line and reseeds it with the origin point, the same state ResetLine creates.
    /// </summary>
    public void NewSeasonStarted()
    {
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i].points2.Clear();
            lines[i].points2.Add(new Vector2(0, 0));
        }
    }

    void OnDestroy()
    {
        // The events are static, so unsubscribing stops them from calling into this destroyed
        // component.
        Needle.NewSeasonStarted -= NewSeasonStarted;
        RatingsTypeButton.RatingsTypeChanged -= ToggleRatingsType;
    }

    /// <summary>
    /// Creates one type's line with a single origin point, width ratingsLineWidth and no joins,
    /// named after the enum value. The line stays hidden until flags are applied.
    /// </summary>
    void ResetLine(int ratingsIndex)
    {
        RectTransform ratingsParent = ratingsParents[ratingsIndex];
        List<Vector2> initializationPoints = new List<Vector2>();
        initializationPoints.Add(new Vector2(0, 0));
        VectorLine line = new VectorLine(((RatingsType)ratingsIndex).ToString(), initializationPoints, null, ratingsLineWidth, LineType.Continuous);
        line.color = ratingsColors[ratingsIndex];
        line.joins = Joins.None;
        line.rectTransform.SetParent(ratingsParent, false);
        line.rectTransform.anchoredPosition = Vector2.zero;
        line.layer = LayerMask.NameToLayer("Reports");
        line.active = false;
        lines[ratingsIndex] = line;
    }

    /// <summary>
    /// Returns the live array rather than a copy, so a caller's changes alter which lines
    /// LogRatings draws.
    /// </summary>
    public bool[] enabledFlags
    {
        get { return _enabledFlags; }
    }

    /// <summary>
    /// Encodes the flags as digits in enum order; {true, false, true} gives "101".
    /// </summary>
    string RatingsFieldToString(bool[] ratingsFlags)
    {
        string stringToReturn = string.Empty;
        for (int i = 0; i < ratingsFlags.Length; i++)
        {
            stringToReturn += (ratingsFlags[i] ? "1" : "0");
        }
        return stringToReturn;        
    }
}
