// Jobs 19 and 20: the name pop-up, the leaderboard panel, the online score; and the rules they rest on.
using System;
using UnityEngine;
using Xunit;

public class LeaderBoardTests {

	/// <summary>
	/// Sets the label text directly; callers then step a frame so the pop-up can react.
	/// </summary>
	static void Type (string text) { Play.Get<UILabel>("Input").text = text; }
	static Vector3 At (string name) { return GameObject.Find(name).transform.localPosition; }

	[Fact]
	public void MenuLeaderboardAsksForANameThenOpensWithItsLoaderAndMovesTheDecorationsAside () {
		Play.Launch();
		Play.Click("Leaderboard");
		Assert.NotNull(GameObject.Find("PopUpInputPanel"));
		// Cross closes the pop-up without storing a name, so the next Leaderboard click asks
		// again.
		Play.Click("Cross");
		Assert.Null(GameObject.Find("PopUpInputPanel"));
		Play.Click("Leaderboard");
		Type("Lee");
		Engine.Step();
		Play.Click("OK");
		Assert.Null(GameObject.Find("PopUpInputPanel"));
		Assert.Equal("Lee", SceneSetup.playerNameLeaderBoard);
		// The menu positions are saved before opening so the test can check that closing puts the
		// decorations back.
		Vector3 enemies = At("bgEnemies"), player = At("IntroPlayer");
		Play.Click("Leaderboard");
		Assert.Equal(GameScreen._LeaderBoard, Moves.Screen);
		Assert.NotNull(GameObject.Find("LeaderBoardPanel/Loader"));
		Assert.Null(GameObject.Find("Header"));
		// 1.1 seconds is long enough for the loader to go and for the decorations to finish moving
		// to their marker positions.
		Play.Wait(1.1f);
		Assert.Null(GameObject.Find("LeaderBoardPanel/Loader"));
		Assert.Equal(At("EnemyBGLeaderBoardPos"), At("bgEnemies"));
		Assert.Equal(At("IntroPlayerLeaderBoardPos"), At("IntroPlayer"));
		Play.Click("LeaderBoardPanel/Close");
		Assert.Equal(GameScreen._Home, Moves.Screen);
		Assert.NotNull(GameObject.Find("Header"));
		Play.Wait(1.1f);
		Assert.Equal(enemies, At("bgEnemies"));
		Assert.Equal(player, At("IntroPlayer"));
	}

	[Fact]
	public void BestMadeBeforeTheNameIsSubmittedKeptAsHighScoreOnlineAndListedUnderThePlayersName () {
		Play.StartGame();
		// A best of 500 is stored before the name is set; this game's own score stays below 500,
		// so the online best of 500 can only come from the stored best.
		PlayerPrefs.SetInt("HighScore", 500);
		SceneSetup.playerNameLeaderBoard = "Zoe";
		Moves.KillAnEnemy();
		Moves.GameOver();
		Assert.True(ScoreManager.Score < 500);
		int score = 500;
		// A short wait for the score to be sent.
		Play.Wait(0.1f);
		Assert.Equal(score, PlayerPrefs.GetInt("HighScoreOnline", 0));
		Play.Click("Leaderboard");
		Play.Wait(0.1f);
		Transform table = GameObject.Find("LeaderBoardPanel/Table").transform;
		bool listed = false;
		// Scans every row for the pair of name and score; any match is enough.
		for (int i = 0; i < table.childCount; i++) {
			LeaderBoardRowScript row = table.GetChild(i).GetComponent<LeaderBoardRowScript>();
			listed |= row.nameLabel.text == "Zoe" && row.scoreLabel.text == score.ToString();
		}
		Assert.True(listed, "Zoe's score is not listed");
	}

	// The board's button is hidden while paused, so that opening goes through the game's own call.
	[Theory]
	[InlineData(GameScreen._Paused)]
	[InlineData(GameScreen._GameOver)]
	public void ClosingTheLeaderboardReturnsToTheScreenItCameFrom (GameScreen from) {
		Play.StartGame();
		SceneSetup.playerNameLeaderBoard = "Ret";
		if (from == GameScreen._Paused) {
			Play.Click("Pause");
			PlayServices.instance.showLeaderBoardsUI();
		} else {
			Moves.GameOver();
			Play.Click("Leaderboard");
		}
		// Both paths must reach the leaderboard, and closing must bring back the exact screen it
		// was opened from.
		Assert.Equal(GameScreen._LeaderBoard, Moves.Screen);
		Play.Click("LeaderBoardPanel/Close");
		Assert.Equal(from, Moves.Screen);
	}

	[Fact]
	public void NamePopUpOkStaysOffWhileTheNameIsEmpty () {
		Play.Launch();
		Play.Click("Leaderboard");
		Engine.Step();
		// The OK collider stays off while the input is empty, even after a second, and one typed
		// character turns it on.
		BoxCollider ok = Play.Get<BoxCollider>("OK");
		Play.Wait(1);
		Assert.False(ok.enabled);
		Type("A");
		Engine.Step();
		Assert.True(ok.enabled);
	}
}
