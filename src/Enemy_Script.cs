using UnityEngine;
using System;
using System.Collections;
//*
// Enemy Script class has a list of enemies and eagle.
// it defines the speed of enemy on th game screen
// spawns enemies from either side of the screen.
// enemies can hop.
// destroys when the player shoots the enemy or when the enemy prefab goes outside the screen
//*
public class Enemy_Script : MonoBehaviour {
	#region Public_Variables
	// enum enemy type contains the list of enemies that can spawned on to the screen.
	public enum EnemyType { Enemy1 = 0, Enemy2 = 1, Enemy3 = 2, Enemy4 = 3, Bull = 4, Eagle = 5 };
	public EnemyType enemyType;
	// on destroying the enemy, this powerup list are activated and user gets the bullet or super bullet powerup
	public GameObject powerUp;
	public GameObject shieldPickUp;
	public GameObject[] powerUps;
	public AudioClip[] PlayerHitAudio;
	[SerializeField]
	private GameObject deadAnimationPrefab;
	public float min_enemyMove_Speed = 3.5f,
	max_enemyMove_Speed = 5.5f;
	//speed of enemy
	[SerializeField]
	public float enemyMove_Speed  = 1.5f;
	// Eagle speed
	public float min_EagleMove_Speed = 1f, max_EagleMove_Speed = 3f;
	//speed of eagle
	[SerializeField]
	public float EagleMove_Speed = 0.01f;
	public float min_BullMove_Speed = 3f, max_BullMove_Speed = 6f;
	[HideInInspector]
	public float BullMove_Speed = 3f;
	public int maxHealth = 3;
	[HideInInspector]
	public bool canHop = false;
	public int enemyScore = 20;
	public GameObject pfx_Prefab;
	public Transform player;
	public bool absorberJumped;
	public bool isBonus;
	public UI2DSpriteAnimation[] anims;
	public AudioClip myClip,pickUpSound;
	public GameObject dieParticleEffect;
	
	#endregion
	#region Private_Variables
	Vector3 myViewPortPos;
	Camera gameCamera;
	bool moveLeft;
	[HideInInspector]
	public bool canBeDestroyed = false;
	SpriteRenderer spriteRenderer;
	[HideInInspector]
	public bool moveEnemy = false;
	[HideInInspector]
	public bool isThisEnemyOnLeft;
	UISlider healthBar;
	[HideInInspector]
	private int currentHealth = 1;
	private Transform myTransform;
	public int bullTurns;
	public int bullTotalTurns;
	private float bullChargeSpeed = 5f;
	private bool isActive;
	private SceneSetup sceneSetup;
	private PlayerScript playerScript;
	private Animation myAnimation;
	private AlertSystem alertSystem;
	#endregion
	
	public int EnemyHealth {
		get { return currentHealth; }
		set { currentHealth = value; }
	}
	
	void Awake() {
		gameCamera = Camera.main;
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = false; // disable the renderer so that it doesn't flicker onscreen before 
		// the movement position of enemy/eagle corutine gets called.
		player = GameObject.Find("Player").transform;
		healthBar = GetComponentInChildren<UISlider>();
		myTransform = transform;
		canHop = false;
		sceneSetup = GameObject.Find("GameManager").GetComponent<SceneSetup>();
		if (enemyType != EnemyType.Bull && enemyType != EnemyType.Eagle) {
			// Walking enemies keep a fixed rotation so hops and collisions don't tip them over;
			// bulls and eagles are left free to rotate.
			rigidbody2D.fixedAngle = true;
		}
		
		moveEnemy = false;
		// Movement starts half a second after spawn. Until then moveEnemy is false, so bullet hits
		// are ignored and Update does nothing.
		Invoke("ActivateEnemy", 0.5f);
		// Speed limits come from the difficulty row at column 3, so every walking enemy uses that
		// column's values whatever the current phase.
		min_enemyMove_Speed = (float)ConstantsScript.EnemyMinSpeedList[(int)SceneSetup.instance.difficulty][3];
		max_enemyMove_Speed = (float)ConstantsScript.EnemyMaxSpeedList[(int)SceneSetup.instance.difficulty][3];
		min_EagleMove_Speed = (float)ConstantsScript.EagleSpeedList[(int)SceneSetup.instance.difficulty][3];
		playerScript = player.GetComponent<PlayerScript>();
	}
	
	void Start() {
		bullTotalTurns = 6;
		bullTurns = 0;
		gameCamera = Camera.main;
		// Health is reset here, so a maxHealth set before Start takes effect. BulletHit then needs
		// maxHealth hits to kill.
		currentHealth = maxHealth;
		// The viewport position is read once before ActivateEnemy runs, so the spawn side is fixed
		// by where the enemy was placed.
		myViewPortPos = gameCamera.WorldToViewportPoint(transform.position);
		bullChargeSpeed = 4.5f;
		myTransform = transform;
		alertSystem = GameObject.Find("GameManager").GetComponent<AlertSystem>();
	}
	
	public void DestroyMe() {
		switch (enemyType) {
		case Enemy_Script.EnemyType.Bull:
			// bullCount is read in ActivateEnemy to pick the next bull's charge speed, so each
			// killed bull makes later bulls faster.
			SceneSetup.instance.bullCount++;
			isActive = false;
			// Enemies are resumed and the player's bull state is cleared here. A bull removed any
			// other way leaves shooting disabled.
			sceneSetup.SendMessage("ResumeEnemies");
			playerScript.bull_cloth.enabled = false;
			playerScript.playerAnimator.SetBool("Bull", false);
			playerScript.allowShooting = true;
			alertSystem.DisplayScoreAdder(Vector3.zero, enemyScore, false);
			break;
		case Enemy_Script.EnemyType.Eagle:
			// Eagle score and power-ups are handled in GenerateParticle, so the eagle is not
			// scored again below.
			GenerateParticle();
			
			break;
		default:
			Instantiate(dieParticleEffect, myTransform.position + new Vector3(0f, 0.4f, 0f), Quaternion.identity);
			if (isThisEnemyOnLeft) {
				// Only walking enemies change the spawner's per-side counts, so bulls and eagles
				// never free a side slot.
				EnemySpawner_Script.instance.noOfEnemyOnLeft--;
			} else {
				EnemySpawner_Script.instance.noOfEnemyOnRight--;
			}
			break;
		}
		if (!sceneSetup.eagleLevel && enemyType != EnemyType.Eagle) {
			ScoreManager.Score += ScoreManager.Multiplier * enemyScore;
		}
		Destroy(this.gameObject);
	}
	
	// Hit by the bullet from player
	public void BulletHit() {
		// Hits are ignored until the enemy is moving and, for walking enemies, inside the screen.
		// Bulls and eagles never set canBeDestroyed here.
		if (moveEnemy && canBeDestroyed) {
			NGUITools.PlaySound(myClip);
			EnemyHealth--;
			if (EnemyHealth <= 0) {
				DestroyMe();
			} else {
				UpdateHealthBar();
			}
		}
	}
	//hit by super bullet
	public void SuperBulletHit() {
		if (moveEnemy && canBeDestroyed) {
			NGUITools.PlaySound(myClip);
			// A super bullet kills at once whatever health is left, and the health bar is not
			// updated.
			EnemyHealth = 0;
			DestroyMe();
		}
	}
	
	// Update is called once per frame
	void Update() {
		// check if the enemy/eagle is ready to move
		if (moveEnemy) {
			// move enemy and eagle
			if (moveLeft) {
				myTransform.Translate(Vector3.left * enemyMove_Speed * Time.deltaTime);
				
			} else {
				myTransform.Translate(Vector3.right * enemyMove_Speed  * Time.deltaTime);	
			}
			// check if enemy can jump
			if (canHop && Mathf.Abs(Vector2.Distance(player.position, myTransform.position)) > 1 && Mathf.Abs(Vector2.Distance(player.position, myTransform.position)) < 3 && UnityEngine.Random.Range(0, ConstantsScript.EnemyHoppingProbability) == 1) {
				EnemyHop();
			}
			
			myViewPortPos = gameCamera.WorldToViewportPoint(myTransform.position);
			//check if the gameobject is bull or eagle
			if (enemyType == EnemyType.Bull || enemyType == EnemyType.Eagle) {
				// Bulls and eagles are removed only after bullTotalTurns edge turns, never by
				// leaving the screen. A bull counts its turns in ChargeAtPlayer, an eagle here.
				if (bullTurns >= bullTotalTurns) {
					DestroyMe();
				} else {
					//is the gameobject going outside the right boundary of screen
					if (myViewPortPos.x > 1 && !moveLeft && !isBonus) {
						myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);
						moveLeft = true;
						if(enemyType == EnemyType.Eagle) bullTurns++;
						if(enemyType == EnemyType.Bull) {
							// The right-edge branch sets enemyMove_Speed while the left-edge
							// branch sets BullMove_Speed. ChargeAtPlayer then zeroes
							// enemyMove_Speed in both cases.
							enemyMove_Speed = min_BullMove_Speed;
							StartCoroutine("ChargeAtPlayer");
						}
					}
					//is the gameobject going outside the left boundary of screen
					if (myViewPortPos.x < 0 && moveLeft && !isBonus) {
						moveLeft = false;
						myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);
						if(enemyType == EnemyType.Eagle) bullTurns++;
						if(enemyType == EnemyType.Bull) {
							BullMove_Speed = min_BullMove_Speed;
							StartCoroutine("ChargeAtPlayer");
						}
					}
				}
			} else {
				// Check if the game object is inside the screen
				// if so then we can destroy it if it goes outside the screen
				if (myViewPortPos.x <= 1 && myViewPortPos.x >= 0) {
					canBeDestroyed = true;
				}
				// destroy if gameobject goes outside screen
				if (myViewPortPos.x > 1 || myViewPortPos.x < 0) {
					if (canBeDestroyed) {
						DestroyMe();
					}
				}
			}
			
			
		}
	}
	
	public void SetHopTrue() {
		canHop = true;
	}
	
	void Destroy() {
		Destroy(pfx_Prefab);
	}
	
	//enable the enemy.
	//disables the enemy so that it behaves like a physics object.
	//it gains the x and y velocities.
	public void ActivateEnemy() {
		if (enemyType == EnemyType.Bull || (enemyType == EnemyType.Eagle && !sceneSetup.eagleLevel)) {
			NGUITools.PlaySound(myClip);
		}
		
		//taking the time stamp as random seed
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		
		switch (enemyType) {
			case EnemyType.Bull:
				enemyMove_Speed = min_BullMove_Speed;
				// Range with ints excludes the maximum, so bullMaxTurns itself is never picked.
				bullTotalTurns = UnityEngine.Random.Range(ConstantsScript.bullMinTurns, ConstantsScript.bullMaxTurns);
				// The phase index is capped at the last entry (totalPhases - 1) once bullCount
				// reaches it. Each difficulty row holds totalPhases entries.
				bullChargeSpeed = (float) ConstantsScript.bullSpeeds[(int) sceneSetup.difficulty][Mathf.Min(sceneSetup.bullCount, ConstantsScript.totalPhases - 1)];
				enemyScore = ConstantsScript.BullScore;
				break;
			case EnemyType.Eagle:
				enemyMove_Speed = UnityEngine.Random.Range((float) ConstantsScript.EagleSpeedList[(int) SceneSetup.instance.difficulty][sceneSetup.enemySpawnerScript.currentPhase],
                                                   (float) ConstantsScript.EagleSpeedList[(int) SceneSetup.instance.difficulty][sceneSetup.enemySpawnerScript.currentPhase] + 1f);
				if (sceneSetup.eagleLevel) {
					// With 10 eagles caught, the speed is picked from 2.5 to 2.2. Once the lower
					// bound passes the upper, the range gets inverted.
					enemyMove_Speed = UnityEngine.Random.Range(1.5f + sceneSetup._eagleCount * 0.1f, 2f + sceneSetup._eagleCount * 0.02f);
				}
				enemyScore = ConstantsScript.EagleScore;
				break;
			default:
				enemyMove_Speed = UnityEngine.Random.Range(min_enemyMove_Speed, max_enemyMove_Speed);
				break;
		}
		
		spriteRenderer.enabled = true; // enable the renderer to make the enemy appear on screen
		if (enemyType == EnemyType.Bull || enemyType == EnemyType.Eagle) {
			collider2D.enabled = true;
		}
		//check if this gameobject is on the left side of the screen we need to make sure we move it to the right
		if (myViewPortPos.x <= .5) {
			moveLeft = false;
			if (enemyType != EnemyType.Eagle) {
				myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);
			}
		} else if (myViewPortPos.x > .5) {
			moveLeft = true;
			UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
			if (enemyType == EnemyType.Eagle) {
				myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);
			}
		}
		if (enemyType == EnemyType.Bull) {
			StartCoroutine("ChargeAtPlayer");	
		}
		//enable the enemy to move
		moveEnemy = true;
	}
	
	IEnumerator ChargeAtPlayer() {
		bullTurns++;
		anims[1].enabled = false;
		anims[0].enabled = true;
		anims[0].Play();
		enemyMove_Speed = 0;
		// Range(1, 3) gives 1 or 2, so the bull pauses 0.4 or 0.8 seconds before charging.
		yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3) * 0.4f);
		anims[0].enabled = false;
		anims[1].enabled = true;
		anims[1].Play();
		enemyMove_Speed = bullChargeSpeed;
		yield return new WaitForSeconds(0f);
	}
	//handles collisions with the player and the absorber
	void OnTriggerEnter2D(Collider2D otherCollider) {
		// Outside eagle levels, touching the player destroys this enemy without scoring and sends
		// HitMe to the player.
		if (otherCollider.collider2D.tag.Equals("Player")) {
			if (SceneSetup.instance.eagleLevel && enemyType == EnemyType.Eagle) {
				SceneSetup.instance.ResumeMainLevel();
			} else {
				Destroy(gameObject);
				otherCollider.SendMessage("HitMe", true);
			}
		}
		// Each walking enemy hops off the absorber at most once.
		if (otherCollider.CompareTag("Absorber") && !absorberJumped && enemyType != EnemyType.Bull && enemyType != EnemyType.Eagle) {
			absorberJumped = true;
			EnemyHop();
		}
	}
	
	public void UpdateHealthBar() {
		if (currentHealth > 0) {
			// For example, 2 of 3 health gives a bar value of about 0.67.
			healthBar.value = (float)currentHealth / maxHealth;
		} else {
			healthBar.value = 0f;	
		}
	}
	
	public void EnemyHop() {
		canHop = false;
		// The hop goes in the current walking direction and also clears canHop, so an enemy makes
		// at most one random hop.
		rigidbody2D.velocity = new Vector3(moveLeft ? - ConstantsScript.HopDistanceX :ConstantsScript.HopDistanceX, ConstantsScript.HopDistanceY, 0f);
	}
	
	public void GenerateParticle() {
		// paricle for eagle while destroying (explosion)
		GameObject g = Instantiate(deadAnimationPrefab, transform.position, Quaternion.identity) as GameObject;
		// The explosion is parented to the camera so it keeps its place on screen.
		g.transform.parent = Camera.main.transform;
		if (!sceneSetup.eagleLevel) {
			ScoreManager.Score += ScoreManager.Multiplier * enemyScore;
			alertSystem.DisplayScoreAdder(myTransform.position, enemyScore, true);
			if (isBonus) {
				SceneSetup.instance.StartEagleLevel();
			} else {
				// generates a random powerup on the game screen
				if (UnityEngine.Random.Range(0, ConstantsScript.PowerUpProbability[(int) sceneSetup.difficulty]) == 1 && !EnemySpawner_Script.instance.getBull) {
					NGUITools.PlaySound(pickUpSound);
					// Index 0 grants health, 1 grants a shield, and any other index grants super
					// bullets once its tween finishes.
					int i = UnityEngine.Random.Range(0, ConstantsScript.totalPowerUps);
					powerUp = powerUps[i];
					// The tweens are set on the prefab itself, so the instance made below copies
					// these settings.
					powerUp.GetComponent<TweenPosition>().worldSpace = true;
					if (i == 0) {
						powerUp.GetComponent<TweenPosition>().from = Camera.main.ViewportToWorldPoint(new Vector3(.5f, .5f, 0));
						powerUp.GetComponent<TweenPosition>().to = Camera.main.ViewportToWorldPoint(new Vector3(.95f, .95f, 0));
						powerUps[i].GetComponent<TweenPosition>().onFinished.Clear();
						healthScript.instance.IncreaseHealth();
					} else if (i == 1) {
						powerUp.GetComponent<UISprite>().spriteName = "shield_Powerup2";
						powerUp.GetComponent<TweenPosition>().from = Camera.main.ViewportToWorldPoint(new Vector3(.5f, .65f, 0));
						powerUp.GetComponent<TweenPosition>().to = Camera.main.ViewportToWorldPoint(new Vector3(.5f, .5f, 0));
						playerScript.ActivateShield();
					} else {
						powerUp.GetComponent<TweenPosition>().from = myTransform.position;
						powerUp.GetComponent<TweenPosition>().to = Camera.main.ViewportToWorldPoint(new Vector3(.95f, .85f, 0));	
						powerUps[i].GetComponent<TweenPosition>().onFinished.Clear();
						EventDelegate.Add(powerUps[i].GetComponent<TweenPosition>().onFinished, playerScript.ActivateSuperBullets);
					}
					powerUp = Instantiate(powerUps[i], Camera.main.ViewportToWorldPoint(new Vector3(.5f, .65f, 0)), Quaternion.identity) as GameObject;
					powerUp.transform.parent = Camera.main.transform;
				}
			}
		} else {
			ScoreManager.EagleScore++;
		}
	}
}
