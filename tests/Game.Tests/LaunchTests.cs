/*
 * Checks what a fresh launch shows: the home screen, looping menu music, an intro eagle, the ad
 * manager and an intro player firing one bullet each way; a second test samples 31 seconds of the
 * menu to check that both clouds loop and that intro eagles arrive 10 to 14 seconds apart and are
 * removed once off screen.
 */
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
		Transform intro = GameObject.Find("IntroPlayer").transform;
		Assert.True(Frames.Until(() => intro.Find("IntroBullet(Clone)") != null, 2));
		// Once an intro bullet exists, the last two children of the intro player are taken as the
		// pair just fired.
		Transform[] shots = { intro.GetChild(intro.childCount - 2), intro.GetChild(intro.childCount - 1) };
		float[] from = { shots[0].position.x, shots[1].position.x };
		Play.Wait(0.5f);
		Assert.True(shots[0].position.x < from[0] && shots[1].position.x > from[1]);	// the intro player fires one bullet each way
		Assert.Equal(0, Engine.Errors);
	}
}

public class MenuLoopTests {

	[Fact]
	public void BothMenuCloudsLoopAndAnIntroEagleCrossesEveryTenToFourteenSecondsUntilPastTheEdge () {
		Play.Launch();
		Transform[] clouds = { GameObject.Find("Cloud_1").transform, GameObject.Find("Cloud_2").transform };
		float[] was = { clouds[0].localPosition.x, clouds[1].localPosition.x };
		int[] loops = new int[2];
		Camera ui = GameObject.FindGameObjectWithTag("UI").transform.Find("Camera").GetComponent<Camera>();
		var born = new System.Collections.Generic.List<float>();
		var last = new System.Collections.Generic.Dictionary<GameObject, float>();
		// The condition always returns false, so Until runs the full 31 seconds (1860 frames) and
		// serves only to sample every frame.
		Frames.Until(() => {
			for (int i = 0; i < 2; i++) {
				// A cloud moving more than 100 to the right in one frame has wrapped around, and
				// that counts as one loop.
				if (clouds[i].localPosition.x > was[i] + 100) loops[i]++;
				was[i] = clouds[i].localPosition.x;
			}
			foreach (GameObject e in Frames.Tagged("Eagle")) {
				// An eagle not seen before marks a new arrival at the current time.
				if (!last.ContainsKey(e)) born.Add(Time.time);
				last[e] = ui.WorldToViewportPoint(e.transform.position).x;
			}
			return false;
		}, 31);
		Assert.True(loops[0] >= 3 && loops[1] >= 2);
		Assert.True(born.Count >= 3);
		// The gaps between arrivals may be off by 0.05 seconds because the clock advances in
		// frames of 1/60 s.
		for (int i = 1; i < born.Count; i++) Assert.InRange(born[i] - born[i - 1], 9.95f, 14.05f);
		// A destroyed GameObject key compares as false, so at least one eagle must have been
		// removed during the run.
		Assert.Contains(last, p => !p.Key);
		// Eagles still alive must be close to the view, within 0.15 of its edges; removed ones
		// must last have been seen more than 0.05 past an edge.
		foreach (var p in last) Assert.True(p.Key ? p.Value > -0.15f && p.Value < 1.15f : p.Value > 1.05f || p.Value < -0.05f);
	}
}
