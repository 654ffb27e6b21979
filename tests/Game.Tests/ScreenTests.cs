// Jobs 17 and 18: the settings screen, and the Back key on every screen.
using UnityEngine;
using Xunit;

public class ScreenTests {

	[Fact]
	public void SettingsHideTheTitleAndKeepTheSoundChoicesForTheNextLaunch () {
		Play.Launch();
		// The intro eagle is on show before Settings opens, so its absence afterwards is caused by
		// the settings screen.
		Assert.NotNull(GameObject.Find("Intro_Eagle(Clone)"));
		Play.Click("MainMenuPanel/Settings");
		Engine.Step();
		Assert.Equal(GameScreen._Settings, Moves.Screen);
		Assert.Null(GameObject.Find("Header"));
		Assert.Null(GameObject.Find("Intro_Eagle(Clone)"));
		// Each toggle, once on, mutes its sound, so both volumes must read 0.
		Play.Click("Sfx");
		Play.Click("Music");
		Assert.Equal(0, NGUITools.soundVolume);
		Assert.Equal(0, SceneSetup.instance.audio.volume);
		Play.Click("Settings/Close");
		Assert.Equal(GameScreen._Home, Moves.Screen);
		Assert.NotNull(GameObject.Find("Header"));
		// Music is no longer found once the settings container has closed.
		Assert.Null(GameObject.Find("Settings/Music"));
		// The next launch keeps the stored choices.
		Engine.LoadScene("GameSceneMod");
		// The preferences are not cleared before this reload, so the toggles must come back on and
		// the music muted.
		Engine.Step();
		Transform settings = SceneSetup.instance.mainMenu.settingsContainer.transform;
		Assert.True(settings.Find("Sfx").GetComponent<UIToggle>().value);
		Assert.True(settings.Find("Music").GetComponent<UIToggle>().value);
		Assert.Equal(0, SceneSetup.instance.audio.volume);
	}

	[Theory]
	[InlineData(GameScreen._Home)]
	[InlineData(GameScreen._Playing)]
	[InlineData(GameScreen._Paused)]
	[InlineData(GameScreen._Settings)]
	[InlineData(GameScreen._GameOver)]
	[InlineData(GameScreen._LeaderBoard)]
	public void BackKeyOnEachScreen (GameScreen screen) {
		Play.Launch();
		// With a name already stored, Leaderboard opens the panel straight away instead of the
		// name pop-up.
		PlayerPrefs.SetString("playerNameLeaderBoard", "Back");
		if (screen == GameScreen._Settings) Play.Click("MainMenuPanel/Settings");
		if (screen == GameScreen._LeaderBoard) Play.Click("Leaderboard");
		// Game screens are reached through Play plus the 1.2-second fader wait; Pause and game
		// over are then added on top.
		if (screen == GameScreen._Playing || screen == GameScreen._Paused || screen == GameScreen._GameOver) {
			Play.Click("Play");
			Play.Wait(1.2f);
		}
		if (screen == GameScreen._Paused) Play.Click("Pause");
		if (screen == GameScreen._GameOver) Moves.GameOver();
		Assert.Equal(screen, Moves.Screen);
		// Stored so the game-over case can tell that Escape reloaded the scene.
		SceneSetup before = SceneSetup.instance;
		// Cleared first so the home case sees only the quit set by this Escape, then cleared again
		// so it does not carry over.
		Engine.Quit = false;
		Play.Key(KeyCode.Escape);
		switch (screen) {
		case GameScreen._Home:
			Assert.True(Engine.Quit);
			Engine.Quit = false;
			break;
		case GameScreen._Playing:
			Assert.Equal(GameScreen._Paused, Moves.Screen);
			Assert.Equal(0, Time.timeScale);
			Assert.NotNull(GameObject.Find("Resume"));
			break;
		case GameScreen._Paused:
			Assert.Equal(GameScreen._Playing, Moves.Screen);
			Assert.Equal(1, Time.timeScale);
			Assert.Null(GameObject.Find("HomePanel"));
			break;
		case GameScreen._Settings:
			Assert.Equal(GameScreen._Home, Moves.Screen);
			Assert.Null(GameObject.Find("Settings/Close"));
			Assert.NotNull(GameObject.Find("Header"));
			break;
		case GameScreen._GameOver:
			// A new SceneSetup instance shows that the scene was reloaded and not just switched to
			// another panel.
			Assert.NotSame(before, SceneSetup.instance);
			Assert.Equal(GameScreen._Home, Moves.Screen);
			Assert.NotNull(GameObject.Find("MainMenuPanel"));
			break;
		case GameScreen._LeaderBoard:
			Assert.Equal(GameScreen._Home, Moves.Screen);
			Assert.Null(GameObject.Find("LeaderBoardPanel"));
			break;
		}
	}
}
