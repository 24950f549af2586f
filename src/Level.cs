using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour {

	public static Level manager;

	public List<Transform> journal;
	public List<Transform> targetList;
	public List<Vector3> freeTiles;
	public int enemyCount;

	[Header("New Theme")]
	public bool newCharacterLevel;
	public bool newBank;
	public bool newCity;
	public bool newMine;
	public bool newDesert;

	// blood[0] marks a hit and blood[1] a death; the gates close the way on until the level is clear.
	public Transform[] blood;
	public Transform[] loot;
	public GameObject[] gates;

	void Awake () {
		manager = this;
	}

	public void DropBlood (Vector3 tile, int type) {
		Place (blood [type], tile);
	}

	public void DropLoot (Vector3 tile, int lootType, int amount) {
		for (int i = 0; i < amount; i++) {
			Place (loot [lootType], tile);
		}
	}

	// Copies are kept under the level, so what lies on the ground goes with it.
	void Place (Transform prefab, Vector3 tile) {
		Transform copy = ObjectPool.manager.instantiate (prefab);
		copy.parent = transform;
		copy.position = tile;
	}

	public IEnumerator OpenGates () {
		yield return new WaitForSeconds (0.5f);
		foreach (GameObject gate in gates) {
			gate.SetActive (false);
		}
	}
}
