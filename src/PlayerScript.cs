/*
 * Drives the player character: it reads touches and the Space key to jump or fire, spawns twin
 * bullets, applies hits, shields and super bullets, and runs the warning sequences for special
 * enemies. SceneSetup gates all input through its static StartGame and canPlay flags and calls
 * Reset for each new game. The tutorial in SceneSetup polls jumpComplete and shootComplete, which
 * Jump and Player_Shoot set. No shot fires while allowShooting is false, and during the tutorial
 * none fires until shootTutorial is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Player script.
/// </summary>
public class PlayerScript : MonoBehaviour {
	
	public GameObject[] bullet_Prefabs;

	//tutorial variables
	public bool jumpComplete,shootComplete,allowShooting;
	public bool shootTutorial;
	
	public SpriteRenderer bull_cloth;
	public TweenAlpha bullWarning;
	/// <summary>
	/// HitMe returns at once while this is set, so every hit is ignored.
	/// </summary>
	public bool shieldActive;
	
	/// <summary>
	/// While true, Player_Shoot fires the second prefab and spends the ScoreManager.SuperBullets
	/// count.
	/// </summary>
	public bool superBullets;
	public GameObject SuperBulletsItem;
	
	private GameObject bullet;
	private Transform bulletLB_SP,bulletRB_SP;
	private EnemySpawner_Script enemySpawnerScript;
	private Camera mainCamera;
    private Vector3 originalPos;
	private UI2DSpriteAnimation myAnimation;
	private GameObject shield;
	private GameObject go;
	
	//effects
	public GameObject shootParticleEffect;
	
	//Animation
	public Animator playerAnimator;
	
	//audio
	public AudioClip[] playerHitAudio;
	public AudioClip shotAudio;
    
	//Intialize
	void Awake () {
	   //Setup player for animation
        playerAnimator = this.gameObject.GetComponent<Animator>();
        playerAnimator.SetBool("shoot", false);
		
		//Setup custom stuff
		enemySpawnerScript = GameObject.Find("GameManager").GetComponent<EnemySpawner_Script>();
		bulletLB_SP = transform.Find("Bullet_SpawnPoints/L_SP");
		bulletRB_SP = transform.Find("Bullet_SpawnPoints/R_SP");
        mainCamera = Camera.main;
		// Gives the spawner the player's starting height as a viewport fraction, 0 at the bottom
		// edge and 1 at the top.
		enemySpawnerScript.spawnYPos = mainCamera.WorldToViewportPoint(transform.position).y;
        // Saved so Reset can put the player back here.
        originalPos = transform.position;
		bull_cloth = transform.FindChild("bull_cloth").GetComponent<SpriteRenderer>();
		myAnimation = this.GetComponent<UI2DSpriteAnimation>();
		
		shield = transform.FindChild("Shield").gameObject;
	}
	
	//Take inputs and play state differences
	void Update () {
		if(SceneSetup.StartGame)
		{
			if(SceneSetup.canPlay)
			{
				Touch[] touches = Input.touches;
				
				foreach(Touch touch in touches)
				{
					//Handle Mobile Touches
					if(touch.phase == TouchPhase.Began)
					{
						// Touch y is measured from the bottom, so touches in the top 18% of the
						// screen are ignored; on a 1000-pixel-high screen only touches below y =
						// 820 count.
						if(touch.position.y < Screen.height-0.18f*Screen.height)
						{
							// The left half jumps and the right half shoots, subject to the
							// tutorial and allowShooting checks.
							if(touch.position.x < Screen.width*0.5f)
							{
								Jump();
							}
							else
							{
								if(!SceneSetup.instance.isPlayingTutorial || shootTutorial)
								{
									if(allowShooting)//<----shooting disabled for bull pass and eagle pass
                                    {
                                        Player_Shoot();
                                    }
								}
							}
						}
					}
				}

                //Handle Editor Keystrokes
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // Space also jumps; it is checked once per frame, outside the touch loop.
                    Jump();
                }
			}
		}
	}
	
	public void Button_Jump()
	{
		Jump();	
	}
	/// <summary>
	/// Shoot button path, with the same tutorial and allowShooting checks as a right-half touch.
	/// </summary>
	public void Button_Shoot()
	{
		if(!SceneSetup.instance.isPlayingTutorial || shootTutorial)
		{
			if(allowShooting)
            {
                Player_Shoot();
            }
		}
	}
	
	
	/// <summary>
	/// Shooting is disabled before the warning starts. The coroutine is started by name so that
	/// Reset can stop it with StopCoroutine.
	/// </summary>
	public void Bull_Oncoming()
	{
		allowShooting = false;
		StartCoroutine("Bull_Warning");
	}
	
	/// <summary>
	/// Marks the shield active on the Shield component, the player and the spawner, and fills its
	/// slider; Reset clears the component and the player flag.
	/// </summary>
	public void ActivateShield()
	{	
		shield.SetActive(true);
		shield.GetComponent<Shield>().isActive = true;
		shield.GetComponent<Shield>().mySlider.value = 1;
		shieldActive = true;
		enemySpawnerScript.shieldActive = true;
	}
	
	public void ActivateSuperBullets()
	{
		// Loads the full count into ScoreManager, whose setter also updates the label.
		ScoreManager.SuperBullets = ConstantsScript.maxSuperBullets;
		superBullets = true;
		SuperBulletsItem.SetActive(true);
	}
	
	public void DeActivateSuperBullets()
	{
		superBullets = false;
		ScoreManager.SuperBullets = 0;
		SuperBulletsItem.SetActive(false);
	}
	
	/// <summary>
	/// Flashes the warning twice, and each phase waits twice the tween duration. With a duration of
	/// 0.5 s, the player switches to the cloth animation after 1 s and the sprite hides after 2 s.
	/// Shooting stays off throughout.
	/// </summary>
	IEnumerator Bull_Warning()
	{
		allowShooting = false;
		bullWarning.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		bullWarning.Play();
		yield return new WaitForSeconds(bullWarning.duration*2);
		playerAnimator.SetBool("Bull",true);
		playerAnimator.Play("Base_Layer.player_cloth",0,0);
		bullWarning.Play();
		yield return new WaitForSeconds(bullWarning.duration*2);
		bullWarning.gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	/// <summary>
	/// Runs the same two-phase warning without the cloth animation, then turns on the eagle level
	/// and allows shots again.
	/// </summary>
	IEnumerator Eagle_Warning()
	{
		allowShooting = false;
		bullWarning.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		bullWarning.Play();
		yield return new WaitForSeconds(bullWarning.duration*2);
		bullWarning.Play();
		yield return new WaitForSeconds(bullWarning.duration*2);
		bullWarning.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		SceneSetup.instance.eagleLevel = true;
		allowShooting = true;
	}
	
	/// <summary>
	/// Picks the prefab, then spawns one bullet at each side spawn point.
	/// </summary>
	void Player_Shoot()
	{
		playerAnimator.Play("Base_Layer.Player_Shoot",0,0);
		if(superBullets)
		{
			if(ScoreManager.SuperBullets > 0)
			{
				bullet = bullet_Prefabs[1];
				// Each shot fires two bullets and spends 2. Starting from 3, the first shot leaves
				// 1 and the second leaves -1, which switches super bullets off after that shot.
				ScoreManager.SuperBullets-=2;
				if(ScoreManager.SuperBullets <= 0)
					DeActivateSuperBullets();
			}
			else
			{
				// The flag is still set but the count is empty, so a normal bullet fires and the
				// mode is switched off.
				bullet = bullet_Prefabs[0];
				DeActivateSuperBullets();
			}
		}
		else
			bullet = bullet_Prefabs[0];
		go = Instantiate(bullet,bulletLB_SP.position,Quaternion.identity) as GameObject;
		NGUITools.PlaySound(shotAudio);
		// Parenting to the camera lets SceneSetup.ResetGame clear all live bullets by destroying
		// the camera's children.
		go.transform.parent = this.mainCamera.transform;
		// Reparenting keeps world scale, so local scale is set back to the prefab's own value
		// under the camera.
		go.transform.localScale = bullet.transform.localScale;
		
		go = Instantiate(bullet,bulletRB_SP.position,Quaternion.identity) as GameObject;
		NGUITools.PlaySound(shotAudio);
		go.transform.parent = mainCamera.transform;
		go.transform.localScale = bullet.transform.localScale;
		
		shootComplete = true;
	}
	
	/// <summary>
	/// Jump this instance.
	/// </summary>
	void Jump() { 
		// Jumps only when vertical speed is exactly zero, so a second tap in mid-air does nothing.
		if (rigidbody2D.velocity.y == 0)
		{

			jumpComplete = true;
			// The jump animation is skipped while the Bull animator flag is on, so the cloth
			// animation keeps playing.
			if(!playerAnimator.GetBool("Bull"))
				playerAnimator.Play("Base_Layer.Player_Jump",0,0);
			// Velocity is set directly rather than adding force, so every jump starts at the same
			// 6 units per second upward.
			rigidbody2D.velocity = new Vector3(0.0f, 6.0f, 0.0f);
		
		}
		
	}
	
	/// <summary>
	/// If player hit by bullet call this function to decrement health and destroy player if needed.
	/// </summary>
	public void HitMe(bool killMe){
		if(shieldActive)
			return;
        // Random.Range with integer bounds excludes the upper bound, so only the first two clips
        // can be picked.
        NGUITools.PlaySound(playerHitAudio[Random.Range(0, 2)]);
        Handheld.Vibrate();
        SceneSetup.instance.playerHitBGEffect();
		
        // killMe ends the game at once; otherwise one unit of health is removed.
        if (killMe){
            SceneSetup.instance.gameIsOver();
        }
        else
			healthScript.instance.decreaseHealth();
	}
	
    /// <summary>
    /// /// Reset player to start position.
    /// </summary>
    public void Reset(){
        transform.position = originalPos;
        // Sleep halts the body so leftover jump velocity does not carry into the new game.
        rigidbody2D.Sleep();

		// Stopping by name works because both coroutines are started by name.
		StopCoroutine("Bull_Warning");
		StopCoroutine("Eagle_Warning");
		allowShooting = true;
		bullWarning.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		bull_cloth.enabled = false;
		shield.GetComponent<Shield>().isActive = false;
		shieldActive = false;
		shield.SetActive(false);
		// This also zeroes ScoreManager.SuperBullets and hides the item.
		DeActivateSuperBullets();
		playerAnimator.SetBool("Bull",false);
    }
}
