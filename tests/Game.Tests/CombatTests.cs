// Jobs 5–7: shooting, walking enemies, phases and stages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives whole games through the Play and Frames helpers and checks combat end to end. It covers
/// bullets fired both ways that come back and cost lives, walker waves and their speeds, health
/// bars and kill scores, walkers leaving the screen, and phase changes to difficulty, multiplier
/// and stage label. Each test starts a fresh game and then watches objects frame by frame through
/// callbacks that return true to stop.
/// </summary>
public class CombatTests {

	/// <summary>
	/// World x of the component's object; used to tell a walker's side and how far it has moved.
	/// </summary>
	static float X (Component c) { return c.transform.position.x; }

	[Fact]
	public void BulletsGoBothWaysTurnRedAtTheEdgeComeBackCostALifeAndGoAtTheNextEdge () {
		Play.StartGame();
		Play.Tap(200, 200);
		Play.Wait(0.12f);
		Play.Tap(600, 200);	// low in the jump: over the walkers, then back into the player
		Play.Wait(0.12f);
		Play.Click("Shoot");	// higher: back over the player's head
		GameObject[] bullets = Frames.Tagged("Bullet");
		Assert.Equal(4, bullets.Length);
		// start keeps where each bullet was fired; last keeps its most recent x while it still
		// exists, so it holds its final position after it is destroyed.
		float[] start = Array.ConvertAll(bullets, Frames.X), last = (float[])start.Clone();
		Assert.Equal(2, start.Count(x => x < 0));
		// A zero entry means that bullet has not yet turned red; the first red frame records its
		// x.
		float[] turn = new float[4];
		bool shot = false;
		Assert.True(Frames.Until(() => {
			if (!shot && Frames.Grounded) { shot = true; Engine.Touch(600, 200); }	// takes the walkers of the first wave
			for (int i = 0; i < 4; i++)
				if (bullets[i]) {
					last[i] = Frames.X(bullets[i]);
					if (turn[i] == 0 && bullets[i].GetComponent<SpriteRenderer>().color == Color.red) turn[i] = last[i];
				}
			// Ends once every bullet compares equal to null, that is, all four have been
			// destroyed.
			return Array.TrueForAll(bullets, b => !b);
		}, 4));
		// Multiplying by the start side makes the check side-free: a bullet starting at -0.3 and
		// turning red at -4.9 gives 4.9, inside 4.8–5.1.
		for (int i = 0; i < 4; i++) Assert.InRange(turn[i] * Math.Sign(start[i]), 4.8f, 5.1f);
		// Two bullets came back into the player and each took one life.
		Assert.Equal(2, healthScript.instance.healthDecreaseCount);
		// Of the four final positions, the two returning bullets ended near the player and the
		// other two ended beyond 4.5.
		Assert.Equal(2, last.Count(x => Mathf.Abs(x) < 1));
		Assert.Equal(2, last.Count(x => Mathf.Abs(x) > 4.5f));
		// A bullet that ended far out crossed to the other side: a start of 0.5 and a last x of
		// -4.8 give a negative product.
		for (int i = 0; i < 4; i++) if (Mathf.Abs(last[i]) > 4.5f) Assert.True(last[i] * start[i] < 0);
	}

	[Fact]
	public void WalkersComeInWavesFromBothSidesAtThePhaseSpeedsAndOneTouchingThePlayerEndsTheGame () {
		Play.StartGame();
		Enemy_Script[] first = Frames.Walkers();
		Assert.Equal(2, first.Length);
		Dictionary<Enemy_Script, float> spawned = new Dictionary<Enemy_Script, float>(), last = new Dictionary<Enemy_Script, float>();
		foreach (Enemy_Script e in first) spawned[e] = X(e);
		// A negative product means the first two walkers spawned on opposite sides.
		Assert.True(X(first[0]) * X(first[1]) < 0);
		Play.Wait(0.5f);
		float[] from = Array.ConvertAll(first, X);
		Play.Wait(0.5f);
		for (int i = 0; i < 2; i++) {
			// Speed is the drop in |x| over half a second, for example 4.0 to 3.5 giving 1.0. It
			// must lie between the first entries of the min and max speed lists, with 0.01 of
			// slack.
			float speed = (Mathf.Abs(from[i]) - Mathf.Abs(X(first[i]))) / 0.5f;
			Assert.InRange(speed, (float)ConstantsScript.EnemyMinSpeedList[0][0] - 0.01f, (float)ConstantsScript.EnemyMaxSpeedList[0][0] + 0.01f);
		}
		Assert.True(Frames.Until(() => {
			foreach (Enemy_Script e in Frames.Walkers()) {
				if (!spawned.ContainsKey(e)) spawned[e] = X(e);
				last[e] = X(e);
			}
			return SceneSetup.instance.currentScreen == GameScreen._GameOver;
		}, 8));
		Assert.True(spawned.Count >= 4);
		// At least two walkers spawned beyond x = -5 and at least two beyond x = 5.
		Assert.True(spawned.Values.Count(x => x < -5) >= 2 && spawned.Values.Count(x => x > 5) >= 2);
		// Game over freezes the game by setting the time scale to zero.
		Assert.Equal(0f, Time.timeScale);
		// The walker that touched the player was last seen within 1 of the centre and is now
		// destroyed.
		Assert.Contains(last, p => !p.Key && Mathf.Abs(p.Value) < 1);
	}

	[Fact]
	public void ABulletTakesOneHealthWithTheBarAndDotsAndTheLastKillsForScoreTimesMultiplier () {
		Play.StartGame();
		for (int i = 0; i < 40 && ScoreManager.Multiplier < 2; i++) Play.Key(KeyCode.H);	// on to phase 2: stronger walkers, X2
		Assert.Equal(2, ScoreManager.Multiplier);
		Enemy_Script hurt = null;
		Func<Enemy_Script> Shoot = () => {
			// Taps to shoot only while grounded and only every tenth frame, which spaces the shots
			// out.
			if (Frames.Grounded && Time.frameCount % 10 == 0) Engine.Touch(600, 200);
			// Picks a walker that is moving, still alive and already damaged.
			return Array.Find(Frames.Walkers(), e => e.moveEnemy && e.EnemyHealth > 0 && e.EnemyHealth < e.maxHealth);
		};
		Assert.True(Frames.Until(() => (hurt = Shoot()) != null, 3));
		// The slider shows health as a fraction to three places; 2 health out of 3 gives 0.667.
		Assert.Equal((float)hurt.EnemyHealth / hurt.maxHealth, hurt.GetComponentInChildren<UISlider>().value, 3);
		DottedHealthBar bar = hurt.GetComponentInChildren<DottedHealthBar>();
		// Dot d is shown exactly when d < health; with 2 of 3 health, dots 0 and 1 are on and dot
		// 2 is off.
		for (int d = 0; d < hurt.maxHealth; d++) Assert.Equal(d < hurt.EnemyHealth, bar.dots[d].activeSelf);
		int score = 0, gain = 0;
		List<UnityEngine.Object> stage = null;
		// Each frame snapshots the score plus the walkers and Absorber-tagged objects. Once the
		// hurt walker is gone, it adds 20 for each destroyed walker and 100 for each destroyed
		// absorber, times the multiplier; one walker killed at X2 gives 40.
		Assert.True(Frames.Until(() => {
			if (stage != null && !hurt) {
				foreach (UnityEngine.Object o in stage) if (!o) gain += (o is Enemy_Script ? 20 : 100) * ScoreManager.Multiplier;
				return true;
			}
			Shoot();
			score = ScoreManager.Score;
			stage = new List<UnityEngine.Object>(Frames.Walkers());
			foreach (GameObject a in Frames.Tagged("Absorber")) stage.Add(a);
			return false;
		}, 3));
		Assert.Equal(gain, ScoreManager.Score - score);
		// Keeps stepping phases, at most 40 times, until a walker that can hop appears.
		for (int i = 0; i < 40 && !Array.Exists(Frames.Walkers(), e => e.canHop); i++) Play.Key(KeyCode.H);
		Assert.Contains(Frames.Walkers(), e => e.canHop);	// some of those spawned from phase 2 on hop
	}

	[Fact]
	public void AWalkerThePlayerJumpsOverWalksOffScreenAndIsRemoved () {
		// Retries up to 15 games, since a run ends in game over when the walkers come too close
		// together.
		for (int attempt = 0; attempt < 15; attempt++) {
			Play.StartGame();
			Play.Key(KeyCode.S);	// this first wave only
			Enemy_Script[] pair = Frames.Walkers();
			float[] start = Array.ConvertAll(pair, X), last = (float[])start.Clone();
			Frames.Until(() => {
				Frames.Dodge();
				for (int i = 0; i < 2; i++) if (pair[i]) last[i] = X(pair[i]);
				// Stops at game over (time scale zero) or once both walkers are destroyed.
				return Time.timeScale == 0 || !pair[0] && !pair[1];
			}, 14);
			if (Time.timeScale == 0) continue;	// the two came too close together to jump both
			// Each walker was last seen on the side opposite its spawn, past 4.9.
			for (int i = 0; i < 2; i++) Assert.True(last[i] * start[i] < 0 && Mathf.Abs(last[i]) > 4.9f);
			// Both removed walkers are no longer counted on either side.
			Assert.Equal(0, EnemySpawner_Script.instance.noOfEnemyOnLeft + EnemySpawner_Script.instance.noOfEnemyOnRight);
			return;
		}
		Assert.Fail("the player never got over both walkers");
	}

	[Fact]
	public void EachPhaseShowsItsStageAndAPhaseWithoutLostLivesStepsDifficultyDownAndTheMultiplierUp () {
		Play.StartGame();
		Play.Tap(200, 200);
		Play.Wait(0.12f);
		Play.Tap(600, 200);	// over the walkers and back: two lives lost, difficulty up to Hard
		Assert.True(Frames.Until(() => healthScript.instance.healthDecreaseCount == 2, 2.5f));
		Assert.Equal(Difficulty.Hard, SceneSetup.instance.difficulty);
		Assert.Equal(1, ScoreManager.Multiplier);
		UILabel stage = Play.Get<UILabel>("StageLabel");
		// Indexed by phase, so entry 0 is unused. Phase 1 stays Hard, and each later phase without
		// lost lives steps down once.
		Difficulty[] expected = { Difficulty.Hard, Difficulty.Hard, Difficulty.Medium, Difficulty.Easy };
		for (int phase = 1; phase <= 3; phase++) {
			for (int i = 0; i < 20 && EnemySpawner_Script.instance.currentPhase < phase; i++) Play.Key(KeyCode.H);
			Assert.Equal(phase, EnemySpawner_Script.instance.currentPhase);
			Assert.Equal("STAGE" + phase, stage.text);
			Assert.True(stage.alpha > 0.9f);
			Assert.Equal(expected[phase], SceneSetup.instance.difficulty);
			// The multiplier is 1 in phase 1 and equals the phase number after that.
			Assert.Equal(phase == 1 ? 1 : phase, ScoreManager.Multiplier);
			Assert.Equal("X" + ScoreManager.Multiplier, Play.Get<UILabel>("MultiplierLabel").text);
		}
		// After 2.1 seconds the stage label has fully faded out.
		Play.Wait(2.1f);
		Assert.Equal(0f, stage.alpha);
	}
}
