using UnityEngine;

public class CharDetails : MonoBehaviour {

	// This character's index into the data below.
	public int number;

	// The character screen's background.
	public static Color[] color = { new Color (0.25f, 0.1f, 0.05f), new Color (0.95f, 0.85f, 0.6f), new Color (0.1f, 0.15f, 0.3f), new Color (0.8f, 0.9f, 0.75f) };
	// Keys of the names in LanguageDictionary.stringList.
	public static new string[] name = { "charSheriff", "charOutlaw", "charGambler", "charPreacher" };
	public static int[] weaponPower = { 2, 3, 1, 2 };
	public static int[] weaponRange = { 4, 3, 5, 1 };
	public static int[] initialLifeCount = { 3, 2, 4, 5 };
	// A dark background, so the UI is drawn light.
	public static bool[] hasDarkUI = { true, false, true, false };
	public static Color darkUI = new Color (0.2f, 0.12f, 0.05f);
}
