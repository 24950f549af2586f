/*
 * Copies prefabs through Instantiate and is reached through the manager set in Awake.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour {

	public static ObjectPool manager;

	public Transform bullet;

	void Awake () {
		manager = this;
	}

	public Transform instantiate (Transform prefab) {
		return Instantiate (prefab);
	}
}
