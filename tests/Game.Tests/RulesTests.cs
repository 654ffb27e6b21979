// The rules the jobs rest on: phases and stages, spawn sides, health, the best score.
using System;
using UnityEngine;
using Xunit;

public class RulesTests {

	/// <summary>
	/// Only row 0 of PhaseTimeList is read, so every phase time in these tests comes from the same
	/// row, cast to float.
	/// </summary>
	static float PhaseTime (int phase) { return (float)ConstantsScript.PhaseTimeList[0][phase]; }

	// Sets the spawn-loop time, then lets the spawner's own method decide.
	static void SpawnAt (float time) {
		EnemySpawner_Script.instance.timeCount = time;
		EnemySpawner_Script.instance.SpawnRandomEnemy();
	}

	/// <summary>
	/// Spawns at the given time and then checks five results together: phase, stage, the alert's
	/// "STAGE"+n label, the "X"+n multiplier label and the difficulty. For example, Step(t, 4, 5,
	/// 4, Easy) expects STAGE5 and X4.
	/// </summary>
	static void Step (float time, int phase, int stage, int multiplier, Difficulty difficulty) {
		SpawnAt(time);
		Assert.Equal(phase, EnemySpawner_Script.instance.currentPhase);
		Assert.Equal(stage, ScoreManager.Stage);
		Assert.Equal("STAGE" + stage, SceneSetup.instance.GetComponent<AlertSystem>().StageLabel.text);
		Assert.Equal("X" + multiplier, Play.Get<UILabel>("MultiplierLabel").text);
		Assert.Equal(difficulty, SceneSetup.instance.difficulty);
	}

	[Fact]
	public void PhasesAndStagesAdvanceWithTheSpawnTimeAndPayOnlyWhenNoLifeWasLost () {
		Play.StartGame();
		Step(PhaseTime(1), 1, 1, 1, Difficulty.Easy);
		// This lost life is why the phase-2 step expects the multiplier to stay at 1 with Medium
		// difficulty, while phase 3, with no further loss, expects X2.
		healthScript.instance.decreaseHealth();
		Step(PhaseTime(2), 2, 2, 1, Difficulty.Medium);
		Step(PhaseTime(3), 3, 3, 2, Difficulty.Easy);
		Step(PhaseTime(4), 4, 4, 3, Difficulty.Easy);
		// Stage 5 begins one phaseConstant past the last phase time. At 0.1 before it the stage is
		// still 4, and each further phaseConstant adds one stage and one multiplier step.
		float stageTime = PhaseTime(4) + ConstantsScript.phaseConstant;
		Step(stageTime - 0.1f, 4, 4, 3, Difficulty.Easy);
		Step(stageTime, 4, 5, 4, Difficulty.Easy);
		Step(stageTime + ConstantsScript.phaseConstant, 4, 6, 5, Difficulty.Easy);
		// A Restart counts the stages past the final phase afresh.
		Moves.GameOver();
		Play.Click("Restart");
		// All four phase times run in order before the stage time, and stage 5 is expected rather
		// than 7.
		foreach (int phase in new[] { 1, 2, 3, 4 }) SpawnAt(PhaseTime(phase));
		SpawnAt(stageTime);
		Assert.Equal(5, ScoreManager.Stage);
	}

	// Phase 1 allows a gap of 2: the side that leads gets more until it leads by 3, then the other side.
	[Theory]
	[InlineData(2, 0, true, false)]
	[InlineData(3, 0, false, false)]
	[InlineData(0, 2, false, false)]
	[InlineData(0, 3, true, false)]
	[InlineData(3, 0, false, true)]	// the eagle level's eagles too
	public void SpawnSideFollowsTheAllowedGap (int left, int right, bool onLeft, bool eagle) {
		Play.StartGame();
		EnemySpawner_Script spawner = EnemySpawner_Script.instance;
		spawner.currentPhase = 1;
		spawner.noOfEnemyOnLeft = left;
		spawner.noOfEnemyOnRight = right;
		Transform camera = Camera.main.transform;
		// The child count before spawning is the index the new enemy takes under the camera, so
		// its x sign gives the side, with x < 0 meaning left.
		int before = camera.childCount;
		if (eagle) spawner.SpawnRandomEagle(); else SpawnAt(PhaseTime(1) + 1);
		Assert.Equal(onLeft, camera.GetChild(before).position.x < 0);
	}

	[Fact]
	public void LostLifeLowersTheMultiplierAndEagleLevelHitCostsNone () {
		Play.StartGame();
		healthScript health = healthScript.instance;
		// From 3, one lost life brings the multiplier to 2.
		ScoreManager.Multiplier = 3;
		health.decreaseHealth();
		Assert.Equal(1, health.healthDecreaseCount);
		Assert.Equal(2, ScoreManager.Multiplier);
		Assert.False(health.healthSprites[0].activeSelf);
		// After one loss, two increases leave the count at 0, not -1.
		health.IncreaseHealth();
		health.IncreaseHealth();
		Assert.Equal(0, health.healthDecreaseCount);
		Assert.True(health.healthSprites[0].activeSelf);
		// While cantHit is set, decreaseHealth leaves the count unchanged.
		health.cantHit = true;
		health.decreaseHealth();
		Assert.Equal(0, health.healthDecreaseCount);
		health.cantHit = false;
		health.decreaseHealth();
		// The eagle level begins as the spawner starts it: the health is saved, then the flag set.
		SceneSetup.instance.currentHealth = health.healthDecreaseCount;
		SceneSetup.instance.eagleLevel = true;
		// The count is 1 from the loss just before. This hit keeps it at 1, sets cantHit and ends
		// the eagle level.
		health.decreaseHealth();
		Assert.Equal(1, health.healthDecreaseCount);
		Assert.True(health.cantHit);
		Assert.False(SceneSetup.instance.eagleLevel);
		Assert.True(Frames.Until(() => !health.cantHit, 4), "hits stay blocked after the eagle level");
		Assert.False(health.healthSprites[0].activeSelf);
		Assert.True(health.healthSprites[1].activeSelf && health.healthSprites[2].activeSelf);
		Assert.Equal(GameScreen._Playing, Moves.Screen);
	}

	[Theory]
	[InlineData(41, true)]
	[InlineData(40, false)]
	public void StarAndYellowBestOnlyForAScoreAboveTheBest (int score, bool best) {
		Play.StartGame();
		// With a stored best of 40, a score of 41 is new but 40 is not, and the label shows the
		// larger of the two.
		PlayerPrefs.SetInt("HighScore", 40);
		ScoreManager.Score = score;
		ScoreManager.PostScore();
		Assert.Equal(best, HomeMenu.instance.highScoreStar.activeSelf);
		Assert.Equal(best ? Color.yellow : Color.white, HomeMenu.instance.highScoreLbl.color);
		Assert.Equal("Best : " + Math.Max(score, 40), HomeMenu.instance.highScoreLbl.text);
	}
}
