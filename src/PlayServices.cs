using UnityEngine;

/// <summary>
/// Sits on the GameManager next to LeaderBoardManager. Scores go to the leaderboard only once
/// the player has stored a name; opening the leaderboard without one asks for it first.
/// </summary>
public class PlayServices : MonoBehaviour {

	public static PlayServices instance;

	void Awake() {
		instance = this;
	}

	public void submitScore(int score) {
		if (SceneSetup.playerNameLeaderBoard == string.Empty)
			return;
		LeaderBoardManager.instance.playerName = SceneSetup.playerNameLeaderBoard;
		LeaderBoardManager.instance.playerScore = Mathf.Max(score, PlayerPrefs.GetInt("HighScore", 0));
		LeaderBoardManager.instance.addPlayerToLeaderBoard();
	}

	public void showLeaderBoardsUI() {
		if (SceneSetup.playerNameLeaderBoard == string.Empty) {
			SceneSetup.instance.popUpInputPanelScriptInstance.enableDisablePopUpInputPanel(true);
			return;
		}
		// Closing the leaderboard returns to Home only when it was opened from there.
		LeaderBoardPanelScript.isScreenOnMainScreen = SceneSetup.instance.currentScreen == GameScreen._Home;
		LeaderBoardManager.instance.getScoresFromLeaderBoard();
	}
}
