/*
 * Builds a week-long grid of half-hour schedule units in Awake and places shows onto runs of
 * consecutive units. A unit's array index encodes its slot: index / 48 is the day and index % 48
 * is the half-hour within that day. AddProgramToSchedule and allShowsOnSchedule both read the
 * units array, so they depend on Awake having already filled it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Schedule : MonoBehaviour
{
    public enum Daypart
    {
        None = 0,
        Early_Morning = 1,
        Daytime = 2,
        Fringe = 3,
        Primetime = 4,
        Late_Night = 5,
        Post_Late = 6
    }

    public Player owningPlayer;

    public ScheduleUnit scheduleUnitPrefab;

    /// <summary>
    /// 48 half-hour slots per day times 7 days gives 336 units.
    /// </summary>
    public ScheduleUnit[] units = new ScheduleUnit[48*7];

    public List<ShowInSchedule> allShowsOnSchedule
    {
        get
        {
            List<ShowInSchedule> shows = new List<ShowInSchedule>();
            ShowInSchedule lastShowFound = null;

            for(int i = 0; i < units.Length; i++)
            {
                // A show spanning several consecutive units is added once, but the same show
                // placed again after a different show is listed again.
                if(units[i].showOnSchedule && lastShowFound != units[i].showOnSchedule)
                {
                    shows.Add(units[i].showOnSchedule);
                    lastShowFound = units[i].showOnSchedule;
                }
            }

            return shows;
        }
    }

    private void Awake()
    {
        // Only every other unit gets an hour label. timeOfDay cycles 12, 1 … 11, 12, and the am/pm
        // flag flips on reaching 12, so i=0 reads 12am, i=24 reads 12pm and i=48 starts the next
        // day at 12am.
        bool half = true;
        int timeOfDay = 12;
        bool pm = false;

        for (int i = 0; i < 48 * 7; i++)
        {
            ScheduleUnit unit = Instantiate(scheduleUnitPrefab);
            unit.transform.SetParent(transform, false);
            unit.indexInSchedule = i;

            if (half)
            {
                unit.timeLabel.text = timeOfDay + (pm ? "pm" : "am");
                timeOfDay = (timeOfDay + 1) % 13;

                if (timeOfDay == 12)
                {
                    pm = !pm;
                }

                if (timeOfDay == 0)
                {
                    timeOfDay = 1;
                }

            }

            // This is the hour as a float, so i=33 gives 16.5. Setting it also picks the unit's
            // daypart.
            unit.timeOfDay = ((float)(i % 48)) / 2;
            unit.owningPlayer = owningPlayer;
            half = !half;
            units[i] = unit;
        }
    }

    public void AddProgramToSchedule(ShowInSchedule showContainer, int showStartIndex)
    {        
        Show show = showContainer.listAppearance.show;

        if(units[showStartIndex + show.duration - 1] == null)
        {
            print("No specific unit");
        }

        // Move the show into position in the unit.
        showContainer.listAppearance.rectTransform.SetParent(units[showStartIndex + show.duration - 1].rectTransform, false);
        // The appearance is parented under the last covered unit but moved to the start unit's
        // world position.
        showContainer.listAppearance.rectTransform.position = (units[showStartIndex].transform.position);

        // Mark each slot on the schedule as being taken by this show.
        for (int i = showStartIndex; i < showStartIndex + show.duration; i++)
        {                        
            // Marks show.duration units from the start index, so start 10 with duration 3 fills
            // units 10, 11 and 12.
            units[i].showOnSchedule = showContainer;
        }

    }

    public void RemoveProgramFromSchedule(ShowInSchedule showContainer, int showStartIndex)
    {

    }
}
