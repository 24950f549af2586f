using System;
using UnityEngine;

/// <summary>
/// The start: takes typed commands from standard input, one a line, and prints the open scene's
/// state after each. The commands are in the README.
/// </summary>
public static class Program {

	const string Usage = "commands: set KEY N | select | key A|D | swipe DX | weapons | wait S";

	static string open;

	public static void Main () {
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) {
				try {
					Console.WriteLine (Run (words));
				} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
					Console.WriteLine (Usage);
				}
			}
		}
	}

	static string Run (string[] words) {
		switch (words [0]) {
		case "set":
			PlayerPrefs.SetInt (words [1], int.Parse (words [2]));
			break;
		case "select":
		case "weapons":
			open = words [0];
			if (open == "select") Scenes.Select (); else Scenes.Weapons ();
			break;
		case "key":
			Scenes.Key (Enum.Parse<KeyCode> (words [1], true));
			break;
		case "swipe":
			Scenes.Swipe (float.Parse (words [1]));
			break;
		case "wait":
			Scenes.Wait (float.Parse (words [1]));
			break;
		default:
			return Usage;
		}
		return State ();
	}

	static string State () {
		if (open == "select") {
			CharacterScroll s = Scenes.scroll;
			return $"{s.charName.text}: power {s.weaponPower.text}, range {s.weaponRange.text}, life {s.lifeCount.text}; UI {s.charName.color}; list x {s.transform.GetChild (0).position.x:0.###}; background {s.mainCamera.backgroundColor}";
		}
		if (open == "weapons") {
			Transform weapon = Scenes.weaponSelector.transform, upgrade = Scenes.upgradeSelector.transform;
			return $"weapon highlight {weapon.position} scale {weapon.localScale}; upgrade highlight {upgrade.position} scale {upgrade.localScale}";
		}
		return "no scene open";
	}
}
