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

// Play helpers for the game jobs: waiting for a condition, the player's state, tagged objects.
public static class Frames {

	// Runs frames until the condition holds, for at most the given seconds; true if it held.
	public static bool Until (System.Func<bool> done, float seconds) {
		for (int i = 0; i < seconds * 60; i++) {
			if (done()) return true;
			Engine.Step();
		}
		return done();
	}

	public static PlayerScript Player { get { return Play.Get<PlayerScript>("Player"); } }
	public static bool Grounded { get { return Player.rigidbody2D.velocity.y == 0; } }
	public static GameObject[] Tagged (string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	public static float X (GameObject g) { return g.transform.position.x; }

	// The walking enemies on stage (their tagged collider is a child of the Enemy_Script body).
	public static Enemy_Script[] Walkers () {
		return System.Array.ConvertAll(Tagged("Enemy"), c => c.transform.parent.GetComponent<Enemy_Script>());
	}

	// Jumps over whatever comes along the ground (walkers, the bull, rollers) just before it reaches the player.
	public static void Dodge () {
		System.Collections.Generic.Dictionary<GameObject, float> now = new System.Collections.Generic.Dictionary<GameObject, float>();
		foreach (string tag in new[] { "Enemy", "Bull", "Absorber" })
			foreach (GameObject g in Tagged(tag)) {
				float x = Mathf.Abs(X(g)), was;
				now[g] = X(g);
				if (seen.TryGetValue(g, out was) && X(g) * was > 0 && Mathf.Abs(was) > x && Grounded
					&& (x - (tag == "Enemy" ? 0.4f : 0.6f)) / ((Mathf.Abs(was) - x) * 60) < 0.12f) Engine.Touch(200, 200);
			}
		seen = now;
	}
	static System.Collections.Generic.Dictionary<GameObject, float> seen = new System.Collections.Generic.Dictionary<GameObject, float>();

	// A fresh game, a flock of eagles from the left (E); if asked, a shot low in a jump that flies over the walkers and
	// back into the player (two lives); the first walkers shot; a jump and a volley that takes the flock.
	// With a name, drops are tapped away: true if one of that name dropped. Without, true at the first, play frozen.
	public static bool EaglePowerUp (string name, bool loseLives = false) {
		for (int attempt = 0; attempt < 30; attempt++) {
			Play.StartGame();
			Enemy_Script[] first = Walkers();
			if (loseLives) Play.Tap(200, 200);
			for (int i = 0; i < 10; i++) {
				if (loseLives && i == 8) Engine.Touch(600, 200);
				if (i < 6) Engine.Key(KeyCode.E);
				Engine.Step();
			}
			if (!Until(() => Grounded && System.Array.TrueForAll(first, e => e.canBeDestroyed), 2)) continue;
			Play.Tap(600, 200);	// takes the first walkers
			if (loseLives && !Until(() => healthScript.instance.healthDecreaseCount == 2, 2.5f)) continue;
			Play.Tap(200, 200);
			Play.Wait(0.35f);
			for (int i = 0; i < 8; i++) { Play.Tap(600, 200); Play.Wait(0.05f); }
			bool dropped = false;
			Until(() => {
				GameObject block = GameObject.Find("Block");
				dropped |= block != null && (name == null || GameObject.Find(name + "(Clone)") != null);
				if (block != null && name != null) block.SendMessage("OnClick");
				return name == null ? dropped : block == null && Tagged("Eagle").Length == 0 && Time.timeScale > 0;
			}, 2);
			if (dropped && (name == null || Tagged("Eagle").Length == 0)) return true;
		}
		return false;
	}
}
