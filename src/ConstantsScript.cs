/*
 * Holds game tuning values as static fields that other classes read directly. For example,
 * AbsorberScript reads health, roller speeds and score from here. Most tables have five columns,
 * and the ArrayList arrays have three rows. BeginTweenPosition wraps the setup of an NGUI
 * TweenPosition.
 */
using UnityEngine;
using System.Collections;

public class ConstantsScript : MonoBehaviour {

	// main purpose of the following function is to store all global/ project specific constants

	public static float minTimeDifferenceBetweenTwoEnemySpawn = 0.6f;
	public static float maxTimeDifferenceBetweenTwoEnemySpawn = 1f;

	/// <summary>
	/// Five rows by three columns. Values are read with two indices.
	/// </summary>
	public static float[,] SpawnTimeDifferenceByWave = new float[,] {
		{1.4f, 1.5f, 1.6f},  	// STAGE 1 - PHASE 1,2,3
		{1.3f, 1.5f, 1.6f},  	// STAGE 2 - PHASE 1,2,3
		{1.2f, 1.4f, 1.5f},  	// STAGE 3 - PHASE 1,2,3
		{1.1f, 1.3f, 1.3f},  	// STAGE 4 - PHASE 1,2,3
		{1.1f, 1.1f, 1.1f}   	// STAGE 5 - PHASE 1,2,3
	};
	public static float standardDeviation = 0.2f; // +- (0<n<1)

	// PHASE TIME LIST
	public enum phases {phase1, phase2, phase3, phase4};
	public static int totalPhases = 5; // increase whenever adding a new phase
	/// <summary>
	/// Each ArrayList holds boxed floats, so reads need a cast to float. Each row has five entries.
	/// </summary>
	public static ArrayList[] PhaseTimeList = new ArrayList[]{
		new ArrayList(new float[] {0, 3, 20, 35, 45}),
		new ArrayList(new float[] {0, 3, 20, 35, 45}),
		new ArrayList(new float[] {0, 3, 20, 35, 45})
	};
	public static int phaseConstant = 20;
	public static int totalPowerUps = 3;
	public static int maxSuperBullets = 10;
	/// <summary>
	/// Plain absorbers and normal rollers share this value. Four hits match the three patches a
	/// roller shows before it dies.
	/// </summary>
	public static int absorberHealth = 4;
	/// <summary>
	/// Six hits take a special roller from scale 5 down to 2.5, at 0.5 per surviving hit.
	/// </summary>
	public static int specialRollerHealth = 6;
	/// <summary>
	/// Indexed by SceneSetup.instance.rollerCount, so valid indices are 0 to 4.
	/// </summary>
	public static int[] rollerSpeeds = new int[]{ 900, 1100, 1200, 1300, 1400 };
	public static int[] PowerUpProbability = new int[]{5, 4, 3};
	public static ArrayList leftRightEnemyCountDiff = new ArrayList(new int[]{ 0, 2, 3, 3, 3 });

	/// <summary>
	/// AbsorberScript appends the number of hits taken to this prefix.
	/// </summary>
	public static string absorberFamilySpriteName = "absorver final";

	public static int ShieldTime = 15;
	public static float ShieldDamage = 0.25f;

	// Enemy speed

	public static ArrayList[] EnemyMinSpeedList = new ArrayList[]{
		new ArrayList(new float[] {1, 1.25f, 1.75f, 2, 2.5f}),
		new ArrayList(new float[] {1, 1.25f, 1.5f, 1.75f, 2.25f}),
		new ArrayList(new float[] {1, 1.1f, 1.25f, 1.75f, 2})
	};

	/// <summary>
	/// Each entry is at least the matching entry in EnemyMinSpeedList.
	/// </summary>
	public static ArrayList[] EnemyMaxSpeedList = new ArrayList[]{
		new ArrayList(new float[] {2, 2.25f, 2.5f, 2.75f, 3}),
		new ArrayList(new float[] {1.5f, 1.5f, 2, 2.25f, 2.5f}),
		new ArrayList(new float[] { 1.25f, 1.5f, 1.75f, 2, 2.5f})
	};
	
	/// <summary>
	/// The matching entries in Enemy3MaxSpeedList are all at least these values.
	/// </summary>
	public static ArrayList[] Enemy3MinSpeedList = new ArrayList[]{
		new ArrayList(new float[] {1, 1, 1.5f, 1.75f, 2}),
		new ArrayList(new float[] {0.5f, 0.75f, 1.25f, 1.5f, 2}),
		new ArrayList(new float[] {0.5f, 0.5f, 1, 1.25f, 1.75f})
	};
	
	public static ArrayList[] Enemy3MaxSpeedList = new ArrayList[]{
		new ArrayList(new float[] {1.5f, 1.75f, 1.75f, 2f, 2.5f}),
		new ArrayList(new float[] {0.75f, 1, 1.5f, 1.75f, 2.25f}),
		new ArrayList(new float[] {0.75f, 0.75f, 1.25f, 1.75f, 2.25f})
	};

	public static int EnemyHoppingProbability = 5;
	public static float HopDistanceX = 0.1f;		// viewport coords
	public static float HopDistanceY = 5.25f;

	/// <summary>
	/// Together with bullMaxTurns, this gives a range of 7 to 11 turns.
	/// </summary>
	public static int bullMinTurns = 7;
	public static int bullMaxTurns = 11;

	public static ArrayList[] bullSpeeds = new ArrayList[]{
		new ArrayList(new float[]{6, 6.2f, 6.3f, 6.5f, 6.5f}), 
		new ArrayList(new float[]{6, 6.1f, 6.2f, 6.3f, 6.4f}), 
		new ArrayList(new float[]{5.8f, 6, 6.1f, 6.2f, 6.4f})
	};

	public static int BullScore = 500;
	
	// Eagle
	public static ArrayList[] EagleSpeedList = new ArrayList[]{
		new ArrayList(new float[] {1.5f, 1.5f, 2, 2.5f, 3}),
		new ArrayList(new float[] {1, 1.25f, 1.5f, 1.75f, 2.25f}),
		new ArrayList(new float[] { 1, 1, 1.25f, 1.5f, 2})
	};
	
	/// <summary>
	/// Paid per eagle in the bonus, so 3 eagles give 150.
	/// </summary>
	public static int EagleScore = 50;
	
	/// <summary>
	/// Scaled by ScoreManager.Multiplier when an absorber dies.
	/// </summary>
	public static int AbsorberScore = 100;
	
	public static void BeginTweenPosition(GameObject go, float duration, Vector3 toPosition, Vector3 fromPosition, UITweener.Method tweenMethod,
	                               GameObject _eventReceiver, string _callWhenFinished)
	{
		
		TweenPosition t = TweenPosition.Begin(go, duration, toPosition);
		
		// Begin sets only the target, so the start point is overwritten here. The tween then runs
		// from fromPosition to toPosition.
		t.from = fromPosition;
		t.method = tweenMethod;
		t.eventReceiver = _eventReceiver;
		// When the tween ends, NGUI calls the method with this name on _eventReceiver.
		t.callWhenFinished = _callWhenFinished;
		
	}
}
