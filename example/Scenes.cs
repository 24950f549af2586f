using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the objects a scene would hold, with the fields a scene would fill,
/// and runs its frames, 30 a second, through the engine's stand-in.
/// </summary>
public static class Scenes {

	public const float Frame = 1f / 30;

	public static CharacterScroll scroll;
	public static WeaponSelector weaponSelector, upgradeSelector;

	// The character screen: four characters, three units apart, in the scroll's first child.
	public static CharacterScroll Select () {
		Engine.Clear ();
		GameObject screen = new GameObject ("CharacterScroll");
		Transform list = Child ("Characters", screen.transform);
		for (int i = 0; i < 4; i++) {
			Transform character = Child ("Character" + i, list);
			character.localPosition = new Vector3 (3 * i, 0, 0);
			character.gameObject.AddComponent<CharDetails> ().number = i;
		}
		scroll = screen.AddComponent<CharacterScroll> ();
		scroll.mainCamera = new GameObject ("Main Camera").AddComponent<Camera> ();
		scroll.charSpecs = new GameObject ("CharSpecs");
		scroll.charSpecs.AddComponent<Animation> ();
		scroll.charName = Ui<Text> ();
		scroll.weaponPowerTitle = Ui<Text> ();
		scroll.weaponRangeTitle = Ui<Text> ();
		scroll.lifeCountTitle = Ui<Text> ();
		scroll.weaponPower = Ui<Text> ();
		scroll.weaponRange = Ui<Text> ();
		scroll.lifeCount = Ui<Text> ();
		scroll.weaponPowerIcon = Ui<Image> ();
		scroll.weaponRangeIcon = Ui<Image> ();
		scroll.lifeCountIcon = Ui<Image> ();
		Engine.RunFrame (Frame);
		return scroll;
	}

	// The weapon shop: four slots in each row of upgrades, revolvers, shotguns and meelee.
	public static void Weapons () {
		Engine.Clear ();
		Transform[][] rows = Enumerable.Range (0, 4).Select (row => Enumerable.Range (0, 4).Select (column => {
			Transform slot = new GameObject ("Slot").transform;
			slot.position = new Vector3 (column + 1, row + 1, 0);
			return slot;
		}).ToArray ()).ToArray ();
		weaponSelector = Highlight (true, rows);
		upgradeSelector = Highlight (false, rows);
	}

	// The fields are set first and the highlight activated after, so OnEnable reads them.
	static WeaponSelector Highlight (bool weapon, Transform[][] rows) {
		GameObject highlight = new GameObject (weapon ? "weaponSelector" : "upgradeSelector");
		highlight.SetActive (false);
		WeaponSelector selector = highlight.AddComponent<WeaponSelector> ();
		selector.weaponSelector = weapon;
		selector.upgradeSelector = !weapon;
		selector.upgrades = rows [0];
		selector.revolvers = rows [1];
		selector.shotguns = rows [2];
		selector.meelee = rows [3];
		highlight.SetActive (true);
		return selector;
	}

	public static void Key (KeyCode key) {
		Input.PressKey (key);
		Engine.RunFrame (Frame);
		Wait (1);
	}

	// One touch that begins, moves dx pixels along x and ends.
	public static void Swipe (float dx) {
		Touch (300, TouchPhase.Began);
		Touch (300 + dx, TouchPhase.Moved);
		Touch (300 + dx, TouchPhase.Ended);
		Wait (1);
	}

	static void Touch (float x, TouchPhase phase) {
		Input.AddTouch (new Touch { position = new Vector2 (x, 200), phase = phase });
		Engine.RunFrame (Frame);
	}

	public static void Wait (float seconds) {
		for (int i = 0; i < Math.Round (seconds / Frame); i++) {
			Engine.RunFrame (Frame);
		}
	}

	static Transform Child (string name, Transform parent) {
		Transform child = new GameObject (name).transform;
		child.parent = parent;
		child.localPosition = Vector3.zero;
		return child;
	}

	static T Ui<T> () where T : Component, new() {
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}
}
