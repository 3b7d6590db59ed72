/*
 * One half-hour cell of a schedule grid that works out its daypart from its hour and accepts
 * dropped shows. Setting timeOfDay reclassifies daypart. A drop on the local player's own cell
 * forwards the dragged show and this cell's index to the player's command.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScheduleUnit : MonoBehaviour, IDropHandler
{
    public const float width = 11.6064f;
    public const float height = 21f;

    public RectTransform rectTransform;
    public ShowInSchedule showOnSchedule;
    public Text timeLabel;

    // Schedule info given each block
    private float _timeOfDay = 0;
    public float timeOfDay
    {
        get
        {
            return _timeOfDay;
        }

        set
        {
            _timeOfDay = value;

            // Hours fall into bands: 16.5 is Fringe and 23.5 is Late_Night. Values of 24 or above
            // leave daypart unchanged, and negative values land in Post_Late.
            if (_timeOfDay < 6)
            { // 12am-6am
                daypart = Schedule.Daypart.Post_Late;
            }
            else if (_timeOfDay < 10)
            { // 6am-10am
                daypart = Schedule.Daypart.Early_Morning;
            }
            else if (_timeOfDay < 16.5f)
            { // 10am-4:30pm
                daypart = Schedule.Daypart.Daytime;
            }
            else if (_timeOfDay < 19.5f)
            { // 4:30pm-7:30pm
                daypart = Schedule.Daypart.Fringe;
            }
            else if (_timeOfDay < 22.5f)
            { // 7:30pm-10:30pm
                daypart = Schedule.Daypart.Primetime;
            }
            else if (_timeOfDay < 24f)
            { // 10:30pm-12am
                daypart = Schedule.Daypart.Late_Night;
            }
        }
    }
    
    public Schedule.Daypart daypart = Schedule.Daypart.None;

    // The index value in the schedule, which has extra meaning.
    public int indexInSchedule = -1;

    public Player owningPlayer;

    public bool isMine
    {
        get
        {
            // A cell counts as mine only on the client whose local player owns it.
            return owningPlayer == Player.local;
        }
    }

    /**
     * Drag and drop events.
     */

    public void OnDrop(PointerEventData data)
    {
        Show showInDrag = ShowInProgrammingList.currentlyDraggingShow;

        // Drops on another player's cell, or drops with nothing being dragged, are ignored.
        if(isMine && showInDrag)
        {
            Player.local.CmdAddShowToSchedule(showInDrag.gameObject, indexInSchedule);
            // Clearing the shared drag reference means a later drop without a new drag does
            // nothing.
            ShowInProgrammingList.currentlyDraggingShow = null;            
        }
    }
}
