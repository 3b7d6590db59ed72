using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShowInProgrammingList : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
  public Text showNameLabel;
  public delegate void DragEvent();
  public event DragEvent FinishedDraggingEvent;
  public event DragEvent BeginDraggingEvent;
  public DraggingShowProxy draggableProxyPrefab;
  public RectTransform rectTransform;
  public Image background;

  RectTransform currentlyDraggingRect;
  /// <summary>
  /// Static, so one value is shared by every list entry; it holds the show of the latest drag
  /// start.
  /// </summary>
  public static Show currentlyDraggingShow = null;

  public Show show;
  public int scheduleUnitIndex = -1;
  /// <summary>
  /// The proxy sits this far, in canvas units, from the pointer.
  /// </summary>
  Vector2 dragOffset = new Vector2(5, 8);
  float dragRatio = 1f;

  public void SetShow(Show initialShow) {
    show = initialShow;
    rectTransform.sizeDelta = initialShow.GetSizeInSchedule();
    showNameLabel.text = show.showName;
    background.color = Persistent.data.LookupColorForShow(show.type);
  }

  public void OnBeginDrag(PointerEventData evt) {
    print(Time.time + " Beginning drag on show in programming list");
    // we only mess around with shows that we own
    if (!show.isMine) return;

    print(Time.time + " Show is mine");
    // only let them draggggg the show away if we can, which is
    // if it hasn't been scheduled as many times in the week as it should be.
    // however, if it's already in the schedule (and thus represented by a ShowInSchedule object),
    // then it should be able to be dragged to a new position anyway... so it can't be fleeting.
    if (show.scheduledInstances >= show.timesCanRunPerWeek) {
      // A show already on the schedule may still be moved even when its weekly run count is used
      // up.
      if (!GetComponent<ShowInSchedule>()) {
        return;
      }
    }
    print(Time.time + " Show is entitled to schedule");

    // Converts screen pixels to canvas reference units. Reference width 1920 on a 960-pixel screen
    // gives 2, so pointer x 100 becomes 200. The ratio is taken once per drag.
    dragRatio = Persistent.data.scaler.referenceResolution.x / Screen.width;

    Vector2 scaledPosition = evt.position * dragRatio;
    DraggingShowProxy proxy = Instantiate(draggableProxyPrefab);
    RectTransform proxyRect = proxy.rectTransform;
    // Passing false keeps the prefab's local layout, so anchoredPosition is in canvas space.
    proxyRect.transform.SetParent(Persistent.data.canvas.transform, false);
    proxyRect.anchoredPosition = (scaledPosition - dragOffset);
    proxyRect.sizeDelta = show.GetSizeInSchedule();
    proxy.background.color = show.GetColorInSchedule();
    proxy.nameLabel.text = show.showName;
    currentlyDraggingRect = proxyRect;
    currentlyDraggingShow = show;

    if (BeginDraggingEvent != null) BeginDraggingEvent();
  }

  public void OnDrag(PointerEventData evt) {
    if (!show.isMine) return;

    // Null when begin-drag returned early, so there is no proxy to move.
    if (currentlyDraggingRect) {
      Vector2 scaledPosition = evt.position * dragRatio;
      currentlyDraggingRect.anchoredPosition = (scaledPosition - dragOffset);
    }
  }

  public void OnEndDrag(PointerEventData evt) {
    if (!show.isMine) return;

    if (currentlyDraggingRect) {
      Destroy(currentlyDraggingRect.gameObject);
    }
    // Sent on every drop by the owner, even when no proxy was made. The server's ResetGrowth still
    // checks allowGrowthLoss.
    Player.local.CmdResetGrowth(show.gameObject);

    if (FinishedDraggingEvent != null) FinishedDraggingEvent();
  }

  public void OnPointerClick(PointerEventData evt) {
    // A destroyed proxy compares as null in Unity, so clicks inspect again once a drag has ended.
    if (!currentlyDraggingRect) {
      Persistent.data.InspectCurrentShow(show);
    }
  }

  // this method is called if the player is attempting to drag the show off the
  // schedule ... to cancel it.
  public void CancelThisShow() {
    if (Player.local) {
      Player.local.CmdCancelShow(show.gameObject);
      // The entry is removed at once, without waiting for the server to act on the command.
      Destroy(gameObject);
    }
  }
}
