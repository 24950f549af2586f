using UnityEngine;

public class Audio : MonoBehaviour {

	public static Audio manager;

	public AudioClip[] clips;

	void Awake () {
		manager = this;
	}

	/// <summary>
	/// Plays the clip of that name through the AudioSource on this object; a name with no clip, or
	/// null, plays nothing.
	/// </summary>
	public void Play (string name) {
		foreach (AudioClip clip in clips) {
			if (clip.name == name) {
				GetComponent<AudioSource> ().PlayOneShot (clip);
				return;
			}
		}
	}
}
