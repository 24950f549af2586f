/*
 * Counts the bandits killed, overall and on a second chance, behind a manager set in Awake.
 */
using UnityEngine;

public class Stats : MonoBehaviour {

	public static Stats manager;

	public int killedBandits;
	public int killedBanditsOnSecondChance;

	void Awake () {
		manager = this;
	}
}
