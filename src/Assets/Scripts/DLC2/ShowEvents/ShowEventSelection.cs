using DG.Tweening;
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Panel that stacks one inspector per triggered event and fades in and out as a whole.
/// </summary>
public class ShowEventSelection : MonoBehaviour, IAnimatable
{
    public RectTransform eventInspector;
    public RectTransform inspectorList;
    public CanvasGroup opacity;
    public ShowEventInspector inspectorPrefab;
    private bool _animating;
    [HideInInspector]
    public List<ShowEventInspector> inspectors = new List<ShowEventInspector>();
    public bool animating
    {
        get
        {
            return _animating;
        }
        set
        {
            _animating = value;
        }
    }

    private void Start()
    {
        // Events are rolled at the start of each in-game day.
        Needle.DayStarted += CheckRandomEvent;
    }

    public void CheckRandomEvent(int day)
    {
        List<ShowEvent> events = Persistent.data.showEventCollection.events;
        if (events.Count == 0)
        {
            return;
        }
        foreach (Player player in Player.local.playerGroup)
        {
            // Check if this player gets to have an event on the current day
            if (UnityEngine.Random.value > player.chanceOfLocalEventPerDay)
            {
                continue;
            }

            // Get the shows from the player
            // Remember, show names can be the same, but objects will not be the same
            List<Show> shows = new List<Show>();
            foreach (Show show in Persistent.data.allShowsInPlay)
            {
                if (show.owner == player)
                {
                    shows.Add(show);
                }
            }
            // Make sure we have at least one show
            if (shows.Count == 0)
            {
                continue;
            }

            // Draws random show and event pairs with replacement. If none of the 100 is eligible,
            // this player gets no event today.
            int attempts = 100;
            for (int i = 0; i < attempts; i++)
            {
                Show randomShow = shows[UnityEngine.Random.Range(0, shows.Count)];
                ShowEvent choice = events[UnityEngine.Random.Range(0, events.Count)];

                // Finally, if we get an event that can happen, call it
                if (choice.CheckIfEligible(randomShow, player))
                {
                    print(player.name + " is eligible for event " + choice.title);
                    // Check if the player is a bot. If so, send the event data to the AI
                    if (player.bot)
                    {
                        print("Player " + player.name + " is a bot, so sending event selection to AI");
                        // Bots pick through their AI, and no UI is opened for them.
                        player.bot.InspectEvent(choice, randomShow);
                    }
                    else
                    {
                        print("Player " + player.name + " is not a bot, so sending event selection to UI");
                        // The inspector receives Player.local, not this loop's player.
                        InspectEvent(choice, randomShow);
                    }
                    // A player gets at most one event per day.
                    break;
                }
            }
        }
    }

    public void InspectEvent(ShowEvent eventToGenerate, Show triggeredShow = null, EventConfirmation confirmation = null)
    {
        // Fades in only when hidden, so further events stack into the already open panel.
        if (!eventInspector.gameObject.activeInHierarchy)
        {
            Animate.FadeAndScaleIn(opacity, eventInspector, this, 0.25f);
        }
        ShowEventInspector inspector = Instantiate(inspectorPrefab);
        inspector.transform.SetParent(inspectorList, false);
        inspector.selectionList = this;
        inspectors.Add(inspector);
        inspector.GenerateInspector(eventToGenerate, triggeredShow, confirmation, Player.local);
    }

    public void Dismiss()
    {
        // OnDisable is the completion callback, so inspectors are destroyed only after the fade
        // finishes.
        Animate.FadeAndScaleOut(opacity, eventInspector, this, OnDisable, 0.25f);
    }

    private void OnDisable()
    {
        // Also runs when Unity disables the object, so a hidden panel keeps no inspectors.
        foreach (ShowEventInspector insp in inspectors)
        {
            Destroy(insp.gameObject);
        }
        inspectors = new List<ShowEventInspector>();
    }
}
