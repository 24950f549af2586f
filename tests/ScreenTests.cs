/*
 * Tests for a character selection screen and a weapon shop. Each test saves preferences, opens a
 * scene through the static Scenes helper, then sends keys or swipes and checks the text, colors
 * and highlight transforms it shows. Tests reopen the scene instead of reusing earlier state.
 */
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class CharacterScreenTests {

	/// <summary>
	/// The index is saved before the scene opens, and the tests expect the screen to start on that
	/// character.
	/// </summary>
	static CharacterScroll Open (int chosenChar) {
		PlayerPrefs.SetInt ("chosenChar", chosenChar);
		return Scenes.Select ();
	}

	/// <summary>
	/// This is the world x of the first child. Each step moves it by 3, so index 1 sits at -3 and
	/// index 3 at -9.
	/// </summary>
	static float ListX (CharacterScroll scroll) => scroll.transform.GetChild (0).position.x;

	[Fact]
	public void OpensOnTheSavedCharacterAndKeyDShowsTheNext () {
		CharacterScroll scroll = Open (0);
		Assert.Equal (new[] { "Sheriff", "2", "4", "3" }, new[] { scroll.charName.text, scroll.weaponPower.text, scroll.weaponRange.text, scroll.lifeCount.text });
		Assert.True (scroll.charName.color == Color.white);

		Scenes.Key (KeyCode.D);
		Assert.Equal ("Outlaw", scroll.charName.text);
		Assert.True (scroll.lifeCountIcon.color == CharDetails.darkUI);
		Assert.Equal (-3, ListX (scroll), 3);
		Assert.True (scroll.mainCamera.backgroundColor == CharDetails.color [1]);
	}

	[Fact]
	public void APressThatCannotMoveKeepsTheCharacterShown () {
		CharacterScroll scroll = Open (3);
		Scenes.Key (KeyCode.D);
		Assert.Equal ("Preacher", scroll.charName.text);
		Assert.Equal (-9, ListX (scroll), 3);

		scroll = Open (0);
		Scenes.Key (KeyCode.A);
		Assert.Equal ("Sheriff", scroll.charName.text);
		Assert.Equal (0, ListX (scroll), 3);
	}

	[Fact]
	public void SwipeLeftShowsTheNextCharacterSwipeRightThePreviousAndATapNone () {
		CharacterScroll scroll = Open (1);
		// From index 1, a left swipe of -120 gives 2 and a swipe of 0 changes nothing. Two rights
		// of 120 return to Sheriff at x 0.
		Scenes.Swipe (-120);
		Assert.Equal (2, scroll.currentChar);
		Scenes.Swipe (0);
		Assert.Equal (2, scroll.currentChar);
		Scenes.Swipe (120);
		Scenes.Swipe (120);
		Assert.Equal ("Sheriff", scroll.charName.text);
		Assert.Equal (0, ListX (scroll), 3);
	}

	[Fact]
	public void ASavedNumberThatMatchesNoCharacterLeavesTheListUnshifted () {
		// Index 7 is past the list, so x stays 0.
		Assert.Equal (0, ListX (Open (7)), 3);
	}
}

public class WeaponShopTests {

	static void Save (int type, int model, int upgrade) {
		PlayerPrefs.SetInt ("cw", type);
		// The model key contains the type, so type 1 is saved under "cw1m".
		PlayerPrefs.SetInt ("cw" + type + "m", model);
		PlayerPrefs.SetInt ("wu", upgrade);
		Scenes.Weapons ();
	}

	[Fact]
	public void HighlightsStandOnTheSavedWeaponAndUpgrade () {
		Save (1, 2, 3);
		Assert.True (Scenes.weaponSelector.transform.position == Scenes.weaponSelector.shotguns [2].position);
		// Upgrade 3 places the highlight on upgrades[2], one slot lower.
		Assert.True (Scenes.upgradeSelector.transform.position == Scenes.upgradeSelector.upgrades [2].position);
		Assert.True (Scenes.upgradeSelector.transform.localScale == Vector3.one);
	}

	[Fact]
	public void AnUnknownTypeLeavesTheWeaponHighlightAndUpgradeZeroHidesTheOther () {
		Save (3, 1, 0);
		Assert.True (Scenes.weaponSelector.transform.position == Vector3.zero);
		Assert.True (Scenes.upgradeSelector.transform.localScale == Vector3.zero);
	}
}
