using System;
using System.Collections.Generic;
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
	public static readonly List<Dueller> enemies = new List<Dueller> ();
	public static GameObject pausePanel;

	static readonly string[] sounds = { "knifeSwing", "stab", "ricochetBladeMelee", "pistol03", "pistol04", "pistol05", "ricochet", "knife", "enemyPistol", "death", "manHit" };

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

	// A level with its managers, a hidden pause panel with its close button, and the player on tile (x, 0, z).
	public static Player Duel (int x, int z, int life) {
		Engine.Clear ();
		enemies.Clear ();
		new GameObject ("Game").AddComponent<Game> ();
		Level level = new GameObject ("Level").AddComponent<Level> ();
		level.gates = new[] { new GameObject ("Gate"), new GameObject ("Gate") };
		level.blood = new[] { new GameObject ("blood").transform, new GameObject ("blood").transform };
		level.loot = new[] { new GameObject ("loot").transform };
		GameObject bullet = new GameObject ("Bullet");
		bullet.SetActive (false);
		new GameObject ("ObjectPool").AddComponent<ObjectPool> ().bullet = bullet.transform;
		GameObject audio = new GameObject ("Audio");
		audio.AddComponent<AudioSource> ();
		audio.AddComponent<Audio> ().clips = sounds.Select (sound => new AudioClip { name = sound }).ToArray ();
		new GameObject ("GameEvents").AddComponent<GameEvents> ();
		new GameObject ("Stats").AddComponent<Stats> ();
		pausePanel = new GameObject ("PausePanel");
		Child ("CloseButton", pausePanel.transform).gameObject.AddComponent<btDisable> ();
		pausePanel.SetActive (false);
		Player player = new GameObject ("Player").AddComponent<Player> ();
		player.transform.position = new Vector3 (x, 0, z);
		player.lifeCount = life;
		Engine.RunFrame (Frame);
		return player;
	}

	// An enemy on tile (x, 0, z): child 0 the mesh, whose first child holds the Animator, with the hat
	// four levels below the mesh; child 1 the flash holder with two hidden flashes.
	public static Dueller Enemy (int x, int z, int range, int life) {
		GameObject enemy = new GameObject ("Enemy");
		enemy.transform.position = new Vector3 (x, 0, z);
		Transform body = Child ("Body", Child ("Mesh", enemy.transform));
		body.gameObject.AddComponent<Animator> ();
		Child ("Hat", Child ("Head", Child ("Neck", body)));
		Transform flashes = Child ("Flashes", enemy.transform);
		Child ("Flash", flashes).gameObject.SetActive (false);
		Child ("Flash", flashes).gameObject.SetActive (false);
		Dueller dueller = enemy.AddComponent<Dueller> ();
		dueller.weaponRange = range;
		dueller.lifeCount = life;
		enemies.Add (dueller);
		Engine.RunFrame (Frame);
		return dueller;
	}

	public static void Journal (int x, int z) {
		new GameObject ("Journal").AddComponent<JournalTrigger> ().transform.position = new Vector3 (x, 0, z);
		Engine.RunFrame (Frame);
	}

	// The player's pistol shot at the nth enemy placed; the player only aims at the level's targets.
	public static void Shoot (int n, int power) {
		Transform target = enemies [n - 1].transform;
		if (Level.manager.targetList.Contains (target)) {
			Player.controller.Hit (target, Player.controller.transform, power, null, "ricochet", 4);
		}
	}

	// The player steps on a last tile whose destinations are the flags named.
	public static void Tile (params string[] flags) {
		LastTile tile = new GameObject ("LastTile").AddComponent<LastTile> ();
		tile.characterLevel = flags.Contains ("characterLevel");
		tile.bank = flags.Contains ("bank");
		tile.city = flags.Contains ("city");
		tile.mine = flags.Contains ("mine");
		tile.desert = flags.Contains ("desert");
		tile.SetNewTheme ();
	}

	// As the pause button does.
	public static void Pause () {
		pausePanel.SetActive (true);
		Game.manager.isPaused = true;
	}

	public static void Close () {
		pausePanel.transform.GetChild (0).GetComponent<btDisable> ().Disable (pausePanel);
	}

	public static bool Fallen (Dueller enemy) {
		return enemy.transform.GetChild (0).GetChild (0).GetComponent<Animator> ().lastTrigger == "fall";
	}

	// Copies of the blood or loot prefab that the level has dropped.
	public static int OnGround (string prefab) {
		Transform level = Level.manager.transform;
		return Enumerable.Range (0, level.childCount).Count (i => level.GetChild (i).gameObject.name == prefab);
	}

	public static void Key (KeyCode key) {
		Input.PressKey (key);
		Engine.RunFrame (Frame);
		Wait (1);
	}

	// One touch that begins, moves dx pixels along x and ends; with dx 0, a tap that never moves.
	public static void Swipe (float dx) {
		Touch (300, TouchPhase.Began);
		if (dx != 0) {
			Touch (300 + dx, TouchPhase.Moved);
		}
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
