/*
 * Runs the main menu panel. Awake finds the header, clouds, fader and the sibling gameplay panel;
 * Start loops two clouds with tweens that restart on finish and starts an eagle-spawning
 * coroutine. Difficulty buttons store the choice on SceneSetup, ask the fader to fade out with the
 * name StartGame and hide this panel. StartTheGame opens the tutorial while the TutorialPlayed
 * preference is 0, otherwise the gameplay panel. The leaderboard handlers hide or show the banner
 * through GenericAdManager and tween background figures to and from their leaderboard positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	public GameObject settingsContainer, introEagle,introBull,introHay;
	[SerializeField] private UIToggle sfx, music;
	private Animator mainMenuAnimator;
	private FaderPanel faderPanelScript;
	private GameObject gamePlayPanel, DifficultyMenu, cloud1, cloud2, gameTitle;
	public Transform introEagleSpawnPos1, introEagleSpawnPos2;
	public Transform introHaySpawnPos1, introHaySpawnPos2, headerPosition;
	public GameObject bgEnemies, introPlayer;
	public Transform EnemyBGOrignalPos,IntroPlayerOrignalPos, EnemyBGLeaderBoardPos,IntroPlayerLeaderBoardPos;

	/// <summary>
	/// Only x is used; each cloud keeps its own y and z, so clouds slide horizontally from x=200 to
	/// x=-200.
	/// </summary>
	Vector3 leftMovePos = new Vector3 (-200.0f, 0f, 0f);
	Vector3 rightMovePos = new Vector3 (200.0f, 0f ,0f);

	// Use this for initialization
	void Awake () {
		gameTitle = transform.FindChild ("Header").gameObject;
		gamePlayPanel = transform.parent.FindChild ("GamePlayPanel").gameObject;
		faderPanelScript = transform.parent.FindChild ("Fader").GetComponent<FaderPanel> ();
		cloud1 = transform.FindChild ("Clouds").FindChild ("Cloud_1").gameObject;
		cloud2 = transform.FindChild ("Clouds").FindChild ("Cloud_2").gameObject;
		// The toggles read as muted: sfx is checked when NGUI volume is 0 or less, music when the
		// saved MusicVolume is 0 (default 1, unmuted).
		sfx.value = NGUITools.soundVolume <= 0;
		music.value = PlayerPrefs.GetInt("MusicVolume",1) == 0;

	}

	void Start(){
		AnimateTheCloud_1 (leftMovePos, rightMovePos);
		AnimateTheCloud_2 (leftMovePos, rightMovePos);
		SceneSetup.instance.PlayBackground (SceneSetup.Panel.MainMenu);
		// Started by name so the coroutine can restart itself by the same name.
		StartCoroutine ("AddIntroBGEagle");
	}

	public void OnPlayButton_Pressed()
	{
		// The play button always picks Easy.
		SceneSetup.instance.difficulty = Difficulty.Easy;
		faderPanelScript.FadeOut_Screen (1.0f, "StartGame");

		if( GameObject.FindGameObjectsWithTag ("Eagle")!=null )
		{
			foreach( GameObject eagle in GameObject.FindGameObjectsWithTag ("Eagle") )
				Destroy( eagle );
		}

		// Deactivating the object also stops its running coroutines, ending eagle spawning.
		gameObject.SetActive (false);
	}

	public void OnEasyButton_Pressed()
	{
		gameObject.SetActive (false);
	}


	public void OnHardButton_Pressed () 
	{
		gameObject.SetActive (false);

		SceneSetup.instance.difficulty = Difficulty.Hard;
		faderPanelScript.FadeOut_Screen (1.0f, "StartGame");
	}
	
	public void OnMediumButtonPressed () 
	{
		gameObject.SetActive (false);
		
		SceneSetup.instance.difficulty = Difficulty.Medium;
		faderPanelScript.FadeOut_Screen (1.0f, "StartGame");
	}
	
	public void OnShowLeaderBoardsButtonPressed () {
		PlayServices.instance.showLeaderBoardsUI ();
	}

	IEnumerator AddIntroBGEagle()
	{
		// Integer Random.Range(0,2) gives 0 or 1, an even split; right-movers spawn at
		// introEagleSpawnPos1, left-movers at introEagleSpawnPos2.
		Vector3 rand_direction = Random.Range (0,2) == 0 ? Vector3.right : Vector3.left;
		GameObject eagle = Instantiate (introEagle, rand_direction == Vector3.right ? introEagleSpawnPos1.position : introEagleSpawnPos2.position, Quaternion.identity) as GameObject;
		eagle.transform.parent = GameObject.Find ("IntroItems").transform;
		eagle.GetComponent<IntroElements> ().ActivateMe (rand_direction);

		// The integer maximum is exclusive, so the wait is 10 to 14 whole seconds.
		yield return new WaitForSeconds (Random.Range (10, 15));
		// A fresh coroutine per eagle keeps spawning until the object is deactivated.
		StartCoroutine ("AddIntroBGEagle");
	}

	void AnimateHeader()
	{
		TweenPosition tp = TweenPosition.Begin (gameTitle, 1.0f,new Vector3(0f,70f,0f));
		tp.from = gameTitle.transform.position;
		tp.method = UITweener.Method.Linear;
	}

	void OnEnable()
	{
		// Keeps the gameplay panel hidden whenever the menu is shown.
		gamePlayPanel.SetActive (false);
	}
	
	public void StartTheGame()
	{
		// A missing TutorialPlayed key reads as 0, so a first run goes to the tutorial.
		if(PlayerPrefs.GetInt("TutorialPlayed",0)==0){
			StartTutorial();
		}else{
			gamePlayPanel.SetActive (true);
			SceneSetup.StartGame = true;
			SceneSetup.instance.PlayBackground (SceneSetup.Panel.Gameplay);
		}
	}
	
	public void OpenSettingsScreen()
	{
		settingsContainer.SetActive(true);
		SceneSetup.instance.currentScreen = GameScreen._Settings;
        gameTitle.SetActive(false);
        // Removes an intro eagle by its clone name so it does not cross the settings screen.
        if (GameObject.Find("Intro_Eagle(Clone)"))
            Destroy(GameObject.Find("Intro_Eagle(Clone)"));

	}

	public void StartTutorial()
	{
		gameObject.SetActive(false);
		gamePlayPanel.SetActive (true);
		
		SceneSetup.instance.PrepareForTutorial ();
		SceneSetup.instance.PlayBackground (SceneSetup.Panel.Gameplay);
	}
	
	public void ToggleSfx()
	{
		// A checked toggle means mute: volume 0, unchecked restores 1.
		NGUITools.soundVolume = sfx.value ? 0 : 1;
	}
	
	public void ToggleMusic()
	{
		// Saved so Awake can restore the toggle next launch, and applied at once to SceneSetup's
		// audio source.
		PlayerPrefs.SetInt("MusicVolume",music.value ? 0 : 1);
		SceneSetup.instance.audio.volume = music.value ? 0 : 1;
	}
	
	public void HideSettings()
	{
		SceneSetup.instance.currentScreen = GameScreen._Home;
		settingsContainer.SetActive(false);
        gameTitle.SetActive(true);

	}



	void AnimateTheCloud_1(Vector3 targetPos, Vector3 orgPos)
	{
		targetPos = new Vector3(targetPos.x, cloud1.transform.localPosition.y, cloud1.transform.localPosition.z);
		orgPos = new Vector3(orgPos.x, cloud1.transform.localPosition.y, cloud1.transform.localPosition.z);

		// Cloud 1 crosses in 8 seconds and cloud 2 in 15, so the two drift out of step.
		TweenPosition tp = TweenPosition.Begin( cloud1.gameObject, 8.0f, targetPos);
		tp.from = orgPos;
		tp.method = UITweener.Method.Linear;
		// On finish Cloud1TweenFinished starts the next pass from x=200, looping the cloud with no
		// Update code.
		EventDelegate.Add(tp.onFinished, Cloud1TweenFinished);
	}
	
	void Cloud1TweenFinished()
	{
		AnimateTheCloud_1 (leftMovePos, rightMovePos);
	}


	void AnimateTheCloud_2(Vector3 targetPos, Vector3 orgPos)
	{
		targetPos = new Vector3(targetPos.x, cloud2.transform.localPosition.y, cloud2.transform.localPosition.z);
		orgPos = new Vector3(orgPos.x, cloud2.transform.localPosition.y, cloud2.transform.localPosition.z);

		TweenPosition tp = TweenPosition.Begin( cloud2.gameObject, 15.0f, targetPos);
		tp.from = orgPos;
		tp.method = UITweener.Method.Linear;
		EventDelegate.Add(tp.onFinished, Cloud2TweenFinished);
	}
	
	void Cloud2TweenFinished()
	{
		AnimateTheCloud_2 (leftMovePos, rightMovePos);
	}

    /// <summary>
    /// Hides the banner and title, then eases any active background figures to their leaderboard
    /// positions over 1 second.
    /// </summary>
    public void onLeaderBoardOpened()
    {
        GenericAdManager.instance.hideBannerAds();
		gameTitle.SetActive(false);

		if(bgEnemies.activeInHierarchy)
			ConstantsScript.BeginTweenPosition(bgEnemies,1f,EnemyBGLeaderBoardPos.localPosition, bgEnemies.transform.localPosition,UITweener.Method.EaseOut,this.gameObject,string.Empty);

		if(introPlayer.activeInHierarchy)
			ConstantsScript.BeginTweenPosition(introPlayer, 1.0f, IntroPlayerLeaderBoardPos.localPosition, introPlayer.transform.localPosition, UITweener.Method.EaseOut, this.gameObject, string.Empty);
    }
    public void onLeaderBoardClosed()
    {
        // The banner comes back for the game it was hidden from; the menu shows none.
        if(SceneSetup.instance.currentScreen != GameScreen._Home)
            GenericAdManager.instance.showBannerAds();
		// Restores the title and eases active figures back to their original positions, the
		// reverse of onLeaderBoardOpened.
		gameTitle.SetActive(true);
		if(bgEnemies.activeInHierarchy)
			ConstantsScript.BeginTweenPosition(bgEnemies,1f, EnemyBGOrignalPos.localPosition, bgEnemies.transform.localPosition,UITweener.Method.EaseIn,this.gameObject,string.Empty);

		if(introPlayer.activeInHierarchy)
			ConstantsScript.BeginTweenPosition(introPlayer, 1.0f, IntroPlayerOrignalPos.localPosition, introPlayer.transform.localPosition, UITweener.Method.EaseIn, this.gameObject, string.Empty);
    }
}
