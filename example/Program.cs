/*
 * Reads commands from standard input, one a line, runs each through the Scenes helpers and prints
 * the open scene's state after it, or the usage text when a line cannot be parsed. Run dispatches
 * on the first word. State formats the scene named by the static open field, which select, weapons
 * and duel set. Duel commands are refused until a duel has been opened.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: takes typed commands from standard input, one a line, and prints the open scene's
/// state after each. The commands are in the README.
/// </summary>
public static class Program {

	/// <summary>
	/// Printed for an unknown command and for any line whose arguments are missing or fail to
	/// parse.
	/// </summary>
	const string Usage = "commands: set KEY N | select | key A|D | swipe DX | weapons | wait S | duel X Z LIFE | enemy X Z RANGE LIFE | journal X Z | shoot N POWER | tile FLAG... | pause | close";

	/// <summary>
	/// Commands that Run refuses unless the last scene opened was a duel.
	/// </summary>
	static readonly string[] duelCommands = { "enemy", "journal", "shoot", "tile", "pause", "close" };

	/// <summary>
	/// Name of the last scene opened, null until then; State picks its report by it.
	/// </summary>
	static string open;

	public static void Main () {
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// RemoveEmptyEntries lets words be separated by several spaces and turns a blank line
			// into zero words, which is skipped.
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
		if (open != "duel" && duelCommands.Contains (words [0])) {
			return "open a duel first: duel X Z LIFE";
		}
		switch (words [0]) {
		case "set":
			PlayerPrefs.SetInt (words [1], int.Parse (words [2]));
			break;
		case "select":
			Scenes.Select ();
			open = "select";
			break;
		case "weapons":
			Scenes.Weapons ();
			open = "weapons";
			break;
		case "key":
			// Case is ignored, so key a and key A both press KeyCode.A.
			Scenes.Key (Enum.Parse<KeyCode> (words [1], true));
			break;
		case "swipe":
			Scenes.Swipe (float.Parse (words [1]));
			break;
		case "wait":
			Scenes.Wait (float.Parse (words [1]));
			break;
		case "duel":
			Scenes.Duel (int.Parse (words [1]), int.Parse (words [2]), int.Parse (words [3]));
			open = "duel";
			break;
		case "enemy":
			Scenes.Enemy (int.Parse (words [1]), int.Parse (words [2]), int.Parse (words [3]), int.Parse (words [4]));
			break;
		case "journal":
			Scenes.Journal (int.Parse (words [1]), int.Parse (words [2]));
			break;
		case "shoot":
			Scenes.Shoot (int.Parse (words [1]), int.Parse (words [2]));
			break;
		case "tile":
			Scenes.Tile (words.Skip (1).ToArray ());
			break;
		case "pause":
			Scenes.Pause ();
			break;
		case "close":
			Scenes.Close ();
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
		if (open == "duel") {
			Level level = Level.manager;
			// themes and named are parallel, and Where keeps each theme whose flag at the same
			// index is true; with bank and desert set this gives [bank desert].
			string[] themes = { "characterLevel", "bank", "city", "mine", "desert" };
			bool[] named = { level.newCharacterLevel, level.newBank, level.newCity, level.newMine, level.newDesert };
			return $"player life {Player.controller.lifeCount} tile {Player.controller.currentPlayerTile}\n"
				+ string.Concat (Scenes.enemies.Select ((e, i) => $"enemy {i + 1} tile {e.currentEnemyTile} life {e.lifeCount}{(Scenes.Fallen (e) ? " fallen" : "")}\n"))
				+ $"enemyCount {level.enemyCount}; free tiles [{string.Join (" ", level.freeTiles)}]; gates {(level.gates.Any (g => g.activeSelf) ? "closed" : "open")}; journal {level.journal.Count}; blood {Scenes.OnGround ("blood")}; loot {Scenes.OnGround ("loot")}\n"
				+ $"new theme [{string.Join (" ", themes.Where ((theme, i) => named [i]))}]; paused {Game.manager.isPaused}; killed {Stats.manager.killedBandits} (on second chance {Stats.manager.killedBanditsOnSecondChance}); shooting {(GameEvents.manager.shootingStarted ? "begun" : "not begun")}";
		}
		return "no scene open";
	}
}
