// Jobs 8–12: eagles, power-ups, the bull, rollers, the eagle bonus level.
using System;
using UnityEngine;
using Xunit;

public class SpecialEnemiesTests {

	// A score pop-up showing that text (in the gameplay panel).
	static bool PopUp (string text) {
		// Only the panel's direct children are searched, matching both the pop-up prefab's clone
		// name and its text.
		Transform panel = GameObject.Find("GamePlayPanel").transform;
		for (int i = 0; i < panel.childCount; i++)
			if (panel.GetChild(i).name == "ScorePopUp(Clone)" && panel.GetChild(i).GetComponent<UILabel>().text == text) return true;
		return false;
	}

	// The eagles in play (the menu's intro eagle carries the same tag).
	static GameObject[] Eagles () {
		// The menu's intro eagle has no Enemy_Script, so this filter leaves only the eagles in
		// play.
		return Array.FindAll(Frames.Tagged("Eagle"), e => e.GetComponent<Enemy_Script>() != null);
	}

	// The sprites of the side warnings showing.
	static string[] Warnings () {
		// Each warning's Item child holds the sprite that tells which opponent is coming.
		return Array.ConvertAll(Frames.Tagged("GUIWarning"), w => w.transform.Find("Item").GetComponent<UISprite>().spriteName);
	}

	// The tutorial up to its shooting step: a stage without walkers, where the player may shoot.
	static void TutorialShootingStep () {
		// The tutorial first asks for a jump; tapping the left side jumps, which moves it on to
		// the shooting step, and the test waits until the player has landed there.
		Play.Launch();
		Play.Click("Tutorial");
		Assert.True(Frames.Until(() => SceneSetup.instance.tutorialLabel.text.Contains("jump"), 3));
		Play.Tap(200, 200);
		Assert.True(Frames.Until(() => Frames.Player.shootTutorial && Frames.Grounded, 5));
	}

	// The first walkers shot down as soon as both are on screen.
	static void ShootFirstWave () {
		// Destroyed walkers compare false, so !pair[0] && !pair[1] means both were shot.
		Enemy_Script[] pair = Frames.Walkers();
		Assert.True(Frames.Until(() => Array.TrueForAll(pair, e => e.canBeDestroyed), 2));
		Play.Tap(600, 200);
		Assert.True(Frames.Until(() => !pair[0] && !pair[1], 1.5f));
	}

	[Fact]
	public void AnEagleFliesAboveTurnsAtTheEdgeAndShotDownScoresWithAPopUp () {
		Play.StartGame();
		Play.Key(KeyCode.S);	// no more walkers; the bull waits for the eagle
		Play.Key(KeyCode.E);
		ShootFirstWave();
		GameObject eagle = Frames.Tagged("Eagle")[0];
		// The eagle must fly clearly above the player, with margins of 0.2 below it and 0.6 above
		// the player.
		Assert.True(eagle.transform.position.y - 0.2f > Frames.Player.transform.position.y + 0.6f);
		float far = -10;
		// far keeps the largest x reached, and the wait ends once the eagle has turned back 0.5
		// from that point; that turning point must lie between 4.9 and 5.5.
		Assert.True(Frames.Until(() => (far = Mathf.Max(far, Frames.X(eagle))) > Frames.X(eagle) + 0.5f, 8));
		Assert.InRange(far, 4.9f, 5.5f);
		int score = ScoreManager.Score;
		Assert.True(Frames.Until(() => Frames.X(eagle) < 4, 3));
		// A jump, then up to five shots 0.08 apart, stopping as soon as the eagle is gone.
		Play.Tap(200, 200);
		Play.Wait(0.4f);
		for (int i = 0; i < 5 && eagle; i++) { Play.Tap(600, 200); Play.Wait(0.08f); }
		Assert.True(Frames.Until(() => !eagle, 1));
		Assert.True(PopUp("+50"));
		// The score gain is EagleScore times the multiplier, and the pop-up shows +50.
		Assert.Equal(ConstantsScript.EagleScore * ScoreManager.Multiplier, ScoreManager.Score - score);
	}

	[Fact]
	public void AnEagleNotShotLeavesAfterItsTurnsAndTheBullWaitingForItComes () {
		Play.StartGame();
		Play.Key(KeyCode.S);
		Play.Key(KeyCode.E);
		ShootFirstWave();
		GameObject eagle = Eagles()[0];
		float last = 0;
		// The eagle's x is tracked while it lives, for up to 45 seconds; it must vanish beyond 4.9
		// from the centre, that is, off stage and not shot.
		Assert.True(Frames.Until(() => { if (eagle) last = Frames.X(eagle); return !eagle; }, 45));
		Assert.True(Mathf.Abs(last) > 4.9f);
		// Within half a second of the eagle leaving, the bull's warning shows.
		Assert.True(Frames.Until(() => Warnings().Length > 0, 0.5f));
		Assert.Equal("warning_bull", Warnings()[0]);
	}

	[Fact]
	public void AShotEagleMayDropAPowerUpThatFreezesPlayUntilItsBlockIsTapped () {
		// With no name given, EaglePowerUp returns as soon as a Block appears, with play frozen.
		Assert.True(Frames.EaglePowerUp(null));
		Engine.Step();
		Assert.Equal(0f, Time.timeScale);
		// Positions sampled while frozen must not change over half a second.
		Vector3 player = Frames.Player.transform.position, walker = Frames.Walkers()[0].transform.position;
		Play.Wait(0.5f);
		Assert.Equal(player, Frames.Player.transform.position);
		Assert.Equal(walker, Frames.Walkers()[0].transform.position);
		while (GameObject.Find("Block") != null) Play.Click("Block");
		Assert.Equal(1f, Time.timeScale);
		Play.Wait(0.1f);
		Assert.NotEqual(walker, Frames.Walkers()[0].transform.position);
	}

	[Fact]
	public void TheHealthPowerUpGivesALifeBack () {
		// Two lives are lost first, so the drop must give one back. With lost = 1, sprite 0 stays
		// hidden and sprites 1 and 2 show.
		Assert.True(Frames.EaglePowerUp("HealthPowerUp", true));	// with two lives lost
		int lost = healthScript.instance.healthDecreaseCount;
		Assert.InRange(lost, 0, 1);
		for (int i = 0; i < 3; i++) Assert.Equal(i >= lost, healthScript.instance.healthSprites[i].activeSelf);
	}

	[Fact]
	public void TheShieldDrainsKillsTheWalkersItTouchesAndEndsOnAnAbsorber () {
		Assert.True(Frames.EaglePowerUp("ShieldPowerUp"));
		Play.Key(KeyCode.S);	// no more walkers, nor drops from eagles the volley might still meet
		GameObject shield = Frames.Player.transform.Find("Shield").gameObject;
		UISlider bar = shield.GetComponentInChildren<UISlider>();
		Assert.True(shield.activeSelf);
		float full = bar.value;
		Play.Wait(0.3f);
		// After 0.3 seconds the bar has dropped by 0.3 / ShieldTime (±0.001), so it drains evenly
		// from full over ShieldTime seconds.
		Assert.InRange(full - bar.value, 0.3f / ConstantsScript.ShieldTime - 0.001f, 0.3f / ConstantsScript.ShieldTime + 0.001f);
		int score = ScoreManager.Score;
		Enemy_Script[] walkers = Frames.Walkers();
		float[] last = new float[walkers.Length];
		// Each walker's last x is recorded until any one of them is destroyed.
		Assert.True(Frames.Until(() => {
			for (int i = 0; i < walkers.Length; i++) if (walkers[i]) last[i] = walkers[i].transform.position.x;
			return Array.Exists(walkers, e => !e);
		}, 6));
		// Each destroyed walker is worth 20 times the multiplier.
		Assert.Equal(20 * ScoreManager.Multiplier * Array.FindAll(walkers, e => !e).Length, ScoreManager.Score - score);
		// At least one walker died within 1 of the centre, where the shield touched it.
		Assert.Contains(last, x => Mathf.Abs(x) < 1);
		Play.Key(KeyCode.A);	// two special rollers, into the shield
		Assert.True(Frames.Until(() => Array.FindAll(Frames.Tagged("Absorber"), g => g.name == "SpecialRoller(Clone)").Length == 0, 1.5f));
		// Absorbing the two rollers leaves the bar at 0.1, to two decimals; the shield then
		// switches off within 2 seconds while play goes on.
		Assert.Equal(0.1f, bar.value, 2);
		Assert.True(Frames.Until(() => !shield.activeSelf, 2));
		Assert.False(Frames.Player.shieldActive);
		Assert.Equal(GameScreen._Playing, SceneSetup.instance.currentScreen);
	}

	[Fact]
	public void SuperBulletsAreTenTwoAShotCountedOnTheLabelAndPassThroughWalkers () {
		Assert.True(Frames.EaglePowerUp("SuperBulletsPowerUp"));
		UILabel label = Frames.Player.SuperBulletsItem.transform.Find("SuperBulletsLabel").GetComponent<UILabel>();
		Play.Wait(1);	// the power-ups fly to their place
		Assert.Equal("10", label.text);
		Assert.True(Frames.Player.SuperBulletsItem.activeSelf);
		Enemy_Script walker = null;
		// Waits for a walker that can be shot and is within 4 of the centre.
		Assert.True(Frames.Until(() => (walker = Array.Find(Frames.Walkers(), e => e.canBeDestroyed && Mathf.Abs(e.transform.position.x) < 4)) != null, 3));
		float at = Mathf.Abs(walker.transform.position.x);
		Play.Tap(600, 200);
		// A product of x values above zero means the bullet is on the walker's side; there must be
		// exactly one such super bullet.
		GameObject[] shots = Array.FindAll(Frames.Tagged("Bullet"), b => b.name == "SuperBullet(Clone)" && Frames.X(b) * walker.transform.position.x > 0);
		Assert.Single(shots);
		// Each shot uses two: 10 becomes 8 after the first tap and 0 after the fifth, and at 0 the
		// item is hidden.
		for (int left = 8; left >= 0; left -= 2) {
			Assert.Equal(left.ToString(), label.text);
			Assert.Equal(left > 0, Frames.Player.SuperBulletsItem.activeSelf);
			Play.Wait(0.05f);
			if (left > 0) Play.Tap(600, 200);
		}
		Func<int> normal = () => Array.FindAll(Frames.Tagged("Bullet"), b => b.name == "Bullet(Clone)").Length;
		int before = normal();
		Play.Tap(600, 200);
		Assert.Equal(before + 2, normal());	// after the tenth, a normal pair
		Assert.True(Frames.Until(() => !walker, 1));
		// The walker is gone while the same super bullet flies on past the walker's distance plus
		// 0.5, so it passed through.
		Assert.True(Frames.Until(() => Mathf.Abs(Frames.X(shots[0])) > at + 0.5f, 1));
	}

	[Fact]
	public void TheBullIsAnnouncedStopsShootingChargesTurnAfterTurnAndLeavesWithItsScoreThenWalkersResume () {
		Play.StartGame();
		Play.Key(KeyCode.S);
		ShootFirstWave();	// the bull waits for an empty stage
		// The warnings show on both sides within 0.2 seconds.
		Assert.True(Frames.Until(() => Frames.Tagged("GUIWarning").Length > 0, 0.2f));
		Assert.Equal(new[] { "warning_bull", "warning_bull" }, Warnings());
		PlayerScript player = Frames.Player;
		Assert.True(player.bullWarning.GetComponent<SpriteRenderer>().enabled);
		// No bullet appears while the bull is announced.
		Play.Click("Shoot");
		Assert.Empty(Frames.Tagged("Bullet"));
		Play.Wait(1.1f);
		Assert.True(player.playerAnimator.GetBool("Bull"));
		Assert.Equal("Base_Layer.player_cloth", player.playerAnimator.state);
		Assert.True(Frames.Until(() => Frames.Tagged("Bull").Length > 0, 1.5f));
		Enemy_Script bull = Frames.Tagged("Bull")[0].GetComponent<Enemy_Script>();
		int score = ScoreManager.Score, turns = 0;
		// Dodge runs every frame and the bull's turn count is recorded; the wait also ends on a
		// time scale of 0, and the screen check that follows then fails.
		Assert.True(Frames.Until(() => {
			Frames.Dodge();
			if (bull) turns = bull.bullTurns;
			return !bull || Time.timeScale == 0;
		}, 40));
		Assert.Equal(GameScreen._Playing, SceneSetup.instance.currentScreen);
		// The number of turns must lie between bullMinTurns and bullMaxTurns, and the bull leaves
		// with BullScore times the multiplier.
		Assert.InRange(turns, ConstantsScript.bullMinTurns, ConstantsScript.bullMaxTurns);
		Assert.Equal(ConstantsScript.BullScore * ScoreManager.Multiplier, ScoreManager.Score - score);
		Assert.True(PopUp("+" + ConstantsScript.BullScore));
		Assert.True(player.allowShooting);
		Assert.False(player.playerAnimator.GetBool("Bull"));
		Assert.NotEmpty(Frames.Walkers());
	}

	[Fact]
	public void RollersAreAnnouncedRollInTakePatchesAndGoWithTheirScoreSpecialRollersShrinkThenWalkersResume () {
		TutorialShootingStep();
		// The first roller has no warning checked; Dodge jumps it until it leaves. The second
		// brings a single warning with its icon spinning.
		Play.Key(KeyCode.R);
		GameObject roller = Frames.Tagged("Absorber")[0];
		Assert.True(Frames.Until(() => { Frames.Dodge(); return !roller; }, 6));	// jumped over, gone past the far edge
		Play.Key(KeyCode.R);
		Assert.Equal(new[] { "warning_roller" }, Warnings());
		Assert.True(Frames.Tagged("GUIWarning")[0].transform.Find("Item").GetComponent<TweenRotation>().enabled);
		roller = Frames.Tagged("Absorber")[0];
		Assert.True(Frames.Until(() => Frames.X(roller) < 4, 3));
		int score = ScoreManager.Score;
		// Each of the first three hits shows patch number hit while the later patches stay off; a
		// fourth shot destroys the roller.
		for (int hit = 0; hit < 3; hit++) {
			Play.Tap(600, 200);
			Assert.True(Frames.Until(() => roller.transform.Find("Patch_" + hit).gameObject.activeSelf, 1));
			for (int p = hit + 1; p < 3; p++) Assert.False(roller.transform.Find("Patch_" + p).gameObject.activeSelf);
		}
		Play.Tap(600, 200);
		Assert.True(Frames.Until(() => !roller, 1));
		Assert.Equal(ConstantsScript.AbsorberScore * ScoreManager.Multiplier, ScoreManager.Score - score);
		Assert.True(PopUp("+" + ConstantsScript.AbsorberScore));
		Assert.True(Frames.Until(() => Frames.Tagged("Bullet").Length == 0, 3));	// the other side's bullets back

		Play.Key(KeyCode.A);
		Play.Tap(600, 200);
		GameObject[] special = Frames.Tagged("Absorber");
		Assert.Equal(2, special.Length);
		// The two special rollers come from opposite sides, since the product of their x values is
		// negative, and each must shrink to a scale of 4.5.
		Assert.True(Frames.X(special[0]) * Frames.X(special[1]) < 0);
		Assert.True(Frames.Until(() => Array.TrueForAll(special, r => r.transform.localScale.x == 4.5f), 1));
		score = ScoreManager.Score;
		Assert.True(Frames.Until(() => { Frames.Dodge(); return !special[0] && !special[1]; }, 2));
		Assert.Equal(2 * ConstantsScript.AbsorberScore * ScoreManager.Multiplier, ScoreManager.Score - score);
		Assert.Equal(GameScreen._Playing, SceneSetup.instance.currentScreen);
		Assert.True(Frames.Until(() => Frames.Walkers().Length > 0, 0.5f));
		// The walkers come back and the tutorial is still running.
		Assert.True(SceneSetup.instance.isPlayingTutorial);
	}

	[Fact]
	public void SpecialRollersShotAtEachHitGoBeforeTheCentre () {
		TutorialShootingStep();
		Play.Key(KeyCode.A);
		GameObject[] special = Frames.Tagged("Absorber");
		// specialRollerHealth shots, 0.05 apart; both rollers must be gone within 0.5 seconds,
		// each last seen more than 0.5 from the centre.
		for (int hit = 0; hit < ConstantsScript.specialRollerHealth; hit++) { Play.Tap(600, 200); Play.Wait(0.05f); }
		float[] last = new float[2];
		Assert.True(Frames.Until(() => {
			for (int i = 0; i < 2; i++) if (special[i]) last[i] = Frames.X(special[i]);
			return !special[0] && !special[1];
		}, 0.5f));
		Assert.True(Mathf.Abs(last[0]) > 0.5f && Mathf.Abs(last[1]) > 0.5f);
		Assert.Equal(GameScreen._Playing, SceneSetup.instance.currentScreen);
	}

	[Fact]
	public void TheEagleLevelIsAnnouncedSendsEaglesInPairsCountsEachShotAndEndsOnAHitWithItsBonus () {
		TutorialShootingStep();
		int lives = healthScript.instance.healthDecreaseCount;
		// T announces the eagle level on both sides and stops shooting until the level flag turns
		// on.
		Play.Key(KeyCode.T);
		Assert.Equal(new[] { "warning_eagles", "warning_eagles" }, Warnings());
		Assert.False(Frames.Player.allowShooting);
		Assert.True(Frames.Until(() => SceneSetup.instance.eagleLevel, 2.5f));
		Assert.True(Frames.Until(() => Eagles().Length > 0, 1.5f));
		GameObject[] pair = Eagles();
		Assert.Equal(2, pair.Length);
		// Once both eagles are within 4.5 of the centre, the player jumps and fires four times,
		// 0.15, 0.2, 0.2 and 0.3 seconds apart.
		Assert.True(Frames.Until(() => Array.TrueForAll(pair, e => Mathf.Abs(Frames.X(e)) < 4.5f), 2));
		Play.Tap(200, 200);
		foreach (float wait in new[] { 0.15f, 0.2f, 0.2f, 0.3f }) {	// shots low and high in the jump
			Play.Wait(wait);
			Play.Tap(600, 200);
		}
		Assert.True(Frames.Until(() => !SceneSetup.instance.eagleLevel, 10));
		// At the end of the level, play freezes and no life has been lost.
		int eagles = ScoreManager.EagleScore, score = ScoreManager.Score;
		Assert.True(eagles > 0);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(lives, healthScript.instance.healthDecreaseCount);
		GameObject message = GameObject.Find("EagleMessage(Clone)");
		// The message reads "X  n = 50n": with 3 eagles, "X  3 = 150". That bonus is added once
		// play resumes.
		Assert.Equal("X  " + eagles + " = " + 50 * eagles, message.transform.Find("Label").GetComponent<UILabel>().text);
		Assert.Empty(Eagles());
		Assert.True(Frames.Until(() => Time.timeScale == 1, 2));
		Assert.Equal(50 * eagles, ScoreManager.Score - score);
		Assert.True(PopUp("+" + 50 * eagles));
		Assert.True(Frames.Until(() => Frames.Walkers().Length > 0, 1.2f));
	}
}
