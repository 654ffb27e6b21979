/*
 * Runs one enemy object in one of three modes picked by two inspector flags: a plain absorber that
 * swaps its sprite on each hit, a roller that turns on patch children on each hit, and a special
 * roller that shrinks on each hit. Awake sets health from ConstantsScript, and Start sets scale
 * and speed and hides the patches. Rollers stay still until ActivateRoller picks a side and sets
 * isActive, after which Update moves and spins them. Every death, whether from hits or from
 * reaching the exit point, goes through DestroyMe.
 */
using UnityEngine;

public class AbsorberScript : MonoBehaviour {

	int maxHealth = 6;
	int currentHealth;
	int patchesCount = 3;
	public bool isRoller;
	public bool isSpecialRoller;
	
	[HideInInspector]private int rotationSpeed;
	[HideInInspector]private float speed;
	[HideInInspector]public bool isRightSide;
	GameObject[] patches;
	bool isActive = false;
	AudioSource myAudio;
	public AudioClip myClip;
	Transform myTransform;
	Vector3 myViewPortPos;
	AlertSystem alertSystem;

	void Awake(){

		// Stops physics from turning the body, so the only rotation is the spin that Update
		// applies to the transform.
		rigidbody2D.fixedAngle = true;
		
		if(isSpecialRoller)
		{
			// Start with a higher health for boss roller
			maxHealth = ConstantsScript.specialRollerHealth;
		}
		else{
			maxHealth = ConstantsScript.absorberHealth;
		}
		currentHealth = maxHealth;
		patches = new GameObject[patchesCount];
		
		myAudio = GetComponent<AudioSource>();
		myTransform = transform;
	}

	void Start () {
		
		enemyScore = ConstantsScript.AbsorberScore;
		
		if(isSpecialRoller){

			transform.localScale = new Vector3(5, 5, 5);
			// The speed comes from SceneSetup.instance.rollerCount, which must be 0 to 4 because
			// rollerSpeeds has five entries.
			speed = ConstantsScript.rollerSpeeds[SceneSetup.instance.rollerCount];
			for(int i=0; i<patchesCount; i++){
				patches[i] = transform.Find("Patch_"+i).gameObject;
				patches[i].SetActive(false);
			}
		} else if(isRoller){
			
			transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			speed = 300;

			for(int i=0; i<patchesCount; i++){
				patches[i] = transform.Find("Patch_"+i).gameObject;
				patches[i].SetActive(false);
			}

		}

		myTransform = transform;
		// Requires an object named GameManager with an AlertSystem, which DestroyMe uses for the
		// score popup.
		alertSystem = GameObject.Find("GameManager").GetComponent<AlertSystem>();
	}

	public void BulletHit(int amount){

		if(isSpecialRoller)
		{
			// A special roller shrinks by 0.5 on each hit it survives. With 6 health the scale
			// goes from 5 down to 2.5, and the sixth hit destroys it.
			currentHealth--;
			if(currentHealth > 0)
			{
				transform.localScale -= new Vector3(0.5f,0.5f,0.5f);
			}
			else
			{
				DestroyMe();
			}
		}
		
		else if(isRoller){
			currentHealth--;
			// A normal roller gets absorberHealth (4). Hits one to three leave health at 3, 2 and
			// 1, which enables patch indices 0, 1 and 2. The fourth hit destroys it.
			if(currentHealth > 0)
				patches[maxHealth - currentHealth - 1].SetActive(true);
			else if(currentHealth <= 0){
				DestroyMe();
			}
		}
		else
		{
			// The sprite suffix is the number of hits taken. With health 4, hits one to three
			// select suffixes 1, 2 and 3, and the fourth hit destroys the absorber.
			currentHealth --;
		
			// change the sprite
			if(currentHealth > 0)
				GetComponent<UISprite>().spriteName = ConstantsScript.absorberFamilySpriteName + (maxHealth - currentHealth).ToString();
			else
			{
				DestroyMe();
			}
		}
	}

	void Update () {

		// This runs every frame, even before activation, so the exit checks below always use this
		// frame's viewport position.
		myViewPortPos = Camera.main.WorldToViewportPoint(myTransform.position);

		if(isActive)
		{
			if(isSpecialRoller){
				if(isRightSide){
					myTransform.localPosition -= Vector3.right * speed * Time.deltaTime;
					// A special roller leaves at the screen centre (viewport x 0.5), not at the
					// far edge like a normal roller.
					if(myViewPortPos.x < 0.5f)
					{
						// Destroy just this object
						DestroyMe();
					}
				}
				else{
					myTransform.localPosition += Vector3.right * speed * Time.deltaTime;
					if(myViewPortPos.x > 0.5f)
					{
						DestroyMe();
					}
				}

				// A special roller spins at twice the normal roller's rate.
				myTransform.Rotate(0, 0, 2*rotationSpeed*Time.deltaTime);
			}
			else if(isRoller){
				if(isRightSide){
					myTransform.localPosition -= Vector3.right * speed * Time.deltaTime;
					if(myViewPortPos.x < 0)
						DestroyMe();
				}
				else{
					myTransform.localPosition += Vector3.right * speed * Time.deltaTime;
					if(myViewPortPos.x > 1)
						DestroyMe();
				}

				myTransform.Rotate(0, 0, rotationSpeed*Time.deltaTime);
			}
		}
	}
	
	void ActivateRoller(int rand_pos)
	{	
		// This is the only place the collider is enabled, so bullet and player contacts start at
		// activation.
		collider2D.enabled = true;
		// A value of 0 puts the roller on the right, moving left with a spin of +100. Any other
		// value puts it on the left with a spin of -100.
		if(rand_pos == 0)
		{
			rotationSpeed = 100;
			isRightSide = true;
		}
		else{
			rotationSpeed = -100;
			isRightSide = false;
		}
		isActive = true;
	}

	void OnCollisionEnter2D(Collision2D col){
		// Only the roller modes hurt the player on contact.
		if(isRoller || isSpecialRoller){
			if(col.gameObject.CompareTag("Player")){
				col.gameObject.SendMessage("HitMe", true);
			}
		}
	}
	
	[SerializeField]private int enemyScore;
	public GameObject rollerParticleEffect;

	public void DestroyMe(){

		rollerParticleEffect = Instantiate(rollerParticleEffect, myTransform.position, Quaternion.identity) as GameObject;
		
		// For example, a multiplier of 2 adds 200, because Start sets enemyScore to AbsorberScore
		// (100) and replaces the serialized value.
		ScoreManager.Score += ScoreManager.Multiplier * enemyScore;
		alertSystem.DisplayScoreAdder(myTransform.position, enemyScore, true);

		if(isSpecialRoller)
		{
			// Leaving at the exit point also reaches this line, so it scores too and lowers the
			// special-roller count.
			SceneSetup.instance.specialRollersLeft--;
		}
		Destroy(gameObject);
	}
}
