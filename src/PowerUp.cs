/*
 * Power-up that freezes the game while it is shown and, through its public methods, grants a
 * shield, health or super bullets to the player object found by name. Start turns on the glow and
 * block objects and sets time scale to 0. DeactivateBlocker hides them and restores time scale to
 * 1 only when SceneSetup is not paused.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	public PowerUpType myType;
	PlayerScript playerScript;
	
	public GameObject _glow;
	public GameObject _block;
	
	// Use this for initialization
	void Start () {
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		ActivateBlocker();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ActivateShield()
	{
		playerScript.shieldActive = false;
		playerScript.ActivateShield();
	}
	
	public void IncreaseHealth()
	{
		healthScript.instance.IncreaseHealth();
	}
	
	public void ActivateSuperBullets()
	{
		playerScript.ActivateSuperBullets();
	}
	
	//Enable blocker
	public void ActivateBlocker(){
		if(_glow!=null)
			_glow.SetActive(true);
		
		if(_block!=null)
			_block.SetActive(true);
			
		Time.timeScale = 0;
	}
	
	//Disable blocker
	public void DeactivateBlocker(){
		if(_glow!=null)
			_glow.SetActive(false);
		
		if(_block!=null)
			_block.SetActive(false);
			
		if(!SceneSetup.instance._paused)
			Time.timeScale = 1;
	}
}
