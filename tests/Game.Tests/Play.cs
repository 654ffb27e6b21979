// Drives the game as the start does: the scene built by GameSceneMod, frames run by the engine stand-in.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {

	// A fresh launch: no stored preferences, the scene loaded and its first frame run.
	public static void Launch (bool tutorialPlayed = true) {
		PlayerPrefs.DeleteAll();
		if (tutorialPlayed) PlayerPrefs.SetInt("TutorialPlayed", 1);
		GameSceneMod.Register();
		Engine.LoadScene("GameSceneMod");
		Engine.Errors = 0;
		Engine.Step();
	}

	// Play from the menu, past the fader.
	public static void StartGame () {
		Launch();
		Click("Play");
		Wait(1.2f);
	}

	public static void Click (string name) {
		GameObject g = GameObject.Find(name);
		Assert.True(g != null, name + " is not showing");
		Assert.True(g.GetComponent<BoxCollider>().enabled, name + " is not clickable");
		g.SendMessage("OnClick");
	}

	public static void Tap (float x, float y) { Engine.Touch(x, y); Engine.Step(); }
	public static void Key (KeyCode key) { Engine.Key(key); Engine.Step(); }
	public static void Wait (float seconds) { Engine.Run(seconds); }
	public static T Get<T> (string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
}
