/*
 * Drives duels through Scenes, then checks the player, the enemies and Level.manager. Each test
 * starts with Scenes.Duel, which clears the engine's scene, so the static managers point at that
 * test's own objects. Time advances in frames of a thirtieth of a second through Scenes.Wait.
 * Printed captures console output, which is where the stub sound device and the stub achievement
 * service write.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DuelTests {

	/// <summary>
	/// Read at each use, so it gives the Level of the latest Duel.
	/// </summary>
	static Level level => Level.manager;

	// What the action printed: the sounds played and the achievements reported.
	static string Printed (Action action) {
		// Restored in finally so that a failing action does not leave later tests writing into
		// this buffer.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return printed.ToString ();
	}

	[Fact]
	public void AnEnemyInLineTurnsAndFiresAtTheEndOfItsRangeUntilThePlayerHasNoLife () {
		// The player has one life, and the enemy stands straight ahead on the z axis, 4 tiles off
		// with range 4, so the distance equals its range.
		Player player = Scenes.Duel (0, 0, 1);
		Dueller enemy = Scenes.Enemy (0, 4, 4, 1);
		string printed = Printed (() => Scenes.Wait (3));
		Assert.Equal (0, player.lifeCount);
		Assert.Contains ("sound enemyPistol", printed);
		// Child 0 is the mesh; a turn of 180 degrees about y faces it back down z, toward the
		// player.
		Assert.True (enemy.transform.GetChild (0).rotation == Quaternion.Euler (new Vector3 (0, 180, 0)));
		Assert.True (GameEvents.manager.shootingStarted);
	}

	[Fact]
	public void AnEnemyOutOfLineOrBeyondItsRangeDoesNotFire () {
		Player player = Scenes.Duel (0, 0, 3);
		// One enemy is off the player's column at x 1; the other is in it, but 5 tiles away with
		// range 4.
		Scenes.Enemy (1, 3, 4, 1);
		Scenes.Enemy (0, -5, 4, 1);
		Scenes.Wait (3);
		Assert.Equal (3, player.lifeCount);
	}

	[Fact]
	public void AnEnemyInBetweenShieldsThePlayer () {
		Player player = Scenes.Duel (0, 0, 3);
		// The shield stands between the player and the far enemy; its life going from 5 to 4 shows
		// the shot stopped there.
		Dueller shield = Scenes.Enemy (2, 0, 1, 5);
		Scenes.Enemy (4, 0, 4, 1);
		Scenes.Wait (1.2f);
		Assert.Equal (3, player.lifeCount);
		Assert.Equal (4, shield.lifeCount);
	}

	[Fact]
	public void AHitPausesThatEnemysAttacksForOneMovementInterval () {
		Player player = Scenes.Duel (0, 0, 5);
		Scenes.Enemy (0, 1, 4, 3);
		Scenes.Wait (0.4f);
		Scenes.Shoot (1, 1);
		Scenes.Wait (0.8f);
		Assert.Equal (5, player.lifeCount);
		Scenes.Wait (0.6f);
		Assert.Equal (4, player.lifeCount);
	}

	[Fact]
	public void AHitEnemyBleedsAndLosesItsHatAndAtNoLifeFalls () {
		Scenes.Duel (0, 0, 3);
		Dueller enemy = Scenes.Enemy (3, 3, 4, 2);
		Assert.Contains ("sound manHit", Printed (() => Scenes.Shoot (1, 1)));
		Assert.Equal (1, enemy.lifeCount);
		// Five first children down (mesh, body, neck, head, hat), as Scenes.Enemy builds them.
		Assert.False (enemy.transform.GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).gameObject.activeSelf);
		Assert.Equal (1, Scenes.OnGround ("blood"));

		Assert.Contains ("sound death", Printed (() => Scenes.Shoot (1, 1)));
		Assert.True (Scenes.Fallen (enemy));
		Assert.DoesNotContain (enemy.transform, level.targetList);
		Assert.True (level.freeTiles.Single () == new Vector3 (3, 0, 3));
		// Three copies: the one from the first hit plus two from the fatal shot.
		Assert.Equal (3, Scenes.OnGround ("blood"));
		Assert.Equal (3, Scenes.OnGround ("loot"));
		Assert.Equal (1, Stats.manager.killedBandits);
		// One second covers the half-second wait in OpenGates before the gates are hidden.
		Scenes.Wait (1);
		Assert.DoesNotContain (level.gates, gate => gate.activeSelf);
	}

	[Fact]
	public void TheGatesOpenOnlyWhenTheLastEnemyFalls () {
		Scenes.Duel (0, 0, 3);
		Scenes.Enemy (3, 3, 4, 1);
		Scenes.Enemy (-3, 3, 4, 1);
		Scenes.Shoot (1, 1);
		Scenes.Wait (1);
		Assert.True (level.gates.All (gate => gate.activeSelf));
		Scenes.Shoot (2, 1);
		Scenes.Wait (1);
		Assert.DoesNotContain (level.gates, gate => gate.activeSelf);
	}

	[Fact]
	public void OnlyTheThirdKillOnASecondChanceUnlocksTheAchievement () {
		Scenes.Duel (0, 0, 3);
		for (int i = 1; i <= 5; i++) {
			Scenes.Enemy (i, 3, 4, 1);
		}
		Scenes.Shoot (1, 1);
		Game.manager.isOnSecondChance = true;
		// The first kill came before the second chance, so these two are the first and second
		// kills on it.
		Assert.DoesNotContain ("achievement", Printed (() => { Scenes.Shoot (2, 1); Scenes.Shoot (3, 1); }));
		Assert.Contains ("achievement", Printed (() => Scenes.Shoot (4, 1)));
		Assert.DoesNotContain ("achievement", Printed (() => Scenes.Shoot (5, 1)));
	}

	[Fact]
	public void AJournalAddsItselfToTheLevelsJournal () {
		Scenes.Duel (0, 0, 3);
		Scenes.Journal (2, 3);
		Assert.True (level.journal.Single ().position == new Vector3 (2, 0, 3));
	}

	[Fact]
	public void TheLastTileSetsTheNamedThemesAndClearsTheRest () {
		Scenes.Duel (0, 0, 3);
		Scenes.Tile ("bank", "desert");
		Assert.Equal (new[] { false, true, false, false, true }, new[] { level.newCharacterLevel, level.newBank, level.newCity, level.newMine, level.newDesert });
		Scenes.Tile ("city");
		Assert.Equal (new[] { false, false, true, false, false }, new[] { level.newCharacterLevel, level.newBank, level.newCity, level.newMine, level.newDesert });
	}

	[Fact]
	public void TheCloseButtonUnpausesAndHidesThePausePanel () {
		Scenes.Duel (0, 0, 3);
		Scenes.Pause ();
		Scenes.Close ();
		Assert.False (Game.manager.isPaused);
		Assert.False (Scenes.pausePanel.activeSelf);
	}
}
