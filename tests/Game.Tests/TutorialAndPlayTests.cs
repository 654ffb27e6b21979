// Jobs 2–4: Play and the tutorial, the difficulty buttons, jumping.
using UnityEngine;
using Xunit;

public class TutorialAndPlayTests {

	/// <summary>
	/// Shorthand for the tutorial label on the scene singleton. The tests follow the tutorial steps
	/// through this label's text and whether it is active.
	/// </summary>
	static UILabel TutorialLabel { get { return SceneSetup.instance.tutorialLabel; } }

	[Fact]
	public void FirstPlayFadesRunsTheTutorialStepsThenStartsTheGame () {
		// Only this test passes false to Launch; the others call it with no argument. This test
		// then expects the first Play click to fade out and run the tutorial.
		Play.Launch(false);
		Play.Click("Play");
		Play.Wait(0.5f);
		// Half a second after the click, the fade sprite's alpha must sit between 0.1 and 0.9.
		// That shows the fade is still running, neither finished nor not yet begun.
		Assert.InRange(Play.Get<UISprite>("FD_Sprite").alpha, 0.1f, 0.9f);
		Play.Wait(0.7f);
		Assert.True(SceneSetup.instance.isPlayingTutorial);
		Assert.True(Frames.Until(() => TutorialLabel.text.Contains("left part of screen to jump"), 3));
		// While the jump step is showing, a right-side tap at x 600 must fire no bullet. Only the
		// left-side tap at x 200 moves the tutorial on to the shoot step.
		Play.Tap(600, 200);
		Assert.Empty(Frames.Tagged("Bullet"));
		Play.Tap(200, 200);
		Assert.True(Frames.Until(() => TutorialLabel.text.Contains("right part of screen to shoot"), 3));
		Play.Tap(600, 200);
		// One right-side tap during the shoot step must leave exactly two objects tagged Bullet.
		Assert.Equal(2, Frames.Tagged("Bullet").Length);
		Assert.Equal("Click on right part of screen to shoot, and left to jump over the reflected bullets.", TutorialLabel.text);
		Play.Tap(200, 200);
		// The closing message must appear within 0.5 s of the jump tap. Within 3 s the tutorial
		// must then end, store TutorialPlayed as 1, hide the label and start play with enemies.
		Assert.True(Frames.Until(() => TutorialLabel.text == "Great, you are now ready to fight.", 0.5f));
		Assert.True(Frames.Until(() => !SceneSetup.instance.isPlayingTutorial, 3));
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialPlayed", 0));
		Assert.False(TutorialLabel.gameObject.activeSelf);
		Assert.Equal(GameScreen._Playing, SceneSetup.instance.currentScreen);
		Assert.NotEmpty(Frames.Tagged("Enemy"));
		// No engine errors may be logged during the whole run.
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void LaterPlayStartsAtOnceAndTheTutorialButtonRunsItAgain () {
		Play.StartGame();
		Assert.Equal(GameScreen._Playing, SceneSetup.instance.currentScreen);
		Assert.False(SceneSetup.instance.isPlayingTutorial);
		Assert.False(TutorialLabel.gameObject.activeInHierarchy);
		Assert.NotEmpty(Frames.Tagged("Enemy"));

		// After a relaunch, the Tutorial button must switch the tutorial back on at its jump step,
		// with no enemies spawned.
		Play.Launch();
		Play.Click("Tutorial");
		Assert.True(SceneSetup.instance.isPlayingTutorial);
		Assert.True(TutorialLabel.gameObject.activeInHierarchy);
		Assert.True(Frames.Until(() => TutorialLabel.text.Contains("jump"), 3));
		Assert.Empty(Frames.Tagged("Enemy"));
	}

	[Fact]
	public void MediumAndHardSetTheirDifficultyAndStartEasyOnlyHidesTheMenu () {
		foreach (Difficulty level in new[] { Difficulty.Medium, Difficulty.Hard }) {
			Play.Launch();
			Play.Click(level.ToString());
			Assert.Null(GameObject.Find("MainMenuPanel"));
			Assert.Equal(level, SceneSetup.instance.difficulty);
			Play.Wait(1.2f);
			Assert.Equal(GameScreen._Playing, SceneSetup.instance.currentScreen);
			Assert.NotNull(GameObject.Find("GamePlayPanel"));
		}
		// Unlike Medium and Hard, Easy only closes the menu. After the same 1.2 s wait the screen
		// stays on home and there is no gameplay panel.
		Play.Launch();
		Play.Click("Easy");
		Assert.Null(GameObject.Find("MainMenuPanel"));
		Play.Wait(1.2f);
		Assert.Equal(GameScreen._Home, SceneSetup.instance.currentScreen);
		Assert.Null(GameObject.Find("GamePlayPanel"));
	}

	[Fact]
	public void TapSpaceAndTheJumpButtonJumpOneJumpAtATime () {
		Play.Launch();
		Play.Click("Tutorial");	// a stage without walkers
		Transform player = Frames.Player.transform;
		float ground = player.position.y;
		// A tap at y 450 must leave the player on the ground, while a tap at y 200 on the same
		// left side must lift it more than one unit within 0.3 s.
		Play.Tap(200, 450);
		Play.Wait(0.1f);
		Assert.Equal(ground, player.position.y, 3);
		Play.Tap(200, 200);
		Play.Wait(0.3f);
		Assert.True(player.position.y > ground + 1);
		float rising = Frames.Player.rigidbody2D.velocity.y;
		// A second tap in mid-air must not add lift: the vertical velocity has to fall, so jumps
		// do not stack.
		Play.Tap(200, 200);
		Assert.True(Frames.Player.rigidbody2D.velocity.y < rising);
		Assert.True(Frames.Until(() => Frames.Grounded, 2));
		Assert.Equal(ground, player.position.y, 2);
		// Space and the Jump button are each tried only after the player is grounded again,
		// waiting up to 2 s each time.
		Play.Key(KeyCode.Space);
		Assert.True(Frames.Player.rigidbody2D.velocity.y > 0);
		Assert.True(Frames.Until(() => Frames.Grounded, 2));
		Play.Click("Jump");
		Play.Wait(0.3f);
		Assert.True(player.position.y > ground + 1);
	}
}
