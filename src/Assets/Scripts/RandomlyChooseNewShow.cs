/*
 * After development spending, may buy one of the shows on offer automatically, picked at random
 * after a delay. Human players then get a confirmation event.
 */
using System;
using UnityEngine;

public class RandomlyChooseNewShow : CorporationCharacteristic
{
	public float timeToWait;
	public int chanceToPick;
	public ShowEvent randomlyChosenConfirmation;

	public override void ShowsDeveloped(float amountSpent, Player player)
	{
		// Example: chanceToPick 30 goes ahead only when the random value is at most 0.3.
		if (UnityEngine.Random.value > chanceToPick/100f)
		{
			return;
		}

		NewShowSelection selection = Persistent.data.newShowSelector;
		// The closure runs after timeToWait through a coroutine on Persistent.data, so the
		// inspector list is read as it stands at that moment.
		Persistent.data.StartCoroutine(Persistent.DelayedCall(() => 
		{ int randomIndex = UnityEngine.Random.Range(0, selection.activeInspectors.Count);

			// If the selection screen has closed during the delay, nothing is bought.
			if (!selection.gameObject.activeInHierarchy)
			{
				return;
			}

			ShowInspector chosenInspector = selection.activeInspectors[randomIndex];
			chosenInspector.ShowPurchased();

			if (player.bot == false)
				Persistent.data.eventSelection.InspectEvent(randomlyChosenConfirmation);}, 
			timeToWait));
	}
}
