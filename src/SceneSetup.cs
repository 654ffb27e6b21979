/*
 * Central game controller, reached through the static instance. It starts and ends games, resets
 * every subsystem, runs the tutorial, switches between eagle and normal levels, handles pause and
 * the back key, flashes the hit overlay, plays background music and shares screenshots. Setting
 * the static StartGame property drives play: true resets the scene and starts either the tutorial
 * or enemy spawning, while false marks the game over and shows an interstitial ad. Pausing goes
 * through the gamePauseStateChanged event, to which Awake subscribes both this class and HomeMenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Scene setup.
/// </summary>
public class SceneSetup : MonoBehaviour {

    public delegate void GamePauseStateChanged(bool isPaused);
    public GameObject bulletHitRenderer;

	public GameObject advertisementGameObject;
    private GameObject platform;
	private PlayerScript playerScript;

    public GameObject homePanel;
    private int bulletHitBGEffectCount;
    public bool _paused;
    public bool eagleLevel, countTime = true;
    public UILabel tutorialLabel;
    public enum Panel { MainMenu, Gameplay}
    public AudioClip[] bgClips;
    public EnemySpawner_Script enemySpawnerScript;
    public bool isPlayingTutorial;
    /// <summary>
    /// Update resumes normal enemies once this reaches zero while specialRollersSpawned is set.
    /// </summary>
    public int specialRollersLeft;
    public bool specialRollersSpawned;
    [SerializeField]
    public int currentHealth = 3;
    public GameScreen currentScreen;
    public static SceneSetup instance;
    public int bullCount,rollerCount, _eagleCount;
    private AlertSystem alertSystem;
    public Difficulty difficulty;
    public MainMenu mainMenu;

	public PopUpInputPanelScript popUpInputPanelScriptInstance;

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    /// 
    private static bool toLoadPrefabAgain = true;
    void Awake()
    {
        Time.timeScale = 1;
        bullCount = 0;
        // Set first so the other objects can use instance from this point on.
        instance = this;
        HomeMenu.instance = homePanel.GetComponent<HomeMenu>();
        platform = GameObject.Find("Platform");
        enemySpawnerScript = GetComponent<EnemySpawner_Script>();
		bulletHitRenderer.SetActive(false);
        enableDisableHomePanel(false);
        playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
        // Both handlers run on every gamePaused call, HomeMenu's first.
        gamePauseStateChanged += HomeMenu.instance.onGamePausedOrUnpaused;
        gamePauseStateChanged += onGamePaused;
        // Objects on layer 10 do not collide with each other.
        Physics2D.IgnoreLayerCollision(10, 10);
        difficulty = Difficulty.Easy;
        alertSystem = GetComponent<AlertSystem>();
        mainMenu = GameObject.Find("MainMenuPanel").GetComponent<MainMenu>();
        // CountTime runs every second, starting one second from now. It uses scaled time, so it
        // stops while time scale is 0.
        InvokeRepeating("CountTime", 1, 1);
		
		// The static flag survives scene reloads, so the advertisement object is created only on
		// the first load.
		if(toLoadPrefabAgain)
		{
			toLoadPrefabAgain = false;
			Instantiate(advertisementGameObject);
		}
    }



    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
            BackButtonPressed();

        // The T key jumps straight to the eagle level.
        if (Input.GetKeyDown(KeyCode.T)) {
            StartEagleLevel();
        }

        // Clearing the flag makes this fire only once per batch of special rollers.
        if (specialRollersSpawned && specialRollersLeft <= 0)
        {
            ResumeEnemies();

            specialRollersSpawned = false;

        }
    }

    public void BackButtonPressed()
    {
        switch (currentScreen)
        {
            
            // Back quits on the home screen, resumes when paused and pauses during play.
            case GameScreen._Home:
			Application.Quit();
                break;

            case GameScreen._Paused:
                instance.gamePaused(false);
                break;

            case GameScreen._Playing:
                instance.gamePaused(true);
                break;

            case GameScreen._Settings:
				ScoreManager.Score = 0;
                mainMenu.HideSettings();
                break;

            // The game-over and difficulty screens go back by reloading the scene.
            case GameScreen._GameOver:
				ScoreManager.Score = 0;
                Application.LoadLevel("GameSceneMod");
                break;

            case GameScreen._Difficulty:
                Application.LoadLevel("GameSceneMod");
				break;
            case GameScreen._LeaderBoard:
				LeaderBoardManager.instance.leaderBoardPanelScripInstance.onCrossButtonClick();
                break;

        }
    }

    #region game related methods

    /// <summary>
    /// The setter does all the work of starting and ending a game; the getter just returns canPlay.
    /// </summary>
    public static bool StartGame
    {
        get { return canPlay; }
        set
        {
            canPlay = value;
            if (canPlay)
            {
                instance.currentScreen = GameScreen._Playing;
                instance.ResetGame();
                // During the tutorial, no enemies or banner ads start; PrepareForTutorial runs the
                // steps instead.
                if (instance.isPlayingTutorial)
                {
                    instance.PrepareForTutorial();
                }
                else {

                    instance.enemySpawnerScript.SpawnRandomEnemy();
					
					GenericAdManager.instance.showBannerAds();
                }
            }
            else {
                instance.currentScreen = GameScreen._GameOver;
			
				GenericAdManager.instance.showInterestialAds();
            }
        }
    }

    /// <summary>
    /// PrepareForTutorial also sets this directly, bypassing the setter.
    /// </summary>
    public static bool canPlay;

    /// <summary>
    /// Adds one second to ScoreManager.Timer, whose setter updates the time label.
    /// </summary>
    void CountTime()
    {
        if(countTime)
            ScoreManager.Timer++;
    }

	public void StartEagleLevel()
	{
		_eagleCount = 0;
		enemySpawnerScript.eagleLevel = true;
	}
    /// <summary>
    /// Ends the eagle level. It shows the eagle score, stops eagle spawning, destroys all enemies,
    /// eagles and bullets, restores health to currentHealth and resumes normal enemies one second
    /// later.
    /// </summary>
    public void ResumeMainLevel()
    {
		alertSystem.DisplayEagleScore();
        enemySpawnerScript.eagleLevel = false;
        enemySpawnerScript.CancelInvoke("SpawnRandomEagle");
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            Destroy(enemy);

        foreach (GameObject eagle in GameObject.FindGameObjectsWithTag("Eagle"))
            Destroy(eagle);
		
		foreach (GameObject bullets in GameObject.FindGameObjectsWithTag("Bullet"))
            Destroy(bullets);

        eagleLevel = false;
        healthScript.instance.healthDecreaseCount = currentHealth;
        healthScript.instance.DisplayHealth();
        instance.Invoke("ResumeEnemies", 1);
    }



    

    public void ResumeEnemies()
    {

        countTime = true;
        // Both side counters are zeroed before spawning restarts.
        enemySpawnerScript.noOfEnemyOnLeft = 0;
        enemySpawnerScript.noOfEnemyOnRight = 0;
		healthScript.instance.cantHit = false;
        instance.enemySpawnerScript.SpawnRandomEnemy();
    }


    // Resets the scene for new game
    void ResetGame()
    {
        // Time scale returns to 1 here because game over and pause leave it at 0.
        Time.timeScale = 1;
        _paused = false;
        countTime = true;
        enemySpawnerScript.Reset();
        playerScript.Reset();
        healthScript.instance.Reset();
        ScoreManager.Reset();
        alertSystem.Reset();
        instance.eagleLevel = false;
	
		instance._eagleCount = 0;
		instance.rollerCount = 0;
		instance.bullCount = 0;
		instance.difficulty = Difficulty.Easy;
		
		// Destroy takes effect at the end of the frame, so the child count stays fixed and the
		// index reaches every child. This clears the live bullets parented to the camera.
		for(int i = 0; i < Camera.main.transform.childCount; i++)
			Destroy(Camera.main.transform.GetChild(i).gameObject);
		
		tutorialLabel.gameObject.SetActive(isPlayingTutorial);
        StopCoroutine("DetectTutorialSteps");
    }

    public void PrepareForTutorial()
    {
        canPlay = true;
        isPlayingTutorial = true;
		healthScript.instance.cantHit = true;
        instance.currentScreen = GameScreen._Playing;
        StartCoroutine("DetectTutorialSteps");
    }

    /// <summary>
    /// Runs the tutorial in order: intro, jump, shoot then jump, and a closing message, each
    /// message held for 2 seconds. isPlayingTutorial must be cleared before StartGame is set, or
    /// the setter would start the tutorial again instead of spawning enemies.
    /// </summary>
    IEnumerator DetectTutorialSteps()
    {
        tutorialLabel.text = "         Lets start the tutorial...      ";
        playerScript.allowShooting = false;
        yield return new WaitForSeconds(2);
        yield return StartCoroutine(DetectJump());
		tutorialLabel.text = "Good.";
		yield return new WaitForSeconds(2);
        yield return StartCoroutine(DetectShooting());
		tutorialLabel.text = "Great, you are now ready to fight.";
		yield return new WaitForSeconds(2);
		tutorialLabel.text = string.Empty;
        isPlayingTutorial = false;
		// Records that the tutorial has been played.
		PlayerPrefs.SetInt("TutorialPlayed",1);
		StartGame = true;
    }

    IEnumerator DetectJump()
    {
        tutorialLabel.text = "Click on left part of screen to jump.";
        playerScript.jumpComplete = false;
        // Polls once per frame until PlayerScript.Jump sets the flag.
        while (!playerScript.jumpComplete)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator DetectShooting()
    {
        tutorialLabel.text = "Click on right part of screen to shoot, and left to jump over the reflected bullets.";
        playerScript.allowShooting = true;
        // shootTutorial lets PlayerScript fire while isPlayingTutorial is still true.
        playerScript.shootTutorial = true;
        playerScript.shootComplete = false;
		healthScript.instance.healthDecreaseCount = 0;
        while (!playerScript.shootComplete)
        {
            yield return new WaitForEndOfFrame();
        }
        // The flag is cleared after the shot, so only a later jump counts.
        playerScript.jumpComplete = false;
        while (!playerScript.jumpComplete)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Restarts the flash: pending toggles are cancelled and the count starts over.
    /// </summary>
    public void playerHitBGEffect()
    {
        CancelInvoke("playerBGEffectInvoke");
        bulletHitBGEffectCount = 0;
        playerBGEffectInvoke();
    }

    /// <summary>
    /// Toggles the overlay every 0.1 s. Starting hidden, the sequence on, off, on, off, on ends at
    /// the fifth call, which hides it. The overlay is also hidden when time scale is 0.
    /// </summary>
    void playerBGEffectInvoke()
    {
        bulletHitBGEffectCount++;
		if(bulletHitRenderer.activeInHierarchy)
			bulletHitRenderer.SetActive(false);
		else
		if(Time.timeScale != 0)
			bulletHitRenderer.SetActive(true);
		
		if(bulletHitBGEffectCount < 5 && Time.timeScale != 0)
		{
			Invoke("playerBGEffectInvoke",0.1f);
		}
		else
		{
			bulletHitRenderer.SetActive(false);
		}
    }
    public void enableDisableHomePanel(bool toEnable,bool isGameOver = true)
    {
        homePanel.SetActive(toEnable);

        HomeMenu.instance.disableStageSprite();

        if (toEnable)
        {
            TweenScale tweenScript = TweenScale.Begin(homePanel.transform.FindChild("Board").gameObject, 1.5f, Vector3.one);
            tweenScript.from = Vector3.zero;
            tweenScript.method = UITweener.Method.EaseInOut;
            // Ignores time scale because game over and pause set it to 0, which would otherwise
            // freeze the tween.
            tweenScript.ignoreTimeScale = true;
            // Cleared first so that only game-over openings call onBoardAnimationFinished when the
            // tween ends.
            tweenScript.callWhenFinished = string.Empty;
            if (isGameOver)
            {
                tweenScript.eventReceiver = gameObject;
                tweenScript.callWhenFinished = "onBoardAnimationFinished";
            }
        }
    }

    public void onBoardAnimationFinished()
    {
        Debug.Log("onBoardAnimationFinished");
        HomeMenu.instance.playStageCompletedAnimation();
    }
    /// <summary>
    /// StartGame = false switches to the game-over screen and shows an ad. Time then freezes, and
    /// the score is posted before the panel opens.
    /// </summary>
    public void gameIsOver()
    {
        CancelInvoke("playerBGEffectInvoke");
		bulletHitRenderer.SetActive(false);
        StartGame = false;
        HomeMenu.instance.setScoreLabel();
        Time.timeScale = 0;
		ScoreManager.PostScore();
		
		enableDisableHomePanel(true);
        HomeMenu.instance.onGameOver();
	
		
    }

    

    public void PlayBackground(Panel panel)
    {
        // The enum order picks the clip: MainMenu uses index 0 and Gameplay index 1.
        audio.clip = bgClips[(int)panel];
        audio.loop = true;
        audio.Play();
        // MusicVolume is stored as an integer with a default of 1, so volume is either 0 or 1
        // unless another value was saved.
        audio.volume = PlayerPrefs.GetInt("MusicVolume", 1);
    }

    #endregion

    #region gamePause Methodss

    public event GamePauseStateChanged gamePauseStateChanged;

    /// <summary>
    /// Fires the event first, then records the screen so the next back key press resumes or pauses
    /// as needed.
    /// </summary>
    public void gamePaused(bool isPaused)
    {
        gamePauseStateChanged(isPaused);
        if (isPaused)
            currentScreen = GameScreen._Paused;
        else
            currentScreen = GameScreen._Playing;
    }

    public void onGamePaused(bool isPaused)
    {
        _paused = isPaused;
        if (_paused)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;

        // Opens or closes the home panel without the game-over callback.
        enableDisableHomePanel(isPaused, false);


        HomeMenu.instance.setScoreLabel();
    }

    #endregion


    #region share

    public void shareGame()
    {
        StartCoroutine(PostScreenshot("Check out Bullet Boy http://studio.example "));
    }

    /// <summary>
    /// Waits for the end of the frame so ReadPixels copies the finished image. The RGB24 texture,
    /// without mipmaps, is uploaded with Apply, passed to the share intent and destroyed
    /// afterwards.
    /// </summary>
    IEnumerator PostScreenshot(string text)
    {
        // We should only read the screen buffer after rendering is complete
        yield return new WaitForEndOfFrame();
 
        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
 
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
 
        // Use the share intent to share the screenshot
		AndroidSocialGate.StartShareIntent("Share Bullet Boy",text, tex, string.Empty);
		Destroy(tex);
    }
    #endregion
	
	#region Leader Board
	/// <summary>
	/// Kept in PlayerPrefs, so the name persists between sessions; it is empty when none has been
	/// saved.
	/// </summary>
	public static string playerNameLeaderBoard {
		get {
			return PlayerPrefs.GetString("playerNameLeaderBoard", string.Empty);
		}
		set {
			PlayerPrefs.SetString("playerNameLeaderBoard", value);
		}
	}
	
	#endregion
	
}
