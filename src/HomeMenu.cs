using UnityEngine;
using System;
//this class is used to handle the gameover screen.
public class HomeMenu : MonoBehaviour {
	public UILabel scoreLabel, gameOverLabel, highScoreLbl, stageLbl;
	public GameObject highScoreStar;
	public GameObject shareButton, resumeButton, gameOverSprite, gamePauseSprite, leaderBoardButton;
	int currentStageLoopLable;
	public GameObject stageSprite;
	public UILabel stageScoreLabel;
	public GameObject stageNamelabel;
	public GameObject TipLabel;
	
	public static HomeMenu instance;
	
	// Use this for initialization
	void Start () {
	
	}

	//this function is used to restart game
	public void RestartGame() {
		gameObject.SetActive(false);
		// The panel hides itself and the StartGame flag is set for the game to restart from.
		SceneSetup.StartGame = true;
	}
	
	public void OnTutorialButton_Pressed() {
	}
	public void OnSettingsButton_Pressed() {
	}
	public void OnShareButton_Pressed() {
		print("Share pressed");
		SceneSetup.instance.shareGame();
	}
	//this function is used to set the score label
	public void setScoreLabel() {
		scoreLabel.text = ScoreManager.Score.ToString();
	}
	
	public void onHomeButtonClick() {
		// The score is cleared before the scene reloads, since ScoreManager.Score is static and
		// would otherwise carry over.
		ScoreManager.Score = 0;
		SceneSetup.instance.currentScreen = GameScreen._Home;
		Application.LoadLevel("GameSceneMod");
	}
	//handles the click event for SHOWBOARD button.
	public void OnShowLeaderBoardsButtonPressed() {
		PlayServices.instance.showLeaderBoardsUI();
	}
	
	//funtion to handle resume game.
	public void onResumedClicked() {
		SceneSetup.instance.gamePaused(false);
		SceneSetup.instance.currentScreen = GameScreen._Playing;
	}
	//called when the game gets paused or unpaused.
	//this function handles what to do when game gets paused or unpaused
	public void onGamePausedOrUnpaused(bool isPaused) {
		stageNamelabel.SetActive(false);
		// Gameplay input is blocked while paused.
		SceneSetup.canPlay = !isPaused;
		// The board is shrunk to zero on every pause or resume, so it stays hidden until something
		// scales it back up.
		transform.FindChild("Board").localScale = new Vector3(0, 0, 0);
		if (isPaused) {
			highScoreLbl.transform.parent.gameObject.SetActive(false);
			shareButton.SetActive(false);
			resumeButton.SetActive(true);
			gameOverLabel.gameObject.SetActive(false);
			leaderBoardButton.SetActive(false);
			gamePauseSprite.SetActive(true);
		} else {
			highScoreLbl.transform.parent.gameObject.SetActive(true);
		}
	}
	//Function called when the game is over.
	public void onGameOver() {
		TipLabel.SetActive(false);
		highScoreLbl.transform.parent.gameObject.SetActive(true);
		scoreLabel.gameObject.SetActive(true);
		shareButton.SetActive(true);
		resumeButton.SetActive(false);
		gameOverLabel.gameObject.SetActive(true);
		stageNamelabel.SetActive(true);
		leaderBoardButton.SetActive(true);
		gamePauseSprite.SetActive(false);
	}
	public void playStageCompletedAnimation() {
		// The stage sprite shrinks from 20 times its size down to normal in 0.35 seconds.
		stageSprite.transform.localScale = new Vector3(20, 20, 20);
		stageSprite.SetActive(true);
		TweenScale tweenScale = TweenScale.Begin(stageSprite, .35f, Vector3.one);
		tweenScale.from = new Vector3(20, 20, 20);
		tweenScale.method = UITweener.Method.EaseIn;
		// Ignoring time scale lets the animation play even if the game is paused through the time
		// scale.
		tweenScale.ignoreTimeScale = true;
		tweenScale.eventReceiver = gameObject;
		tweenScale.callWhenFinished = "onStageSpriteAnimationFinished";
	}
	public void onStageSpriteAnimationFinished() {
		Debug.Log("onStageSpriteAnimationFinished Called");
		currentStageLoopLable = 1;
		stageScoreLabel.text = "0";
		stageScoreLabel.gameObject.SetActive(true);
		TipLabel.SetActive(true);
		//pick a random gameplay tip to show
		TipLabel.GetComponent<UISprite>().spriteName = "Tip" + Convert.ToString(UnityEngine.Random.Range(1, 4));
	}
	
	public void disableStageSprite() {
		stageSprite.SetActive(false);
		stageScoreLabel.gameObject.SetActive(false);
	}
}
