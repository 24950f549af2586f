using UnityEngine;

public class Player : MonoBehaviour {

	public static Player controller;

	public Vector3 currentPlayerTile;
	public int lifeCount = 3;

	void Awake () {
		controller = this;
	}

	void Start () {
		currentPlayerTile = transform.position;
		Level.manager.targetList.Add (transform);
	}

	/// <summary>
	/// Settles one shot on one target: the player loses lives, a Dueller takes the damage, and
	/// anything else only makes the shot ricochet.
	/// </summary>
	public void Hit (Transform target, Transform shooter, int power, string hitSound, string ricochetSound, int weaponRange) {
		Dueller dueller = target.GetComponent<Dueller> ();
		if (target == transform) {
			lifeCount -= power;
		} else if (dueller != null) {
			dueller.TakeDamage (power);
		} else {
			Audio.manager.Play (ricochetSound);
			return;
		}
		Audio.manager.Play (hitSound);
	}
}
