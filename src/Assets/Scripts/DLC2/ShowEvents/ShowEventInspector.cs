/*
 * Builds one event panel in the selection list and reacts to its buttons. GenerateInspector may
 * first show a confirmation button left from the previous choice. It then copies every option's
 * effect prefabs into effectInstances, tags each copy with its option index and sets its
 * variables, and creates one button per option. Clicking an option runs only that option's copies,
 * picks a confirmation and destroys all copies. It then either rebuilds this same panel for what
 * follows, or dismisses the list or this panel. selectionList must be set before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class ShowEventInspector : MonoBehaviour
{
    public ShowEventOptionView showOptionViewPrefab;
    public RectTransform optionsParent;
    public Text titleLabel;
    public Text descriptionLabel;
    public Image background;
    [HideInInspector]
    public ShowEventSelection selectionList;
    private List<ShowEventOptionView> optionViews = new List<ShowEventOptionView>();
    /// <summary>
    /// Effect copies for all options of the current event, told apart by optionIndex.
    /// </summary>
    private List<EventEffect> effectInstances = new List<EventEffect>();

    public void GenerateInspector(ShowEvent eventToGenerate, Show triggeredShow, EventConfirmation confirmation, Player player)
    {
        // If we have a confirmation for previous effect, add it here
        if (confirmation != null && !string.IsNullOrEmpty(confirmation.body))
        {
            // The confirmation body fills the description. If an event follows, its processed
            // description replaces this text at the end.
            descriptionLabel.text = confirmation.body;
            ShowEventOptionView confirmationView = Instantiate(showOptionViewPrefab);
            confirmationView.transform.SetParent(optionsParent, false);
            confirmationView.optionLabel.text = confirmation.buttonText;
            optionViews.Add(confirmationView);
            // Ignored while the list animates. The last panel dismisses the whole list; any other
            // panel removes and destroys itself.
            confirmationView.button.onClick.AddListener(() => { if (!selectionList.animating) { if (selectionList.inspectors.Count == 1) { selectionList.Dismiss(); } else { selectionList.inspectors.Remove(this); Destroy(gameObject); } ClearInstances(); } });
        }
        // If we have a new event to show, add it here
        if (eventToGenerate == null)
        {
            // With no follow-up event, only the confirmation button remains.
            return;
        }
        titleLabel.text = eventToGenerate.title;
        string processedDescription = eventToGenerate.description;

        // Override show info if need be
        if (triggeredShow)
        {
            // $show in the description becomes the show's name.
            processedDescription = processedDescription.Replace("$show", triggeredShow.showName);
            background.color = triggeredShow.GetColorInSchedule();
        }

        for (int i = 0; i < eventToGenerate.optionText.Count; i++)
        {
            // Find the option effect list
            EffectsList option = eventToGenerate.optionEffects[i];

            // Instantiate the effect prefabs
            for (int j = 0; j < option.list.Count; j++)
            {
                // Variables are set on a copy, not the prefab. Stripping "(Clone)" lets
                // GetEffectInstance match the copy to its prefab by name.
                EventEffect instance = Instantiate(option.list[j]);
                instance.name = instance.name.Replace("(Clone)", string.Empty);
                instance.player = player;
                instance.optionIndex = i;
                effectInstances.Add(instance);
                // varsToSetPerEffect needs an entry at every effect index j, or this lookup
                // throws.
                List<SetEffectVar> variables = option.varsToSetPerEffect[j].vars;
                foreach (SetEffectVar setVar in variables)
                {
                    instance[setVar.varName] = setVar.valueToSet;
                    // Tags are filled with the value read back from the copy, so the effect's
                    // getter decides the shown form, such as lowercasing.
                    processedDescription = processedDescription.Replace('*' + setVar.varName + '*', instance[setVar.varName]);
                }
            }

            // Loop through the effects
            for (int j = 0; j < option.list.Count; j++)
            {
                // Finds the copy by prefab name and option index, taking the first such copy if
                // names repeat, and writes the same variables to it.
                EventEffect effectInstance = GetEffectInstance(option.list[j], i);
                // For each variable in that effect instance
                List<SetEffectVar> variables = option.varsToSetPerEffect[j].vars;
                foreach (SetEffectVar varData in variables)
                {
                    effectInstance[varData.varName] = varData.valueToSet;
                }
            }

            ShowEventOptionView view = Instantiate(showOptionViewPrefab);
            view.transform.SetParent(optionsParent, false);
            optionViews.Add(view);
            // At this point effectInstances also holds earlier options' copies, so ProcessText may
            // fill a tag from one of them.
            view.Populate(eventToGenerate.optionText[i], effectInstances);
            view.button.onClick.AddListener(() =>
            {
                if (!selectionList.animating)
                {
                    // Execute all the effects on this view's list
                    List<EventEffect> effectsExecuting = new List<EventEffect>();
                    // Recovers this option's index from the captured EffectsList in order to pick
                    // its copies.
                    int selectedOptionIndex = eventToGenerate.optionEffects.IndexOf(option);
                    foreach (EventEffect effect in effectInstances)
                    {
                        if (effect.optionIndex == selectedOptionIndex)
                        {
                            effectsExecuting.Add(effect);
                        }
                    }
                    foreach (EventEffect effect in effectsExecuting)
                    {
                        // Effects run in list order before any confirmation is chosen.
                        effect.OptionSelected(triggeredShow);
                    }
                    // Check the effects being executed for a confirmation override
                    EventConfirmation eventConf = null;
                    foreach (EventEffect effect in effectsExecuting)
                    {
                        // The last executed effect with an override wins.
                        if (effect.confirmationOverride != null)
                        {
                            eventConf = effect.confirmationOverride;
                        }
                    }
                    // If no effect had an override, then use the normal confirmation block
                    if (eventConf == null)
                    {
                        eventConf = option.confirmation;
                    }
                    // Destroys every copy. effectsExecuting is still read below, which works
                    // because Unity finishes a Destroy only after the current update.
                    ClearInstances();
                    bool followsUp = option.nextEvent != null || (eventConf != null && !string.IsNullOrEmpty(eventConf.body));
                    // When following up, the old buttons are destroyed and this panel is rebuilt
                    // in place by calling GenerateInspector again. It gets the next event and the
                    // confirmation processed against the executed copies.
                    if (followsUp)
                    {
                        // Destroy the current views
                        foreach (ShowEventOptionView optionView in this.optionViews)
                        {
                            Destroy(optionView.gameObject);
                        }
                        this.optionViews = new List<ShowEventOptionView>();
                        // Process the confirmation with the current effects instances (to get # of escapees, etc)
                        eventConf = new EventConfirmation
                        {
                            body = EffectsList.ProcessText(eventConf.body, effectsExecuting),
                            buttonText = EffectsList.ProcessText(eventConf.buttonText, effectsExecuting)
                        };
                        // Generate a new inspector
                        GenerateInspector(option.nextEvent, triggeredShow, eventConf, player);
                    }
                    // When this is the only panel, the list stays open only if the confirmation
                    // has a body; otherwise the list is dismissed.
                    if (selectionList.inspectors.Count == 1)
                    {
                        if (eventConf != null)
                        {
                            if (string.IsNullOrEmpty(eventConf.body))
                            {
                                selectionList.Dismiss();
                            }
                        } else
                        {
                            selectionList.Dismiss();
                        }
                    }
                    else if (!followsUp)
                    {
                        // Among several panels, one with nothing to follow is removed from the
                        // list and destroyed.
                        selectionList.inspectors.Remove(this);
                        Destroy(gameObject);
                    }
                }
            });
        }
        descriptionLabel.text = processedDescription;
    }
    /// <summary>
    /// Destroys the copies for every option and starts a fresh list.
    /// </summary>
    public void ClearInstances()
    {
        foreach (EventEffect e in effectInstances)
        {
            Destroy(e.gameObject);
        }
        effectInstances = new List<EventEffect>();
    }
    /// <summary>
    /// Returns the first copy whose name equals the prefab's name and whose optionIndex matches, or
    /// null.
    /// </summary>
    private EventEffect GetEffectInstance(EventEffect serializedEffect, int optionIndex)
    {
        foreach (EventEffect effectInstance in effectInstances)
        {
            bool shouldReturn = true;
            if (serializedEffect.name != effectInstance.name)
            {
                shouldReturn = false;
            }
            if (effectInstance.optionIndex != optionIndex)
            {
                shouldReturn = false;
            }
            if (shouldReturn)
            {
                return effectInstance;
            }
        }
        return null;
    }
}
