/*
 * SetNewTheme copies this tile's five inspector destination flags onto the level manager's
 * matching new-theme fields, overwriting all of them.
 */
using UnityEngine;

public class LastTile : MonoBehaviour {

	[Header("Possible Destinations")]
	public bool characterLevel;
	public bool bank;
	public bool city;
	public bool mine;
	public bool desert;

	public void SetNewTheme()
	{
		Level.manager.newCharacterLevel = characterLevel;
		Level.manager.newBank = bank;
		Level.manager.newCity = city;
		Level.manager.newMine = mine;
		Level.manager.newDesert = desert;
	}
}
