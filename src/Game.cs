/*
 * Keeps the pause and second-chance flags behind a manager set in Awake.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public static Game manager;

	public bool isPaused;
	public bool isOnSecondChance;

	void Awake () {
		manager = this;
	}
}
