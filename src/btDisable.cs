/*
 * Clears the shared pause flag, then deactivates the object passed in.
 */
using UnityEngine;

public class btDisable : MonoBehaviour {

	public void Disable (GameObject objectToDisable) {
		Game.manager.isPaused = false;
		objectToDisable.SetActive (false);
	}
}
