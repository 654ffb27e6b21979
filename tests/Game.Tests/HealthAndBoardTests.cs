// Jobs 13-16 and 21-23: lives, pause, the game-over board, restart and home, share, ads, developer keys.
using System;
using UnityEngine;
using Xunit;

public class HealthAndBoardTests {

	static GameObject Life (int i) { return healthScript.instance.healthSprites[i]; }

	[Fact]
	public void ReturningBulletsTakeLivesAndTheThirdEndsTheGame () {
		Play.StartGame();
		Assert.True(Life(0).activeSelf && Life(1).activeSelf && Life(2).activeSelf);
		string printed = Moves.Output(() => {
			Moves.ShootFromJump(0.2f);
			Moves.JumpIntoReturningBullets();
			Assert.True(Frames.Until(() => healthScript.instance.healthDecreaseCount > 0, 3));
		});
		// Both first bullets hit at once: two lives gone, one left, difficulty up two steps.
		Assert.Equal(2, healthScript.instance.healthDecreaseCount);
		Assert.False(Life(0).activeSelf || Life(1).activeSelf);
		Assert.True(Life(2).activeSelf);
		Assert.Equal(Difficulty.Hard, SceneSetup.instance.difficulty);
		Assert.Equal(GameScreen._Playing, Moves.Screen);
		Assert.Contains("[Device] vibrated", printed);
		Assert.True(Frames.Until(() => SceneSetup.instance.bulletHitRenderer.activeSelf, 0.15f), "no hit flash");
		// The second shot's bullets take the third.
		Assert.True(Frames.Until(() => Moves.Screen == GameScreen._GameOver, 1));
		Assert.False(Life(2).activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseButtonFreezesTheGameUnderTheBoardAndResumeGoesOn () {
		Play.StartGame();
		Play.Wait(1);
		UILabel time = Play.Get<UILabel>("TimeLabel");
		Assert.Equal("1", time.text);
		Play.Click("Pause");
		Assert.Equal(GameScreen._Paused, Moves.Screen);
		Assert.Equal(0, Time.timeScale);
		Transform enemy = Frames.Tagged("Enemy")[0].transform;
		float x = enemy.position.x;
		Program.Click("Shoot");	// covered by the board
		Play.Wait(2);
		Assert.Equal(x, enemy.position.x);
		Assert.Equal("1", time.text);
		Assert.Empty(Frames.Tagged("Bullet"));
		Assert.Equal(Vector3.one, GameObject.Find("HomePanel/Board").transform.localScale);
		Assert.NotNull(GameObject.Find("PausedSprite"));
		Play.Click("Resume");
		Assert.Equal(GameScreen._Playing, Moves.Screen);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("HomePanel"));
		Play.Wait(0.2f);
		Assert.NotEqual(x, enemy.position.x);
	}

	[Fact]
	public void GameOverBoardShowsScoreNewBestStageCountAndTip () {
		Play.StartGame();
		Moves.KillAnEnemy();
		Moves.GameOver();
		int score = ScoreManager.Score;
		Assert.Equal(0, Time.timeScale);
		Play.Wait(3);
		Assert.Equal(Vector3.one, GameObject.Find("HomePanel/Board").transform.localScale);
		Assert.Equal(score.ToString(), Play.Get<UILabel>("Board/Score").text);
		Assert.Equal("Best : " + score, Play.Get<UILabel>("Best").text);
		Assert.NotNull(GameObject.Find("Star"));
		Assert.NotNull(GameObject.Find("StageSprite"));
		Assert.Equal(ScoreManager.Stage.ToString(), Play.Get<UILabel>("StageCount").text);
		Assert.Matches("^Tip[123]$", Play.Get<UISprite>("Tip").spriteName);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void RestartPlaysAgainWithFullLivesAndHomeReloadsTheMenu () {
		Play.StartGame();
		Moves.ShootFromJump(0.2f);
		Moves.JumpIntoReturningBullets();
		Moves.GameOver();
		Play.Click("Restart");
		Assert.Equal(GameScreen._Playing, Moves.Screen);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("HomePanel"));
		Assert.Equal(0, healthScript.instance.healthDecreaseCount);
		Assert.True(Life(0).activeSelf && Life(1).activeSelf && Life(2).activeSelf);
		Assert.True(Frames.Until(() => Frames.Tagged("Enemy").Length > 0, 2));
		Moves.GameOver();
		SceneSetup before = SceneSetup.instance;
		Play.Click("Home");
		Engine.Step();
		Assert.NotSame(before, SceneSetup.instance);
		Assert.Equal(GameScreen._Home, Moves.Screen);
		Assert.NotNull(GameObject.Find("MainMenuPanel"));
		Assert.Null(GameObject.Find("GamePlayPanel"));
		Assert.Equal(0, ScoreManager.Score);
	}

	[Fact]
	public void ShareSendsAScreenshotAndTheText () {
		Play.StartGame();
		Moves.GameOver();
		string printed = Moves.Output(() => { Play.Click("Share"); Engine.Step(); });
		Assert.Matches(@"\[Share\] .+ http://studio\.example  \(image 800x480\)", printed);	// the text ends with the link
	}

	[Fact]
	public void BannerShowsInGameAndHidesForTheLeaderboardAndGameOverShowsAnInterstitial () {
		Play.Launch();
		PlayerPrefs.SetString("playerNameLeaderBoard", "Ads");
		Play.Click("Leaderboard");
		Play.Click("LeaderBoardPanel/Close");
		Assert.Contains("[Ads] banner shown", Moves.Output(() => { Play.Click("Play"); Play.Wait(1.2f); }));
		// The stand-in loads an ad at once and the game shows a loaded one, so one of two game overs shows it.
		Assert.Contains("[Ads] interstitial shown", Moves.Output(() => { Moves.GameOver(); Play.Click("Restart"); Moves.GameOver(); }));
		Assert.Contains("[Ads] banner hidden", Moves.Output(() => Play.Click("Leaderboard")));
	}

	[Fact]
	public void DeveloperKeysBringEachOpponent () {
		Play.StartGame();
		EnemySpawner_Script spawner = EnemySpawner_Script.instance;
		int enemies = Frames.Tagged("Enemy").Length;
		Play.Key(KeyCode.H);
		Assert.True(Frames.Tagged("Enemy").Length > enemies);
		Play.Key(KeyCode.R);
		Assert.NotNull(GameObject.Find("Roller(Clone)"));
		Play.Key(KeyCode.A);
		Assert.Equal(2, Array.FindAll(Frames.Tagged("Absorber"), g => g.name == "SpecialRoller(Clone)").Length);
		Play.Key(KeyCode.E);
		Assert.NotNull(GameObject.Find("Eagle(Clone)"));
		Play.Key(KeyCode.S);
		Assert.True(spawner.getBull);
		Play.Key(KeyCode.T);
		Assert.True(spawner.eagleLevel);
	}
}

// Moves of a player, shared by these tests.
static class Moves {

	public static GameScreen Screen { get { return SceneSetup.instance.currentScreen; } }

	// What the game prints to standard output meanwhile.
	public static string Output (Action play) {
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter captured = new System.IO.StringWriter();
		Console.SetOut(captured);
		try { play(); } finally { Console.SetOut(console); }
		return captured.ToString();
	}

	// Shoots at the top of a jump, then again after the gap: the bullets fly above the walking enemies.
	public static void ShootFromJump (float gap) {
		Rigidbody2D body = Frames.Player.rigidbody2D;
		Play.Key(KeyCode.Space);
		Assert.True(Frames.Until(() => body.velocity.y <= 0, 2));
		Play.Tap(700, 200);
		Play.Wait(gap);
		Play.Tap(700, 200);
	}

	// Once landed, jumps so as to be in the air when the rebounded bullets come back.
	public static void JumpIntoReturningBullets () {
		Assert.True(Frames.Until(() => Frames.Grounded, 2));
		Assert.True(Frames.Until(() => Array.Exists(Frames.Tagged("Bullet"), b => b.GetComponent<Bullet_Script>().reboundComplete && Mathf.Abs(Frames.X(b)) < 2.2f), 3));
		Play.Key(KeyCode.Space);
	}

	// Shoots once the nearest enemy is on screen, so that a bullet meets it.
	public static void KillAnEnemy () {
		Assert.True(Frames.Until(() => Array.Exists(Frames.Tagged("Enemy"), e => e.transform.parent.GetComponent<Enemy_Script>().canBeDestroyed && Mathf.Abs(Frames.X(e)) < 4), 5));
		Play.Tap(700, 200);
		Assert.True(Frames.Until(() => ScoreManager.Score > 0, 1.5f));
	}

	// Waits for the enemies to reach the player.
	public static void GameOver () {
		Assert.True(Frames.Until(() => Screen == GameScreen._GameOver, 30), "the game did not end");
	}
}
