/*
 * At each season start, shifts the quality of owned shows of typeToModify by a random amount in
 * [modMin, modMax]. Show.Type.none selects all shows, and the result is clamped to 0–1.
 */
using UnityEngine;

public class ModifyQuality : CorporationCharacteristic
{

	public Show.Type typeToModify;
	public float modMin;
	public float modMax;

	public override void OnSeasonStarted(Player player)
	{
		foreach (var show in player.ownedShows)
		{
			if (typeToModify == Show.Type.none || show.type == typeToModify)
			{
				show.quality = Mathf.Clamp(show.quality + UnityEngine.Random.Range(modMin, modMax), 0f, 1f);
			}
		}
		
	}

}
