using UnityEngine;
using Xunit;

public class LaunchTests {

	[Fact]
	public void LaunchShowsTheMenuWithMusicCloudsAndIntroEagles () {
		Play.Launch();
		Assert.Equal(GameScreen._Home, SceneSetup.instance.currentScreen);
		Assert.True(GameObject.Find("MainMenuPanel").activeInHierarchy);
		AudioSource music = SceneSetup.instance.audio;
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("menu_music", music.clip.name);
		Assert.NotNull(GameObject.Find("Intro_Eagle(Clone)"));
		Assert.NotNull(GenericAdManager.instance);
		Assert.Equal(0, Engine.Errors);
	}
}
