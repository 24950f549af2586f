/*
 * Moves this marker onto the slot matching the saved weapon or upgrade level, reread from
 * PlayerPrefs on each enable or RefreshPosition call.
 */
using UnityEngine;

public class WeaponSelector : MonoBehaviour {

	public bool upgradeSelector;
	public bool weaponSelector;

	public Transform[] upgrades = new Transform[4];
	public Transform[] revolvers = new Transform[4];
	public Transform[] shotguns = new Transform[4];
	public Transform[] meelee = new Transform[4];

	void OnEnable () {

		RefreshPosition ();

	}

	public void RefreshPosition ()
	{

		if (weaponSelector){
			
			int type = PlayerPrefs.GetInt ("cw");
			// Type 1 reads key cw1m, the model saved for shotguns.
			int model = PlayerPrefs.GetInt ("cw" + type + "m");

			if (type == 0){
				transform.position = revolvers [model].position;
			}
			if (type == 1){
				transform.position = shotguns [model].position;
			}
			if (type == 2){
				transform.position = meelee [model].position;
			}

		}

		if (upgradeSelector){

			int upgradeLevel = PlayerPrefs.GetInt ("wu");
			// Level 0 hides the marker at zero scale; level 2 uses upgrades[1].
			if (upgradeLevel > 0){
				transform.localScale = Vector3.one;
				transform.position = upgrades [upgradeLevel-1].position;
			}
			else {
				transform.localScale = Vector3.zero;
			}

		}


	}

}
