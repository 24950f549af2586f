/*
 * Drives a tile-based enemy that registers itself with the level, then on a fixed timer checks
 * whether the player shares its row or column within weapon range, turns its mesh toward them and
 * attacks. An attack plays animation and sounds, flies a pooled bullet for gun users, flashes a
 * muzzle effect, and scans outward one tile at a time, hitting whatever registered targets stand
 * on the first occupied tile. Rotate stores shootDirection, which MoveBullet and Attack then read,
 * so the direction codes 1 to 4 (right, left, front, back) must agree across all methods.
 * TakeDamage pauses attacks and calls Die at zero life, which unregisters the enemy and may open
 * the gates.
 */
using UnityEngine;
using System.Collections;

public class Dueller : MonoBehaviour
{
	Level level;
	Transform mesh;
	Transform bang;
	GameObject hat;
	Animator anim;
	/// <summary>
	/// Filled in Start from weaponRange; hitSound stays null for the pistol profile and is passed
	/// on to Player.Hit as is.
	/// </summary>
	string attackSound, hitSound, ricochetSound;
	bool hasHat = true;
	[Header ("Atributos de vida")]
	public int lifeCount = 1;
	[Header ("Atributos de movimentação")]
	int sharpMoveOdds = 3;
	int movementSpeed = 5;
	int rotationSpeed = 10;
	float movementInterval = 1.0f;
	/// <summary>
	/// Target Euler angle that Rotate turns the mesh toward.
	/// </summary>
	Vector3 rotation = new Vector3 (0, 180f, 0);
	/// <summary>
	/// Left is +x and right is -x, matching targetAlignment: code 1 (right) means the player has
	/// the smaller x.
	/// </summary>
	Vector3 moveLeft = new Vector3 (1f, 0, 0);
	Vector3 moveRight = new Vector3 (-1f, 0, 0);
	Vector3 moveFront = new Vector3 (0, 0, -1f);
	Vector3 moveBack = new Vector3 (0, 0, 1f);
	Vector3 rotateLeft = new Vector3 (0, 90f, 0);
	Vector3 rotateRight = new Vector3 (0, -90f, 0);
	Vector3 rotateFront = new Vector3 (0, 180, 0);
	Vector3 rotateBack = new Vector3 (0, 0, 0);
	[Header ("Atributos de arma")]
	bool canAttack = true;
	public int weaponRange = 4;
	public float fireRate = 1f;
	public int bulletPower = 1;
	bool hasBullet = true;
	bool sharpMoves = true;
	/// <summary>
	/// Sideways offset of the bullet's end point; MoveBullet sets its sign per direction.
	/// </summary>
	Vector3 bulletVariation = new Vector3 (0.3f, 0, 0.3f);
	float bulletSpeed = 20f;
	[Header ("Atributos de loot")]
	public int lootType = 0;

	Vector3 lastEnemyTile;
	public Vector3 currentEnemyTile;
	Vector3 nextMoveDirection;
	Vector3 nextRotation;
	/// <summary>
	/// Direction code from Rotate: 1 right, 2 left, 3 front, 4 back, 0 none.
	/// </summary>
	int shootDirection;
	Transform bullet;
	Player player;

	public int timesOnSameTile = 0;
	public bool readyToShoot = false;
	Vector3 positionToMove;
	float differenceX, differenceZ;

	int sharpChance, bulletNumber;
	Transform activeBullet;
	Vector3 finalBulletPosition, damageArea;
	/// <summary>
	/// Counts targets struck on the current scan step; reset before Attack stops scanning.
	/// </summary>
	int hits = 0;
	/// <summary>
	/// Index of the muzzle flash child shown last; Bang cycles it.
	/// </summary>
	int nextBang;
	GameObject shownBang;

	void Start ()
	{
		Level.manager.enemyCount += 1;
		Level.manager.targetList.Add (transform);
		player = Player.controller;
		mesh = transform.GetChild (0);
		bang = transform.GetChild (1);
		// Hat lookup assumes a fixed child depth under the mesh.
		hat = mesh.GetChild (0).GetChild (0).GetChild (0).GetChild (0).gameObject;
		anim = mesh.GetChild (0).GetComponent<Animator> ();
		level = Level.manager;
		// Only ranges 1 and 4 get a profile; any other value keeps the field defaults and leaves
		// the sound names unset.
		switch (weaponRange) {
		case 1:
			hasBullet = false;
			sharpMoveOdds = 7;
			fireRate = 0.59f;
			movementInterval = Random.Range (0.6f, 0.7f);
			attackSound = "knifeSwing";
			hitSound = "stab";
			ricochetSound = "ricochetBladeMelee";
			break;
		case 4:
			sharpMoveOdds = 4;
			fireRate = 0.6f;
			movementInterval = Random.Range (0.65f, 0.8f);
			int randomPistol = Random.Range (0, 3);
			if (randomPistol == 0) {
				attackSound = "pistol03";
			} else if (randomPistol == 1) {
				attackSound = "pistol04";
			} else {
				attackSound = "pistol05";
			}
			hitSound = null;
			ricochetSound = "ricochet";
			break;
		}
		// Spawn rotation moves onto the mesh and the root is zeroed, so the bullet and bang
		// children are laid out in world axes.
		mesh.localEulerAngles = transform.eulerAngles;
		transform.eulerAngles = Vector3.zero;
		currentEnemyTile = transform.position;
		lastEnemyTile = currentEnemyTile;
		bang.rotation = Quaternion.Euler (Vector3.zero);
		if (hasBullet) {			
			bullet = ObjectPool.manager.instantiate (ObjectPool.manager.bullet);			
			bullet.parent = transform;
			bullet.localPosition = Vector3.zero;			
		}	
		// First check runs one interval after Start, then repeats at that interval.
		InvokeRepeating ("CalculateAttack", movementInterval, movementInterval);		
	}

	void CalculateAttack ()
	{
		Debug.Log ("Calculating!");
		int direction = targetAlignment ();
		// Rotate is started before Attack so shootDirection is already set when Attack reads it;
		// the coroutine runs synchronously up to its first yield.
		if (isTargetOnRange () != 0) {
			StartCoroutine (Rotate (newRotation (direction), direction));
			StartCoroutine (Attack (0));
		} 
	}	

	Vector3 newRotation (int direction)
	{
		if (direction == 1) {
			return rotateRight;			
		}
		if (direction == 2) {
			return rotateLeft;			
		}
		if (direction == 3) {
			return rotateFront;			
		}
		if (direction == 4) {
			return rotateBack;
		}
		return (Vector3.zero);
	}

	void OnDrawGizmos ()
	{
		if (readyToShoot) {
			Gizmos.color = Color.red;
			Gizmos.DrawSphere (transform.position + new Vector3 (0, 0.25f, 0), 0.25f);
		}
	}

	/// <summary>
	/// When paused or dead nothing changes, including shootDirection. Turn speed is rotationSpeed *
	/// 500 = 5000 degrees per second, so a 90 degree turn takes about one frame.
	/// </summary>
	IEnumerator Rotate (Vector3 newRotation, int shootDir = 0, bool move = false)
	{
		if (!Game.manager.isPaused && lifeCount > 0) {
			rotation = newRotation;
			shootDirection = shootDir;
			while (mesh.transform.rotation != Quaternion.Euler (rotation)) {
				yield return 0;
				mesh.transform.rotation = Quaternion.RotateTowards (mesh.transform.rotation, Quaternion.Euler (rotation), rotationSpeed * 500 * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Example: enemy at (2,0,5), player at (2,0,1): same x, enemy z larger, so 3 (front). On the
	/// same tile it returns 4.
	/// </summary>
	int targetAlignment ()
	{
		if (currentEnemyTile.x == player.currentPlayerTile.x) {
			if (currentEnemyTile.z > player.currentPlayerTile.z) {
				//frente
				return 3;
			}
			return 4; //costas
		}
		if (currentEnemyTile.z == player.currentPlayerTile.z) {
			if (currentEnemyTile.x > player.currentPlayerTile.x) {
				//direita
				return 1;
			}
			return 2;//esquerda

		}
		return 0;
	}

	/// <summary>
	/// Returns 1 for a row hit, 2 for a column hit, 0 otherwise. Example: range 4, enemy x 6,
	/// player x 2, same z: distance 4, so 1.
	/// </summary>
	int isTargetOnRange ()
	{			
		Vector3 distanceToTarget;
		distanceToTarget.x = Mathf.Abs (currentEnemyTile.x - player.currentPlayerTile.x);
		distanceToTarget.z = Mathf.Abs (currentEnemyTile.z - player.currentPlayerTile.z);
		if (targetAlignment () == 1 || targetAlignment () == 2) {//alinhado a esquerda ou a direita
			if (distanceToTarget.x <= weaponRange) {							
				//ATACAR NA LINHA DIREITA OU ESQUERDA
				return 1;
			}
		} else if (targetAlignment () == 3 || targetAlignment () == 4) {//alinhado em frente ou atras
			if (distanceToTarget.z <= weaponRange) {							
				//ATACAR NA LINHA DE FRENTE OU TRAS				
				return 2;
			}
		}
		return 0; //não há alvo pra atirar
	}

	/// <summary>
	/// Compares x before z, so a player off both axes is aimed at sideways; the attack follows
	/// after fireRate seconds.
	/// </summary>
	void AimTo ()
	{

		if (currentEnemyTile.x < player.currentPlayerTile.x) {
			StartCoroutine (Rotate (rotateLeft, 2, false));
		} else if (currentEnemyTile.x > player.currentPlayerTile.x) {
			StartCoroutine (Rotate (rotateRight, 1, false));
		} else if (currentEnemyTile.z > player.currentPlayerTile.z) {
			StartCoroutine (Rotate (new Vector3 (0, -180, 0), 3, false));
		} else {
			StartCoroutine (Rotate (rotateBack, 4, false));
		}
		if (player.lifeCount > 0) {
			StartCoroutine (Attack (fireRate)); 
		}
	}

	/// <summary>
	/// End point is weaponRange units along the facing plus the 0.3 side offset. Example: direction
	/// 3 from (2,0,5) with range 4 ends at (2.3,0,1).
	/// </summary>
	IEnumerator MoveBullet (int bulletNumber = 0)
	{
		activeBullet = bullet;
		activeBullet.gameObject.SetActive (true);
		activeBullet.position = currentEnemyTile;
		if (shootDirection == 3) {
			bulletVariation.x = 0.3f;
			finalBulletPosition = currentEnemyTile + moveFront * weaponRange + new Vector3 (bulletVariation.x, 0, 0);
			activeBullet.rotation = Quaternion.Euler (rotateFront);
		}
		if (shootDirection == 4) {
			bulletVariation.x = -0.3f;
			finalBulletPosition = currentEnemyTile + moveBack * weaponRange + new Vector3 (bulletVariation.x, 0, 0);
			activeBullet.rotation = Quaternion.Euler (rotateBack);
		}
		if (shootDirection == 1) {
			bulletVariation.z = 0.3f;
			finalBulletPosition = currentEnemyTile + moveRight * weaponRange + new Vector3 (0, 0, bulletVariation.z);
			activeBullet.rotation = Quaternion.Euler (rotateRight);
		}
		if (shootDirection == 2) {
			bulletVariation.z = -0.3f;
			finalBulletPosition = currentEnemyTile + moveLeft * weaponRange + new Vector3 (0, 0, bulletVariation.z);
			activeBullet.rotation = Quaternion.Euler (rotateLeft);
		}

		// At 20 units per second a 4 unit flight lasts about 0.2 s; MoveTowards lands exactly on
		// the end point, so the loop ends.
		while (activeBullet.position != finalBulletPosition) {
			yield return 0;
			activeBullet.position = Vector3.MoveTowards (activeBullet.position, finalBulletPosition, bulletSpeed * Time.deltaTime);
		}
		// Parks the pooled bullet hidden at the origin until the next shot.
		activeBullet.gameObject.SetActive (false);
		activeBullet.position = Vector3.zero;
	}

	IEnumerator Attack (float delay = 0)
	{
		Debug.Log ("Tentando atacar em " + delay, gameObject);
		yield return new WaitForSeconds (delay);
		// Conditions are checked after the delay, so a hit or death during the wait cancels the
		// shot.
		if (lifeCount > 0 && Player.controller.lifeCount > 0 && canAttack) {			
			GameEvents.manager.StartShooting ();
			anim.SetTrigger ("attack");
			Audio.manager.Play (attackSound);

			switch (weaponRange) {
			case 1:
				Audio.manager.Play ("knife");
				break;
			case 4:					
				Audio.manager.Play ("enemyPistol");
				break;			
			case 6:
				Audio.manager.Play ("enemyPistol");
				break;			
			}		
			if (hasBullet) {
				StartCoroutine (MoveBullet (0));				
			}
			StartCoroutine (Bang ());
			var targetList = Level.manager.targetList;
			// Each step waits 0.05 s, i.e. 20 tiles per second, keeping damage in step with the
			// visible bullet.
			for (int bulletPosition = 1; bulletPosition <= weaponRange; bulletPosition++) {
				yield return new WaitForSeconds (0.05f);


				// Every registered target is tested, including other enemies added to the list in
				// their Start.
				for (int targetNumber = 0; targetNumber < targetList.Count; targetNumber++) {
					var target = targetList [targetNumber];
					if (shootDirection == 4) {
						damageArea = new Vector3 (currentEnemyTile.x, 0, (currentEnemyTile.z + bulletPosition));
					} else if (shootDirection == 3) {
						damageArea = new Vector3 (currentEnemyTile.x, 0, (currentEnemyTile.z - bulletPosition));				
					} else if (shootDirection == 1) {
						damageArea = new Vector3 (currentEnemyTile.x - bulletPosition, 0, currentEnemyTile.z);
					} else if (shootDirection == 2) {
						damageArea = new Vector3 (currentEnemyTile.x + bulletPosition, 0, currentEnemyTile.z);	
					}

					// Hit box is a 1 by 1 square centered on the scanned tile.
					Vector3 damageAreaMax = damageArea + new Vector3 (0.5f, 0, 0.5f);
					Vector3 damageAreaMin = damageArea - new Vector3 (0.5f, 0, 0.5f);

					if (target.position.x <= damageAreaMax.x) {					
						if (target.position.x >= damageAreaMin.x) {										
							if (target.position.z <= damageAreaMax.z) {										
								if (target.position.z >= damageAreaMin.z) {									
									if (hasBullet) {					
										bullet.gameObject.SetActive (false);									
									}								
									Player.controller.Hit (target, transform, bulletPower, hitSound, ricochetSound, weaponRange);
									hits++;									
								}
							}
						}
					}				
				}
				// All targets on the first occupied tile are hit, then the scan stops there.
				if (hits > 0) {					
					hits = 0;
					break;
				}
			}			
		}
	}

	/// <summary>
	/// Each hit drops blood and suspends attacks for one movement interval through EnableAttack.
	/// </summary>
	public void TakeDamage (int damageAmount)
	{		
		Level.manager.DropBlood (currentEnemyTile, 0);
		canAttack = false;
		Invoke ("EnableAttack", movementInterval);
		if (lifeCount > 0) {			
			lifeCount -= damageAmount;
		}
		if (lifeCount <= 0) {
			Audio.manager.Play ("death");
			Die ();
		} else {
			Audio.manager.Play ("manHit");
		}
		if (hasHat) {
			hat.SetActive (false);		
		}
	}

	void EnableAttack ()
	{
		canAttack = true;
	}

	void Die ()
	{
		lifeCount = 0;
		anim.SetTrigger ("fall");
		level.targetList.Remove (transform);
		level.freeTiles.Add (currentEnemyTile);
		level.enemyCount -= 1;		
		level.DropLoot (currentEnemyTile, lootType, 3);
		level.DropBlood (currentEnemyTile, 1);
		Stats.manager.killedBandits++;
		if (level.enemyCount <= 0) {
			StartCoroutine (level.OpenGates ());
		}
		if (Game.manager.isOnSecondChance) {
			Stats.manager.killedBanditsOnSecondChance++;
			// The achievement unlocks on exactly the third kill made during a second chance.
			if (Stats.manager.killedBanditsOnSecondChance == 3) {
				Achievements.Unlock ("ACHIEVEMENT_ID_PLACEHOLDER", 100);
			}
		}

	}

	/// <summary>
	/// Cycles through the bang children: with 3 children nextBang goes 0, 1, 2, 0, so the first
	/// shot shows child 1. The previous flash is hidden first in case it is still visible, and each
	/// flash lasts 0.25 s.
	/// </summary>
	IEnumerator Bang ()
	{	
		if (shownBang != null) {
			shownBang.SetActive (false);
		}
		if (nextBang < bang.childCount - 1) {
			nextBang++;
		} else {
			nextBang = 0;
		}
		shownBang = bang.GetChild (nextBang).gameObject;
		shownBang.SetActive (true);
		yield return new WaitForSeconds (0.25f);
		shownBang.SetActive (false);
	}
}
