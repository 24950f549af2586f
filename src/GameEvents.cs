/*
 * Records, through the manager set in Awake, whether StartShooting has been called.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour {

	public static GameEvents manager;

	public bool shootingStarted;

	void Awake () {
		manager = this;
	}

	public void StartShooting () {
		shootingStarted = true;
	}
}
