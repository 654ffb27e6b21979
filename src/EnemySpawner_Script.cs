/*
 * Spawns the enemies of a side-scrolling wave game and escalates them over time. Once started,
 * SpawnRandomEnemy reschedules itself with Invoke. Each call advances timeCount by the delay it
 * schedules, moves to the next phase when timeCount passes that phase's start time, and keeps the
 * left and right enemy counts in balance. When timeCount passes a drawn event time,
 * SpawnRandomEnemy raises the getRollers, getBull or eagleLevel flag and stops rescheduling
 * itself. Update then waits for the field to clear before it starts the special roller, bull or
 * eagle sequence. Reset redraws the event times and destroys the tracked objects.
 */
using UnityEngine;

public class EnemySpawner_Script : MonoBehaviour {

	// Public Attributes
	[SerializeField]
	public int noOfEnemyOnLeft,noOfEnemyOnRight;

	/// <summary>
	/// Indexes the per-phase tables in ConstantsScript and caps which enemyPrefabs can spawn.
	/// </summary>
	public int currentPhase;
	public int bullCount;

	
	
	/// <summary>
	/// Phase n picks from indices 0..n, so this needs at least currentPhase+1 entries.
	/// </summary>
	public GameObject[] enemyPrefabs;
	public GameObject absorberPrefab;
	public GameObject Bull;
	public GameObject Eagle;
	public GameObject Roller;
	public GameObject specialRoller;
	
	// private attributes
	public float timeCount;
	private GameObject enemyToInstantiate;
	private GameObject player;
	private Camera gameCamera;
	private Vector3 playerViewPortPos;
	/// <summary>
	/// Delays between the warning shown in Update and the Invoke that spawns the event.
	/// </summary>
	public float bullWaitTime;
	public float bonusEagleWaitTime;
	public float rollerWaitTime;

	[SerializeField]
	private float getBullTime, getEagleTime, getBonusEagleTime;
	private float getRollerTime, getSpecialRollersTime;
	
	public bool getBull;
	
	#region spawnSpecificAttributes
	public float spawnPosXLeft, spawnPosXRight;
	[SerializeField]
	private GameObject _bull, _Roller;
	/// <summary>
	/// GetBull picks index 0 or 1, so this needs at least two entries.
	/// </summary>
	public Transform[] bullSpawnPositions;
	AlertSystem alertSystem;

	[SerializeField]
	private GameObject _SpecialRoller1, _SpecialRoller2;
	
	[SerializeField]
	private GameObject _eagle;
	[SerializeField]
	private GameObject _absorber;


	[HideInInspector]
	public float spawnYPos;
	#endregion

	#region privateAttributes
	private bool isEnemyOnLeft;


	/// <summary>
	/// Each flag flips on every call, so a self-call made while it is true runs with it false and
	/// schedules normally, which caps a burst at two spawns.
	/// </summary>
	private bool toCallSpawnRandomEnemyAgain,toCallSpawnRandomEagleAgain;
	private bool getRollers;

	/// <summary>
	/// Snapshot of healthDecreaseCount at the last stage change, used to see whether health was
	/// lost during a stage.
	/// </summary>
	int healthCount;

	public bool eagleLevel;
	#endregion
	public bool shieldActive;
	/// <summary>
	/// Assigned in Start, so it is null for any caller that runs before this Start.
	/// </summary>
	public static EnemySpawner_Script instance;

	public float maxSpawnTime = 7f, minSpawnTime = 5f;
	
	public float enemySize = 90;
	
	// Use this for initialization

	int phasesAfterFinal =1;
	void Start () {
		instance = this;
		player = GameObject.FindGameObjectWithTag ("Player");
		gameCamera = Camera.main;
		// Seeds from the clock so spawn patterns differ between runs.
		UnityEngine.Random.seed =(int)System.DateTime.Now.Ticks;
		alertSystem = GetComponent<AlertSystem>();

		// All event times come from the current difficulty's PhaseTimeList row; with entries 1 and
		// 2 at 30 and 60, the bull time falls in [30, 70].
		getBullTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][2] + 10f);
		getEagleTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1] + 5f);
		getRollerTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1] + 10f);
		// The int overload of Range excludes its maximum, so this adds 15 to 29.
		getBonusEagleTime = getBullTime + UnityEngine.Random.Range(15,30);
		getSpecialRollersTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][2],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][2] + 10f);

	}

	/// <summary>
	/// Restores the start-of-run state with freshly drawn event times and destroys every tracked
	/// special enemy.
	/// </summary>
	public void Reset () {
		noOfEnemyOnLeft = 0;
		noOfEnemyOnRight = 0;
		timeCount = 0;
		getBull = false;
		getRollers = false;
		eagleLevel = false;
		shieldActive = false;
		getBullTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][2] + 10f);
		getEagleTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1] + 5f);
		getRollerTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][1] + 10f);
		getBonusEagleTime = getBullTime + UnityEngine.Random.Range(15,30);
		getSpecialRollersTime = UnityEngine.Random.Range((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][2],(float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][2] + 10f);
		
		player.SendMessage("Reset");
		
		// Drops pending event spawns so they cannot appear after the restart.
		CancelInvoke("GetBull");
		CancelInvoke("SpawnRandomEagle");
		CancelInvoke("SpawnSpecialRollers");

		if(_bull != null)	Destroy (_bull);

		if(_eagle != null)	Destroy(_eagle);

		if(_Roller != null)	Destroy(_Roller);

		if(_SpecialRoller1 != null)	Destroy(_SpecialRoller1);
		
		if(_SpecialRoller2 != null)	Destroy(_SpecialRoller2);

		if(_absorber != null)	Destroy(_absorber);

		currentPhase = 0;
		phasesAfterFinal = 1;
	}
	
	// Update is called once per frame
	void Update () {

		// Keyboard shortcuts trigger each spawn type directly.
		if(Input.GetKeyDown(KeyCode.H)) {
			SpawnRandomEnemy();
		}

		if(Input.GetKeyDown(KeyCode.A)) {
			SpawnSpecialRollers();
		}

		if(Input.GetKeyDown(KeyCode.R)) {
			SpawnRoller(0);
		}

		if (Input.GetKeyDown(KeyCode.S)) {
			// Stops normal spawning and requests the bull, as the timed path does.
			CancelInvoke("SpawnRandomEnemy");
			getBull = true;
		}

		if (Input.GetKeyDown(KeyCode.E)) {
			GetEagle(0);
		}

		if (Input.GetKeyDown(KeyCode.T)) {
			eagleLevel =  true;
	  	}

		// The else-if chain gives the bull priority over special rollers, and special rollers
		// priority over the eagle level when several flags are set.
		if (getBull) {
			
			// Waits until no regular enemy is counted and no tracked special object exists;
			// Destroy makes a reference compare equal to null, so this holds once they are gone.
			if(noOfEnemyOnLeft == 0 && noOfEnemyOnRight == 0 && _eagle == null && _absorber == null && _SpecialRoller1 == null && _SpecialRoller2 == null && _Roller == null) {

				// Clearing the flag makes this block run once per request.
				SceneSetup.instance.countTime = false;
				getBull = false;
				player.SendMessage("Bull_Oncoming");
				Invoke("GetBull",bullWaitTime);
				alertSystem.DisplayWarning(true,2);
				alertSystem.DisplayWarning(false,2);
				// Pushes the next bull 40 to 59 units later.
				getBullTime = getBullTime + UnityEngine.Random.Range(40,60);
			} 
		}

		else if(getRollers) {
			if(noOfEnemyOnLeft == 0 && noOfEnemyOnRight == 0 && _Roller == null && _eagle == null && _bull == null && _absorber == null) {
				SceneSetup.instance.countTime = false;
				getRollers = false;
				Invoke("SpawnSpecialRollers",rollerWaitTime);
				alertSystem.DisplayWarning(true,1);
				alertSystem.DisplayWarning(false,1);
				getSpecialRollersTime = getSpecialRollersTime + UnityEngine.Random.Range(20,40);
			}
		}


		else if (eagleLevel) {
			// The eagle level also needs the bull to be gone.
			if(noOfEnemyOnLeft == 0 && noOfEnemyOnRight == 0 && _eagle == null && _absorber == null && _SpecialRoller1 == null && _SpecialRoller2 == null && _Roller == null && _bull == null) {
				SceneSetup.instance.countTime = false;
				eagleLevel = false;
				ScoreManager.EagleScore = 0;
				CancelInvoke("SpawnRandomEnemy");
				CancelInvoke("SpawnSpecialRollers");
				SceneSetup.instance.currentHealth = healthScript.instance.healthDecreaseCount;
				player.GetComponent<PlayerScript>().StartCoroutine("Eagle_Warning");
				alertSystem.DisplayWarning(true,3);
				alertSystem.DisplayWarning(false,3);
				// SpawnRandomEagle reschedules itself, so eagles keep coming until it is
				// cancelled.
				Invoke("SpawnRandomEagle",bonusEagleWaitTime);
			}
		}
	}
	
	/// <summary>
	/// Spawns one regular enemy, advances the phase or stage when due, and then either schedules
	/// the next call or raises a special-event flag.
	/// </summary>
	public void SpawnRandomEnemy() {
		
		toCallSpawnRandomEnemyAgain = !toCallSpawnRandomEnemyAgain;
		
		// The int Range excludes its maximum, so phase 0 always gives prefab 0 and phase 2 gives
		// 0, 1 or 2.
		int enemyPrefabIndex = UnityEngine.Random.Range(0,(currentPhase +1));
		
		enemyToInstantiate = enemyPrefabs[enemyPrefabIndex];
		Vector3 pos = Vector3.zero;
		
		playerViewPortPos = Camera.main.WorldToViewportPoint(player.transform.position);
		
		// Before the last phase, the phase advances when timeCount reaches the next phase's start
		// time.
		if((currentPhase + 1) < ConstantsScript.totalPhases) {
			if((timeCount) >= (float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][(currentPhase+1)]) {

				// No health lost since the last stage change lowers the difficulty index by one,
				// never below 0, and raises the score multiplier; this does not apply when leaving
				// phase 0.
				if(healthScript.instance.healthDecreaseCount - healthCount <= 0 && currentPhase >0){


					SceneSetup.instance.difficulty = (SceneSetup.instance.difficulty - 1 >= 0)? (SceneSetup.instance.difficulty - 1) : 0;
					Debug.Log("CurrentPhase:" + currentPhase + "Current Difficulty: "  + SceneSetup.instance.difficulty.ToString());
					ScoreManager.Multiplier++;

				}
				currentPhase++;
				ScoreManager.Stage = currentPhase;
				alertSystem.DisplayStage();
				healthCount = healthScript.instance.healthDecreaseCount;
				
			}

		}else {
			// After the last phase, extra stages come every phaseConstant units; with a last start
			// of 300 and phaseConstant 60, stages come at 360, 420, and so on.
			if((timeCount) >= ((float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][(currentPhase)] + ConstantsScript.phaseConstant*phasesAfterFinal)) {

				ScoreManager.Stage = currentPhase + phasesAfterFinal;
				alertSystem.DisplayStage();
				phasesAfterFinal ++;

				if(healthScript.instance.healthDecreaseCount - healthCount <= 0){
					SceneSetup.instance.difficulty = (SceneSetup.instance.difficulty - 1 >= 0)? (SceneSetup.instance.difficulty - 1) : 0;
					ScoreManager.Multiplier++;
				}										
				healthCount = healthScript.instance.healthDecreaseCount;
			}
		}

		// With equal counts a coin flip picks the side; otherwise the emptier side is used only
		// when the gap exceeds the phase's allowed difference.
		if(noOfEnemyOnLeft == noOfEnemyOnRight){
			
			int rand_pos = UnityEngine.Random.Range(0,2);
			if (rand_pos == 0) {
				pos = setEnemyInstantiatePos(true);
			}
			else {
				pos = setEnemyInstantiatePos(false);
			}

		} else {
			
			if(noOfEnemyOnLeft < noOfEnemyOnRight){
				// For example, with left 1, right 4 and an allowed difference of 2, the gap of 3
				// exceeds it and the enemy spawns on the left; with right 2 it spawns on the
				// right.
				if((noOfEnemyOnRight - noOfEnemyOnLeft) > (int)ConstantsScript.leftRightEnemyCountDiff[currentPhase]) {
					pos = setEnemyInstantiatePos(true);
				} else {
					pos = setEnemyInstantiatePos(false);
				}
			} else if(noOfEnemyOnLeft > noOfEnemyOnRight){
				if((noOfEnemyOnLeft - noOfEnemyOnRight) > (int)ConstantsScript.leftRightEnemyCountDiff[currentPhase]) {
					pos = setEnemyInstantiatePos(false);
				} else {
					pos = setEnemyInstantiatePos(true);
				}
			}
		}
		
		// Set on the prefab before Instantiate so the clone copies the value.
		enemyToInstantiate.GetComponent<Enemy_Script>().isThisEnemyOnLeft = isEnemyOnLeft;
		GameObject enemy = (Instantiate(enemyToInstantiate,gameCamera.ViewportToWorldPoint(pos),Quaternion.identity)) as GameObject;
		SetEnemyProperties(enemy,true);
		Enemy_Script es = enemy.GetComponent<Enemy_Script>();
		// In the last phase the speeds are left at the prefab's values.
		if(currentPhase < (ConstantsScript.totalPhases - 1))
		{
			if(es.enemyType != Enemy_Script.EnemyType.Enemy2) {
				es.min_enemyMove_Speed = (float)ConstantsScript.EnemyMinSpeedList[(int)SceneSetup.instance.difficulty][currentPhase];
				es.max_enemyMove_Speed = (float)ConstantsScript.EnemyMaxSpeedList[(int)SceneSetup.instance.difficulty][currentPhase];
				es.enemyMove_Speed = UnityEngine.Random.Range((float)ConstantsScript.EnemyMinSpeedList[(int)SceneSetup.instance.difficulty][currentPhase],(float)ConstantsScript.EnemyMaxSpeedList[(int)SceneSetup.instance.difficulty][currentPhase]);
			} else {
				// Enemy2 takes its speeds from the Enemy3 tables.
				es.min_enemyMove_Speed = (float)ConstantsScript.Enemy3MinSpeedList[(int)SceneSetup.instance.difficulty][currentPhase];
				es.max_enemyMove_Speed = (float)ConstantsScript.Enemy3MaxSpeedList[(int)SceneSetup.instance.difficulty][currentPhase];
				es.enemyMove_Speed = UnityEngine.Random.Range((float)ConstantsScript.Enemy3MinSpeedList[(int)SceneSetup.instance.difficulty][currentPhase],(float)ConstantsScript.Enemy3MaxSpeedList[(int)SceneSetup.instance.difficulty][currentPhase]);
			}
			// Animation rate scales with speed and has a floor of 10; speed 2 at deltaTime 0.02
			// gives 20, and speed 0.5 gives 5, which is raised to 10.
			enemy.GetComponent<UI2DSpriteAnimation>().framesPerSecond = (int)(es.enemyMove_Speed*500 * Time.deltaTime)>=10?(int)(es.enemyMove_Speed*500 * Time.deltaTime):10;

		}
		
		// A spawn from prefab 0 on a call that set the toggle to true spawns a second enemy at
		// once; the nested call flips the toggle back and schedules normally.
		if(toCallSpawnRandomEnemyAgain && enemyToInstantiate == enemyPrefabs[0]){
			
			SpawnRandomEnemy();
			
		}
		
		else {
			// The next delay lies within standardDeviation of the table value; this table is
			// indexed by phase first and difficulty second.
			float random = UnityEngine.Random.Range(ConstantsScript.SpawnTimeDifferenceByWave[currentPhase,(int)SceneSetup.instance.difficulty] - ConstantsScript.standardDeviation,ConstantsScript.SpawnTimeDifferenceByWave[currentPhase,(int)SceneSetup.instance.difficulty] + ConstantsScript.standardDeviation);
			// Clears any call still pending, for example after a keyboard-triggered spawn, so only
			// one chain runs.
			CancelInvoke("SpawnRandomEnemy");
			
			// The event branches raise a flag and schedule no next call; Update then runs the
			// event once the field is clear.
			if(timeCount > getSpecialRollersTime) {
				Debug.Log("RollerTime: " + getSpecialRollersTime);
				getRollers = true;
			}

			else if(currentPhase > 1 && timeCount > getBullTime && !shieldActive) {
				Debug.Log("BullTime: " + getBullTime);
				Debug.Log("Left:" + noOfEnemyOnLeft.ToString() + ",Right:" + noOfEnemyOnRight.ToString());
				getBull = true;
				// Both times are moved forward from the old bull time, so the bonus eagle follows
				// 20 to 39 units after it.
				getBonusEagleTime = getBullTime + UnityEngine.Random.Range(20,40);
				getBullTime = getBullTime + UnityEngine.Random.Range(30,50);
			}

			else if(timeCount >= getBonusEagleTime) {

				getBullTime = getBonusEagleTime + UnityEngine.Random.Range(20,40);
				getBonusEagleTime = getBonusEagleTime + UnityEngine.Random.Range(30,50);
				eagleLevel = true;
			}

			else {

				// Only this branch keeps the regular spawn chain going.
				Invoke("SpawnRandomEnemy",random);
				
				if (timeCount >= getEagleTime)
				{
					int rand_pos = UnityEngine.Random.Range(0,2);
					GetEagle(rand_pos);
					getEagleTime = getEagleTime + UnityEngine.Random.Range(7,12);
				}
				else if ((timeCount > getRollerTime) && _absorber == null) {
					int rand_pos = UnityEngine.Random.Range(0,2);
					SpawnRoller(rand_pos);
					getRollerTime = getRollerTime + UnityEngine.Random.Range(20,30);
				}
				else if (currentPhase > 1 && _Roller == null && _absorber == null){
					// From phase 2 on, each call has a 1 in 8 chance to add an absorber when no
					// roller or absorber exists.
					int rand_Prob = UnityEngine.Random.Range(0,8);

				    if(rand_Prob == 0) {
				    	SpawnAbsorber();
				  }

				
				}
			}
			// Added on every branch, so timeCount is the sum of the drawn delays.
			timeCount += random;
		}
	}

	/// <summary>
	/// Spawns eagles in pairs: the first call flips the toggle to true and calls itself, and the
	/// second flips it back and schedules the next pair.
	/// </summary>
	public void SpawnRandomEagle() {
		
		toCallSpawnRandomEagleAgain = !toCallSpawnRandomEagleAgain;
		Vector3 pos = Vector3.zero;
		// Y alternates at random between two heights 0.15 apart in viewport units.
		float Ypos = (UnityEngine.Random.Range(0,2) == 0)? spawnYPos : (spawnYPos - 0.15f);				
		playerViewPortPos = Camera.main.WorldToViewportPoint(player.transform.position);
		// Uses the same side-balancing rule as SpawnRandomEnemy, updating the counts inline.
		if(noOfEnemyOnLeft == noOfEnemyOnRight){
			
			int rand_pos = UnityEngine.Random.Range(0,2);
			if (rand_pos == 0) {
				pos = new Vector3 (spawnPosXLeft, (Ypos +0.25f), playerViewPortPos.z);
				noOfEnemyOnLeft ++;
			}
			else {
				pos = new Vector3 (spawnPosXRight, (Ypos +0.25f), playerViewPortPos.z);
				noOfEnemyOnRight ++;
			}

		} else {
			
			if(noOfEnemyOnLeft < noOfEnemyOnRight){
				
				if((noOfEnemyOnRight - noOfEnemyOnLeft) > (int)ConstantsScript.leftRightEnemyCountDiff[currentPhase]) {
					pos = new Vector3 (spawnPosXLeft, (Ypos + 0.25f), playerViewPortPos.z);
					noOfEnemyOnLeft++;
				} else {
					pos = new Vector3(spawnPosXRight, (Ypos + 0.25f), playerViewPortPos.z);
					noOfEnemyOnRight ++;
				}
			} else if(noOfEnemyOnLeft > noOfEnemyOnRight){
				if((noOfEnemyOnLeft - noOfEnemyOnRight) > (int)ConstantsScript.leftRightEnemyCountDiff[currentPhase]) {
					pos = new Vector3(spawnPosXRight, (Ypos + 0.25f), playerViewPortPos.z);
					noOfEnemyOnRight ++;
				} else {
					pos = new Vector3(spawnPosXLeft, (Ypos + 0.25f), playerViewPortPos.z);
					noOfEnemyOnLeft ++;
				}
			}
		}
		Eagle.GetComponent<Enemy_Script>().isThisEnemyOnLeft = isEnemyOnLeft;
		_eagle = (Instantiate(Eagle,gameCamera.ViewportToWorldPoint(pos),Quaternion.identity)) as GameObject;
		// _eagle keeps only the latest eagle, so Update's clear-field checks see just that one.
		SceneSetup.instance._eagleCount ++;
		SetEnemyProperties(_eagle,false);
		if(toCallSpawnRandomEagleAgain){
			
			SpawnRandomEagle();
			
		}
		
		else {
			// Eagle delays spread four times wider around the phase's base delay than regular
			// enemy delays.
			float random = UnityEngine.Random.Range(ConstantsScript.SpawnTimeDifferenceByWave[currentPhase,(int)SceneSetup.instance.difficulty] - 4*ConstantsScript.standardDeviation,ConstantsScript.SpawnTimeDifferenceByWave[currentPhase,(int)SceneSetup.instance.difficulty] + 4 * ConstantsScript.standardDeviation);
			CancelInvoke("SpawnRandomEagle");
			Invoke("SpawnRandomEagle",random);
		}
	}

	private void GetBull () {
		
		int rand_pos = UnityEngine.Random.Range(0,2);
		
		// Spawns at one of two fixed transforms and keeps the prefab's rotation.
		_bull = (Instantiate(Bull,bullSpawnPositions[rand_pos].position,Bull.transform.rotation)) as GameObject;
		SetEnemyProperties(_bull,false);
	}

	/// <summary>
	/// rand_pos 0 spawns at spawnPosXLeft and any other value at spawnPosXRight.
	/// </summary>
	private void GetEagle (int rand_pos) {
		Vector3 pos;
		if(rand_pos == 0) {

			pos = new Vector3(spawnPosXLeft,spawnYPos + 0.25f,playerViewPortPos.z);
		}

		else{
			pos = new Vector3(spawnPosXRight,spawnYPos + 0.25f,playerViewPortPos.z);
		}

		_eagle = (Instantiate(Eagle,gameCamera.ViewportToWorldPoint(pos),Eagle.transform.rotation)) as GameObject;

		SetEnemyProperties(_eagle,false);
		_eagle.GetComponent<Enemy_Script>().min_EagleMove_Speed = (float)ConstantsScript.EagleSpeedList[(int)SceneSetup.instance.difficulty][currentPhase];
		// Applied after SetEnemyProperties, so the eagle ends at 0.85 × 1.5 of enemySize; with
		// enemySize 90 that is 114.75.
		_eagle.transform.localScale *= 1.5f;
		// These write to the Eagle prefab rather than the new clone, so they affect later Eagle
		// instantiations.
		Eagle.GetComponent<Enemy_Script>().isBonus =false;
		Eagle.GetComponent<Enemy_Script>().isThisEnemyOnLeft = (rand_pos == 0);
	}

	private void SpawnAbsorber () {

		Vector3 pos = gameCamera.ViewportToWorldPoint(Vector3.one);
		Vector3 pos2 = new Vector3(UnityEngine.Random.Range(-0.1f,0.1f),0);
		// X is placed at 0.2 or 0.8 of the viewport width, shifted by up to 0.1 either way.
		if (UnityEngine.Random.Range(0,2) == 0) {
			pos2 += new Vector3(0.2f, pos.y, playerViewPortPos.z);
		}
		else {
			pos2 += new Vector3(0.8f, pos.y, playerViewPortPos.z);
		}
		// Added as a child of the camera object, so it moves with the view.
		_absorber = NGUITools.AddChild(gameCamera.gameObject, absorberPrefab);
		_absorber.transform.position = gameCamera.ViewportToWorldPoint(pos2);
		
	}

	private void SpawnRoller (int rand_pos) {
		if(rand_pos == 0) {
			// Starts well off-screen on the chosen side; ActivateRoller receives the same
			// rand_pos.
			_Roller = (Instantiate (Roller,gameCamera.ViewportToWorldPoint(new Vector3(1.4f,spawnYPos + 0.055f,playerViewPortPos.z)),Roller.transform.rotation)) as GameObject;
		} else {
			_Roller = (Instantiate (Roller,gameCamera.ViewportToWorldPoint(new Vector3(-0.4f ,spawnYPos + 0.055f, playerViewPortPos.z)),Roller.transform.rotation)) as GameObject;
		}
		SetEnemyProperties(_Roller,false);
		alertSystem.DisplayWarning(rand_pos != 0,0);
		_Roller.SendMessage ("ActivateRoller", rand_pos);
	}
	
	/// <summary>
	/// Sends one special roller from each side at once and records that two are active.
	/// </summary>
	private void SpawnSpecialRollers () {
		_SpecialRoller1 = (Instantiate (specialRoller,gameCamera.ViewportToWorldPoint(new Vector3(1.2f,spawnYPos + 0.055f,playerViewPortPos.z)),specialRoller.transform.rotation)) as GameObject;
		SetEnemyProperties(_SpecialRoller1,false);
		int rand_pos = 0;
		_SpecialRoller1.SendMessage ("ActivateRoller", rand_pos);
		
		rand_pos = 1;
		_SpecialRoller2 = (Instantiate (specialRoller,gameCamera.ViewportToWorldPoint(new Vector3(-0.2f ,spawnYPos + 0.055f, playerViewPortPos.z)),specialRoller.transform.rotation)) as GameObject;
		SetEnemyProperties(_SpecialRoller2,false);
		_SpecialRoller2.SendMessage ("ActivateRoller", rand_pos);
		SceneSetup.instance.specialRollersLeft = 2;
		SceneSetup.instance.specialRollersSpawned = true;

		SceneSetup.instance.rollerCount ++;
	}

	private void SetEnemyProperties (GameObject enemy, bool isHuman) {
		// Parented to the camera, so local scale and rotation are relative to it.
		enemy.transform.parent = Camera.main.transform;
		if (isHuman) {
			enemy.transform.localScale = Vector3.one*enemySize;	
		} else {
			
			enemy.transform.localScale = Vector3.one*enemySize*0.85f;	
		}
		enemy.transform.localRotation = Quaternion.identity;
		// Hops only for regular enemies that are not Enemy2, with a 50% chance, once timeCount
		// reaches the current difficulty's PhaseTimeList entry 2.
		if(isHuman && (UnityEngine.Random.Range(0,2) == 1 && enemy.GetComponent<Enemy_Script>().enemyType != Enemy_Script.EnemyType.Enemy2) && timeCount >= (float)ConstantsScript.PhaseTimeList[(int)SceneSetup.instance.difficulty][2]) {
			enemy.SendMessage ("SetHopTrue");
		}
	}

	/// <summary>
	/// Counts the enemy on its side and records the side; viewport x of -0.1 or 1.1 places it just
	/// outside the view.
	/// </summary>
	private Vector3 setEnemyInstantiatePos (bool isLeft) {
		if (isLeft) {
			noOfEnemyOnLeft ++;
			isEnemyOnLeft = true;
			return new Vector3(-0.1f,spawnYPos,playerViewPortPos.z);

		} else {
			noOfEnemyOnRight ++;
			isEnemyOnLeft = false;
			return new Vector3(1.1f,spawnYPos,playerViewPortPos.z);
		}
	}
}
