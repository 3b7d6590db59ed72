using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GenerateCharts : MonoBehaviour
{
    public GenerateReport reportGenerator;

    // The days of the week that show up on charts.
    List<string> daysOfTheWeek =   new List<string> { "Mon", "Tues", "Wed", "Thurs", "Fri", "Sat", "Sun" };

    // Generate a chart that shows advertising revenue per day of the week.
    public void ChartIncomePerDay() {
        // Season labels for the bar graph.
        List<string> seasonNames = new List<string>();

        // advertisingPerDay holds seven lists, one per weekday, each with up to historyLength
        // season values. The cross section turns it into one list per season, each holding seven
        // day values.
        var perSeason = GetCrossSectionOfLists<float>(new List<List<float>>(Player.local.stats.advertisingPerDay));

        for(int i = 0; i < perSeason.Count; i++)
        {
            seasonNames.Add("Season " + (i + 1));
        }

        // Monday's list sets how many seasons the cross section has, so with no Monday data no
        // chart is made.
        if (Player.local.stats.advertisingPerDay[0].Count > 0)
        {
            reportGenerator.GenerateBarGraph("Revenue by day for the past " + Stats.historyLength + " seasons", daysOfTheWeek, seasonNames, perSeason);
        }
    }

    // Collect just the nth elements of each of a list of lists
    List<List<T>> GetCrossSectionOfLists<T>(List<List<T>> incomingList)
    {
        // Transposes the input: output list i takes element i of every input list. Example:
        // [[a1,a2],[b1]] gives [[a1,b1],[a2,default]]. The first list sets the output count, so
        // longer later lists are cut and shorter ones are padded with default(T). An empty outer
        // list throws.
        var crossSection = new List<List<T>>();

        for(var i = 0; i < incomingList[0].Count; i++)
        {
            var resultInner = new List<T>();

            for(var j = 0; j < incomingList.Count; j++)
            {
                resultInner.Add(incomingList[j].ElementAtOrDefault(i));
            }

            crossSection.Add(resultInner);
        }

        return crossSection;
    }

    // Draw a chart representing revenue per season.
    public void ChartIncomePerSeason() {
        List<string> seasonNames = new List<string>();

        // Get the dataset we need.
        List<float> toDisplay = Player.local.stats.incomePerSeason;

        if (toDisplay.Count > 0)
        {
            for (int i = 0; i < toDisplay.Count; i++)
            {
                seasonNames.Add("Season " + (i + 1));
            }
        }

        // Drawn even before any season exists, with empty label and value lists.
        reportGenerator.GenerateBarGraph("Revenue over the past " + Stats.historyLength + " seasons", seasonNames, "Season / $M", toDisplay);
    }

    // Draw a chart representing expenses per season.
    public void ChartExpensesPerSeason() {
        List<string> seasonNames = new List<string>();

        // Get the dataset we need.
        List<float> toDisplay = Player.local.stats.expensesPerSeason;

        if (toDisplay.Count > 0)
        {
            for (int i = 0; i < toDisplay.Count; i++)
            {
                seasonNames.Add("Season " + (i + 1));
            }
        }

        reportGenerator.GenerateBarGraph("Expenses over the past " + Stats.historyLength + " seasons", seasonNames, "Season / $M", toDisplay);
    }

    // Make a pie graph of expenses this season
    public void ChartExpenseDistribution()
    {
        // Dictionary of spending types to expense amounts
        Dictionary<Stats.CreditType, float> expDictionary = Player.local.stats.expensesByType;
        // Labels and amounts are filled in the same pass, so index i of one matches index i of the
        // other. Only the types seeded by ResetExpenseDistribution appear.
        List<string> typeLabels = new List<string>();
        List<float> amounts = new List<float>();

        // Convert this dictionary into a list of labels
        foreach(var type in expDictionary.Keys)
        {
            typeLabels.Add(type.ToString());
            amounts.Add(expDictionary[type]);
        }

        reportGenerator.GeneratePieGraph("Breakdown of expenses this season by type", typeLabels, amounts);
    }

    // Draw a chart representing the running ratings per season.
    public void ChartOverallRatingsPerSeason() {
        
        // X axis labels
        List<string> seasonNames = new List<string>();
        // Both lists gain one entry in the same NewSeasonStarted call, so season labels built from
        // avgRatings also fit the totals series.
        List<Ratings> averageTotalsPerSeason = Player.local.stats.avgTotalRatings;
        List<Ratings> averageRatings = Player.local.stats.avgRatings;

        // Add a series of season numbers, e.g. Season 1, Season 2, to the X axes dataset.
        if (averageRatings.Count > 0)
        {
            for(int i = 0; i < averageRatings.Count; i++)
            {
                seasonNames.Add("Season " + (i + 1));
            }
        }

        // Make two rows of values
        List<string> ratingsLabel = new List<string> { "Avg ratings per season", "Avg totals per season" };

        // Get our datasets
        List<float> averageRatingsRaw = new List<float>(averageRatings.Select(x => (float)x.rawRatings));
        List<float> averageTotalsRaw = new List<float>(averageTotalsPerSeason.Select(x => (float)x.rawRatings));

        // Pack our datasets together
        List<List<float>> ratings = new List<List<float>>();
        ratings.Add(averageRatingsRaw);
        ratings.Add(averageTotalsRaw);

        // Call the report generator with this data set.
        reportGenerator.GenerateLineGraph("Avg ratings over the past " + Stats.historyLength + " seasons", seasonNames, ratingsLabel, ratings);
    }

    // Draw a chart representing the running ratings per day.
    public void ChartOverallRatingsPerDay() {

        // Season labels.
        List<string> seasonNames = new List<string>();
        
        // Split our running average ratings into the format we need for our colored bar chart (days come first).
        List<List<Ratings>> ratingsPerSeason = GetCrossSectionOfLists<Ratings>(new List<List<Ratings>>(Player.local.stats.ratingsPerDay));

        // Convert our ratings to floats and add those to a new list
        List<List<float>> ratings = new List<List<float>>();

        // Each entry becomes one season's seven day averages as raw numbers.
        foreach(var season in ratingsPerSeason)
        {
            ratings.Add(new List<float>(season.Select(x => (float)x.rawRatings)));
        }

        // Add a series of season numbers, e.g. Season 1, Season 2, to the X axes dataset.
        for (int i = 0; i < ratingsPerSeason.Count; i++)
        {
            seasonNames.Add("Season " + (i + 1));
        }

        // Same guard as the income chart: Monday's count decides whether any season exists.
        if (Player.local.stats.ratingsPerDay[0].Count > 0)
        {
            // Call the report generator with this data set. Try a stacked chart since we are putting multiple seasons per day.
            reportGenerator.GenerateStackedBarGraph("Ratings by day for the past " + Stats.historyLength + " seasons", daysOfTheWeek, seasonNames, ratings);
        }
    }    

    /// <summary>
    /// Bar chart of the local player's shows, with two bars per show: its own average ratings and
    /// the total viewers watching TV.
    /// </summary>
    public void ChartRatingsByShow()
    {
        List<float> averageForShow = new List<float>();
        List<float> totalForShow = new List<float>();
        List<string> showLabels = new List<string>();

        foreach (var show in Persistent.data.allShowsInPlay)
        {
            if (!show.isMine){
                continue;
            }

            // DefaultIfEmpty makes a show with no ratings yet chart as 0, where Average would
            // otherwise throw on an empty sequence.
            float avgForShow = show.avgRatings.Select(x => (float)x.rawRatings).DefaultIfEmpty().Average();
            float totalAv = show.totalRatings.Select(x => (float)x.rawRatings).DefaultIfEmpty().Average();

            // The three lists stay parallel, with one entry each per owned show.
            averageForShow.Add(avgForShow);
            totalForShow.Add(totalAv);
            showLabels.Add(show.showName);
        }

        List<string> chartLabel = new List<string> { "Viewers watching show", "Total viewers watching TV" };
        List<List<float>> displayItems = new List<List<float>> {
                averageForShow,
                totalForShow
            };

        reportGenerator.GenerateBarGraph("Ratings by show for past " + Show.historyLength + " showings", showLabels, chartLabel, displayItems);
    }
}
