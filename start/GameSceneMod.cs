// The scene GameSceneMod, built in code as the editor's inspector would have wired it (no scene file).
// Art and sounds are blank placeholders: empty sprites and named audio clips. Sizes are in world units,
// on an orthographic camera of half-height 3 over an 800 x 480 screen.
using UnityEngine;

/// <summary>
/// Build keeps nothing in static fields, so everything it wires lives only in the objects it
/// creates and references between them.
/// </summary>
public static class GameSceneMod {

	/// <summary>
	/// Only stores Build under the scene name; the objects are created when Engine.LoadScene asks
	/// for that name.
	/// </summary>
	public static void Register () { Engine.RegisterScene("GameSceneMod", Build); }

	/// <summary>
	/// x and y are local to parent when one is given, else world positions; z is always 0, so every
	/// object lies in the plane in front of the camera.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x = 0, float y = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.one;
		return g;
	}
	// A private [SerializeField] field, set as the inspector does.
	static void Inspector (object target, string field, object value) {
		// GetField with NonPublic | Instance sees only fields declared on the target's own runtime
		// type, so a misspelt name or a private field of a base class gives null and SetValue then
		// throws NullReferenceException.
		target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
	}
	static GameObject Prefab (string name) { return Engine.MakePrefab(new GameObject(name)); }
	static T Add<T> (GameObject g) where T : Component, new() { return g.AddComponent<T>(); }
	static UILabel Label (GameObject parent, string name, string text = "") { UILabel l = Add<UILabel>(Make(name, parent)); l.text = text; return l; }
	static GameObject Sprite (GameObject parent, string name, string sprite) { GameObject g = Make(name, parent); Add<UISprite>(g).spriteName = sprite; return g; }
	static SpriteRenderer Renderer (GameObject g) { SpriteRenderer r = Add<SpriteRenderer>(g); r.sprite = new Sprite(); return r; }
	/// <summary>
	/// w and h are in the object's local units; a trigger reports overlaps without blocking, and
	/// enabled false creates the collider switched off.
	/// </summary>
	static BoxCollider2D Box (GameObject g, float w, float h, bool trigger, bool enabled = true) {
		BoxCollider2D c = Add<BoxCollider2D>(g);
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		c.enabled = enabled;
		return c;
	}
	/// <summary>
	/// Four frames at 8 per second make a half-second cycle, e.g. frame 3 shows from 0.375 to 0.5
	/// seconds.
	/// </summary>
	static UI2DSpriteAnimation Anim (GameObject g) {
		UI2DSpriteAnimation a = Add<UI2DSpriteAnimation>(g);
		a.frames = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		a.framesPerSecond = 8;
		return a;
	}
	/// <summary>
	/// The BoxCollider is what Program.Click requires, present and enabled, before it sends
	/// OnClick; the EventDelegate looks method up by name on target, so a name matching no
	/// parameterless method does nothing.
	/// </summary>
	static GameObject Button (GameObject parent, string name, MonoBehaviour target, string method) {
		GameObject g = Make(name, parent);
		Add<BoxCollider>(g);
		Add<UIButton>(g).onClick.Add(new EventDelegate(target, method));
		return g;
	}
	// Removes itself once its tween finishes.
	static GameObject Transient (GameObject g, UITweener tween) {
		// callWhenFinished names the method invoked on eventReceiver when the tween ends, so the
		// Destroy component has to sit on g itself.
		Add<Destroy>(g);
		tween.eventReceiver = g;
		tween.callWhenFinished = "DestroyMe";
		return g;
	}
	/// <summary>
	/// A single effect prefab shared by hits, deaths and shots: a sprite that grows to twice its
	/// size in 0.5 s and then removes itself; with ignoreTimeScale false it runs on scaled time, so
	/// a timeScale of 0 freezes it mid-growth.
	/// </summary>
	static GameObject Particle () {
		GameObject g = Prefab("Particle");
		Renderer(g);
		TweenScale t = Add<TweenScale>(g);
		t.to = Vector3.one * 2;
		t.duration = 0.5f;
		t.ignoreTimeScale = false;
		return Transient(g, t);
	}

	/// <summary>
	/// The shared particle and hit clip are made first because the player, shield and BuildPrefabs
	/// all point at them; the play area is laid out in world units before the prefabs and UI are
	/// wired to the same managers.
	/// </summary>
	static void Build () {
		GameObject particle = Particle();
		AudioClip hitClip = new AudioClip("enemy_hit");

		GameObject cameraObject = Make("Main Camera", null, 0, 0);
		cameraObject.tag = "MainCamera";
		// At z -10 the camera sits in front of everything Make places at z 0.
		cameraObject.transform.position = new Vector3(0, 0, -10);
		cameraObject.transform.localScale = Vector3.one * 0.01f;
		// A half-height of 3 gives y from -3 to 3; the 800 x 480 screen has aspect 5:3, so x spans
		// -5 to 5.
		Add<Camera>(cameraObject).orthographicSize = 3;

		// All managers share one object, so PlayServices sits beside LeaderBoardManager as its
		// summary expects.
		GameObject manager = Make("GameManager", null);
		SceneSetup setup = Add<SceneSetup>(manager);
		EnemySpawner_Script spawner = Add<EnemySpawner_Script>(manager);
		AlertSystem alerts = Add<AlertSystem>(manager);
		ScoreManager scores = Add<ScoreManager>(manager);
		LeaderBoardManager board = Add<LeaderBoardManager>(manager);
		board.ixHighScoreInstance = Add<iXHighScoreBinding>(manager);
		Add<PlayServices>(manager);
		Add<AudioSource>(manager);
		// Index 0 holds the menu music and index 1 the gameplay music.
		setup.bgClips = new AudioClip[] { new AudioClip("menu_music"), new AudioClip("gameplay_music") };

		// A solid 40 x 1 floor centred at y -2.5 has its top edge at y -2 and is four times wider
		// than the 10-unit view.
		Box(Make("Platform", null, 0, -2.5f), 40, 1, false);

		// The player stands on the platform; its bullets leave just left and right of it, low enough to meet walking enemies.
		GameObject player = Make("Player", null, 0, -1.4f);
		// At y -1.4 with a 1.2-unit box, the player's bottom edge is at -1.4 - 0.6 = -2, exactly
		// on the platform top.
		player.tag = "Player";
		PlayerScript ps = Add<PlayerScript>(player);
		Add<Animator>(player);
		Add<Rigidbody2D>(player);
		Box(player, 0.4f, 1.2f, false);
		Anim(player);
		Renderer(player);
		GameObject spawnPoints = Make("Bullet_SpawnPoints", player);
		// Local y -0.35 puts the spawn points at world y -1.75, the same height as the bull spawn
		// points, 0.5 units to either side of the player's centre.
		Make("L_SP", spawnPoints, -0.5f, -0.35f);
		Make("R_SP", spawnPoints, 0.5f, -0.35f);
		Renderer(Make("bull_cloth", player)).enabled = false;
		GameObject warning = Make("BullWarning", player, 0, 1);
		Renderer(warning).enabled = false;
		TweenAlpha warningTween = Add<TweenAlpha>(warning);
		warningTween.from = 0;
		warningTween.duration = 0.5f;
		// Fades from alpha 0 over 0.5 s, and is created disabled so it does not play on load.
		warningTween.enabled = false;
		ps.bullWarning = warningTween;
		GameObject shield = Make("Shield", player);
		shield.tag = "Shield";
		Shield shieldScript = Add<Shield>(shield);
		shieldScript.EnemyDieParticleEffect = shieldScript.ShieldHitParticleEffect = particle;
		Box(shield, 1.5f, 1.5f, true);
		Add<UISlider>(Make("ShieldBar", shield, 0, 1));
		// The shield is fully wired with its particle, collider and bar before it is deactivated,
		// so those references survive while it is hidden.
		shield.SetActive(false);
		ps.shotAudio = new AudioClip("shot");
		ps.playerHitAudio = new AudioClip[] { new AudioClip("hit_1"), new AudioClip("hit_2"), new AudioClip("hit_3") };
		ps.shootParticleEffect = particle;

		GameObject bulletHit = Make("BulletHitEffect", null);
		Renderer(bulletHit);
		setup.bulletHitRenderer = bulletHit;
		Make("IntroItems", null);
		foreach (string cloud in new string[] { "cloud_1", "cloud_2" }) {
			GameObject c = Make(cloud, null, cloud == "cloud_1" ? -2 : 3, 2.4f);
			Renderer(c);
			Add<CloudAnimator>(c);
		}
		// x ±5.5 is half a unit beyond the visible ±5 edge, at the bullets' height of -1.75.
		spawner.bullSpawnPositions = new Transform[] { Make("BullSpawn_Left", null, -5.5f, -1.75f).transform, Make("BullSpawn_Right", null, 5.5f, -1.75f).transform };
		spawner.spawnPosXLeft = -0.1f;
		spawner.spawnPosXRight = 1.1f;
		spawner.bullWaitTime = 2;
		spawner.rollerWaitTime = 2;
		spawner.bonusEagleWaitTime = 3;

		BuildPrefabs(ps, spawner, alerts, particle, hitClip);
		BuildUI(setup, scores, board, ps, spawner, alerts);
	}

	/// <summary>
	/// Every template here comes from Prefab, and the same particle fills every effect field.
	/// </summary>
	static void BuildPrefabs (PlayerScript ps, EnemySpawner_Script spawner, AlertSystem alerts, GameObject particle, AudioClip hitClip) {
		// Bullets: [0] normal, [1] super; a body without gravity, moved by Bullet_Script.
		ps.bullet_Prefabs = new GameObject[2];
		// Index 0 gets BulletCollisionDetection and index 1 SuperBulletCollisionDetection; both
		// point back at the Bullet_Script on the same object.
		for (int i = 0; i < 2; i++) {
			GameObject b = Prefab(i == 0 ? "Bullet" : "SuperBullet");
			b.tag = "Bullet";
			Bullet_Script bs = Add<Bullet_Script>(b);
			if (i == 0) {
				BulletCollisionDetection d = Add<BulletCollisionDetection>(b);
				d.currentBulletScriptObj = bs;
				d.EnemyDieParticleEffect = particle;
			} else {
				SuperBulletCollisionDetection d = Add<SuperBulletCollisionDetection>(b);
				d.currentBulletScriptObj = bs;
				d.EnemyDieParticleEffect = particle;
			}
			Box(b, 0.3f, 0.2f, true);
			Renderer(b);
			Add<Rigidbody2D>(b).gravityScale = 0;
			ps.bullet_Prefabs[i] = b;
		}

		// Power-ups: they freeze play until the player taps their block.
		GameObject[] powerUps = new GameObject[3];
		string[] powerNames = { "HealthPowerUp", "ShieldPowerUp", "SuperBulletsPowerUp" };
		// (PowerUpType)i follows the enum order Health, Shield, SuperBullets, which matches
		// powerNames index for index; reordering either list breaks the pairing.
		for (int i = 0; i < 3; i++) {
			GameObject p = Prefab(powerNames[i]);
			PowerUp pu = Add<PowerUp>(p);
			pu.myType = (PowerUpType)i;
			Add<UISprite>(p).spriteName = powerNames[i];
			Add<TweenPosition>(p).duration = 1;
			pu._glow = Make("_glow", p);
			Add<ObjectRotator>(pu._glow).rotationSpeed = 90;
			// The block is a full Button, so Program.Click can reach it through its BoxCollider,
			// and its delegate calls DeactivateBlocker on this power-up.
			pu._block = Button(p, "Block", pu, "DeactivateBlocker");
			powerUps[i] = p;
		}

		// Walking enemies: a body on layer 10 with its collider and health bar as children.
		spawner.enemyPrefabs = new GameObject[5];
		GameObject dot = Prefab("Dot");
		Renderer(dot);
		// i % 4 cycles the type through enum values 0 1 2 3 0 and 1 + i % 3 gives health 1 2 3 1
		// 2, so Enemy5 repeats Enemy1's type with health 2.
		for (int i = 0; i < 5; i++) {
			GameObject e = Prefab("Enemy" + (i + 1));
			e.layer = 10;
			Enemy_Script es = Add<Enemy_Script>(e);
			es.enemyType = (Enemy_Script.EnemyType)(i % 4);
			es.maxHealth = 1 + i % 3;
			es.myClip = hitClip;
			es.dieParticleEffect = particle;
			Renderer(e);
			Add<Rigidbody2D>(e);
			Anim(e);
			GameObject col = Make("Collider", e);
			// The Enemy tag sits on this child rather than on the body, which is why Program.Show
			// prints the parent's name for Enemy objects.
			col.tag = "Enemy";
			col.layer = 10;
			Box(col, 0.4f, 0.5f, false);
			Add<EnemyCollider>(col);
			GameObject bar = Make("HealthBar", e, 0, 0.5f);
			UISlider slider = Add<UISlider>(bar);
			DottedHealthBar dots = Add<DottedHealthBar>(bar);
			dots.dotPrefab = dot;
			dots.dots = new GameObject[es.maxHealth];
			// One dot per health point, 0.1 apart: health 3 gives dots at local x 0, 0.1 and 0.2;
			// the array is sized from maxHealth, so maxHealth has to be set before this.
			for (int d = 0; d < es.maxHealth; d++) Renderer(dots.dots[d] = Make("Dot" + d, bar, d * 0.1f, 0));
			// Each change of the slider calls UpdateHealthDots on the DottedHealthBar beside it.
			slider.onChange.Add(new EventDelegate(dots, "UpdateHealthDots"));
			spawner.enemyPrefabs[i] = e;
		}

		GameObject bull = Prefab("Bull");
		bull.tag = "Bull";
		bull.layer = 10;
		Enemy_Script bs2 = Add<Enemy_Script>(bull);
		bs2.enemyType = Enemy_Script.EnemyType.Bull;
		bs2.myClip = new AudioClip("bull");
		Renderer(bull);
		// anims[0] is the Idle child and anims[1] the Charge child, each with its own four-frame
		// animation.
		bs2.anims = new UI2DSpriteAnimation[] { Anim(Make("Idle", bull)), Anim(Make("Charge", bull)) };
		// A trigger that starts disabled.
		Box(bull, 0.8f, 0.5f, true, false);
		spawner.Bull = bull;

		GameObject eagle = Prefab("Eagle");
		eagle.tag = "Eagle";
		eagle.layer = 10;
		Enemy_Script eagleScript = Add<Enemy_Script>(eagle);
		eagleScript.enemyType = Enemy_Script.EnemyType.Eagle;
		eagleScript.myClip = new AudioClip("eagle");
		eagleScript.pickUpSound = new AudioClip("pick_up");
		// The eagle holds all three power-up templates.
		eagleScript.powerUps = powerUps;
		eagleScript.dieParticleEffect = particle;
		// deadAnimationPrefab is private, so it is set through Inspector; the shared particle
		// serves here as well.
		Inspector(eagleScript, "deadAnimationPrefab", particle);
		Renderer(eagle);
		Box(eagle, 0.6f, 0.4f, true, false);
		spawner.Eagle = eagle;

		// Both rollers come from the same builder and differ only in the special flag.
		spawner.Roller = Roller("Roller", false, particle);
		spawner.specialRoller = Roller("SpecialRoller", true, particle);
		GameObject absorber = Prefab("Absorber");
		absorber.tag = "Absorber";
		Add<AbsorberScript>(absorber).rollerParticleEffect = particle;
		Add<UISprite>(absorber).spriteName = ConstantsScript.absorberFamilySpriteName + "0";
		Add<Rigidbody2D>(absorber);
		Box(absorber, 0.5f, 0.5f, false);
		spawner.absorberPrefab = absorber;

		// Alerts: the score pop-up, the side warning and the eagle-level message.
		GameObject popUp = Prefab("ScorePopUp");
		// The same TweenPosition moves the pop-up and, through Transient, removes it when done;
		// scaled time means a pause holds it in place.
		Add<UILabel>(popUp);
		TweenPosition popTween = Add<TweenPosition>(popUp);
		popTween.ignoreTimeScale = false;
		alerts.addScore = Transient(popUp, popTween);
		GameObject warning = Prefab("Warning");
		warning.tag = "GUIWarning";
		Add<TweenScale>(warning).duration = 0.5f;
		GameObject item = Make("Item", warning);
		Add<UISprite>(item);
		Add<TweenRotation>(item).to = new Vector3(0, 0, 360);
		alerts.displayWarning = warning;
		alerts.warningSprites = new string[] { "warning_roller", "warning_special_rollers", "warning_bull", "warning_eagles" };
		GameObject message = Prefab("EagleMessage");
		Destroy messageEnd = Add<Destroy>(message);
		GameObject messageSprite = Make("Sprite", message);
		Add<UISprite>(messageSprite).spriteName = "eagle_bonus";
		TweenAlpha fade = Add<TweenAlpha>(messageSprite);
		fade.from = 0;
		fade.duration = 1.5f;
		fade.enabled = false;
		// The fade on the child sprite reports to the parent message object, whose Destroy
		// component is what receives EagleMessageDestroy.
		fade.eventReceiver = messageEnd.gameObject;
		fade.callWhenFinished = "EagleMessageDestroy";
		Add<UILabel>(Make("Label", message));
		alerts.displayEagleScore = message;
	}

	static GameObject Roller (string name, bool special, GameObject particle) {
		GameObject r = Prefab(name);
		r.tag = "Absorber";
		AbsorberScript a = Add<AbsorberScript>(r);
		// For either call exactly one of isRoller and isSpecialRoller is true.
		a.isRoller = !special;
		a.isSpecialRoller = special;
		a.rollerParticleEffect = particle;
		a.myClip = new AudioClip("roller");
		Renderer(r);
		Add<Rigidbody2D>(r);
		// A solid collider that starts disabled; the roller also gets its own AudioSource.
		Box(r, 0.6f, 0.6f, false, false);
		Add<AudioSource>(r);
		// Three child renderers named Patch_0 to Patch_2.
		for (int i = 0; i < 3; i++) Renderer(Make("Patch_" + i, r));
		return r;
	}

	/// <summary>
	/// At load only the main menu, the fader and the stage label stay active; settings, gameplay,
	/// home, leaderboard and the name pop-up are switched off once they are wired.
	/// </summary>
	static void BuildUI (SceneSetup setup, ScoreManager scores, LeaderBoardManager board, PlayerScript ps, EnemySpawner_Script spawner, AlertSystem alerts) {
		// The UI lives away from play, in pixels under a root of scale 1/240 seen by its own camera.
		GameObject root = Make("UI Root", null, 100, 0);
		// World x 100 is far outside the play view of x -5 to 5, so the main camera never shows
		// the UI.
		root.tag = "UI";
		// One UI pixel is 1/240 world units, so a camera half-height of 1 covers 240 pixels each
		// way, the full 480-pixel height, and the 800-pixel width spans x -400 to 400.
		root.transform.localScale = Vector3.one / 240;
		Add<Camera>(Make("Camera", root)).orthographicSize = 1;
		GameObject panels = Make("Panels", root);

		GameObject menuPanel = Make("MainMenuPanel", panels);
		MainMenu menu = Add<MainMenu>(menuPanel);
		Sprite(menuPanel, "Header", "title");
		GameObject clouds = Make("Clouds", menuPanel);
		Sprite(clouds, "Cloud_1", "cloud");
		Sprite(clouds, "Cloud_2", "cloud").transform.localPosition = new Vector3(0, 120, 0);
		GameObject introPlayer = Make("IntroPlayer", menuPanel, -150, -120);
		RandomAnimation intro = Add<RandomAnimation>(introPlayer);
		intro.myAnim1 = Anim(Make("Shoot", introPlayer));
		intro.myAnim2 = Anim(Make("Idle", introPlayer));
		intro.myAnim1.loop = false;
		intro.bullet1SpawnPos = Make("BulletSpawn1", introPlayer, -30, 0).transform;
		intro.bullet1SpawnPos.localRotation = Quaternion.Euler(0, 0, 180);	// faces left
		intro.bullet2SpwanPos = Make("BulletSpawn2", introPlayer, 30, 0).transform;
		GameObject introBullet = Prefab("IntroBullet");
		Renderer(introBullet);
		Add<Rigidbody2D>(introBullet).gravityScale = 0;
		intro.bulletPrefab = introBullet;
		menu.introPlayer = introPlayer;
		menu.bgEnemies = Sprite(menuPanel, "bgEnemies", "bg_enemies");
		menu.bgEnemies.transform.localPosition = new Vector3(150, -120, 0);
		// The Orignal positions match the starting spots of bgEnemies and introPlayer (x ±150, y
		// -120); the LeaderBoard ones lie further out at x ±330.
		menu.EnemyBGOrignalPos = Make("EnemyBGOrignalPos", menuPanel, 150, -120).transform;
		menu.IntroPlayerOrignalPos = Make("IntroPlayerOrignalPos", menuPanel, -150, -120).transform;
		menu.EnemyBGLeaderBoardPos = Make("EnemyBGLeaderBoardPos", menuPanel, 330, -120).transform;
		menu.IntroPlayerLeaderBoardPos = Make("IntroPlayerLeaderBoardPos", menuPanel, -330, -120).transform;
		// x ±420 is 20 pixels beyond the ±400 screen edge.
		menu.introEagleSpawnPos1 = Make("IntroEagleSpawnPos1", menuPanel, -420, 150).transform;
		menu.introEagleSpawnPos2 = Make("IntroEagleSpawnPos2", menuPanel, 420, 150).transform;
		GameObject introEagle = Prefab("Intro_Eagle");
		introEagle.tag = "Eagle";
		Add<IntroElements>(introEagle);
		Renderer(introEagle);
		menu.introEagle = introEagle;
		GameObject settings = Make("Settings", menuPanel);
		// sfx and music are private on MainMenu, so they are set through Inspector; each toggle's
		// change calls ToggleSfx or ToggleMusic.
		Inspector(menu, "sfx", Toggle(settings, "Sfx", menu, "ToggleSfx"));
		Inspector(menu, "music", Toggle(settings, "Music", menu, "ToggleMusic"));
		Button(settings, "Close", menu, "HideSettings");
		// Hidden only after its toggles and its Close button exist, so they keep their wiring
		// while inactive.
		settings.SetActive(false);
		menu.settingsContainer = settings;
		Button(menuPanel, "Play", menu, "OnPlayButton_Pressed");
		Button(menuPanel, "Easy", menu, "OnEasyButton_Pressed");
		Button(menuPanel, "Medium", menu, "OnMediumButtonPressed");
		Button(menuPanel, "Hard", menu, "OnHardButton_Pressed");
		Button(menuPanel, "Settings", menu, "OpenSettingsScreen");
		Button(menuPanel, "Leaderboard", menu, "OnShowLeaderBoardsButtonPressed");
		Button(menuPanel, "Tutorial", menu, "StartTutorial");

		GameObject gamePanel = Make("GamePlayPanel", panels);
		GameplayPanelScript gameplay = Add<GameplayPanelScript>(gamePanel);
		scores.scoreLabel = Label(gamePanel, "ScoreLabel", "0");
		scores.timeLabel = Label(gamePanel, "TimeLabel", "0");
		scores.multiplierLabel = Label(gamePanel, "MultiplierLabel", "X1");
		// Pulse and flash both sit on the multiplier label and start disabled.
		TweenScale pulse = Add<TweenScale>(scores.multiplierLabel.gameObject);
		pulse.to = Vector3.one * 1.5f;
		pulse.duration = 0.3f;
		pulse.enabled = false;
		TweenColor flash = Add<TweenColor>(scores.multiplierLabel.gameObject);
		flash.from = Color.yellow;
		flash.duration = 0.3f;
		flash.enabled = false;
		GameObject health = Make("Health", gamePanel);
		healthScript lives = Add<healthScript>(health);
		// Three hearts, in order Life1 to Life3.
		lives.healthSprites = new GameObject[] { Sprite(health, "Life1", "heart"), Sprite(health, "Life2", "heart"), Sprite(health, "Life3", "heart") };
		setup.tutorialLabel = Label(gamePanel, "TutorialLabel");
		ps.SuperBulletsItem = Sprite(gamePanel, "SuperBullets", "super_bullets");
		scores.superBulletsLabel = Label(ps.SuperBulletsItem, "SuperBulletsLabel", "0");
		// SuperBulletsLabel is a child of this item, so hiding the item hides the count as well.
		ps.SuperBulletsItem.SetActive(false);
		// Pause calls the panel script, while Jump and Shoot call PlayerScript directly.
		Button(gamePanel, "Pause", gameplay, "pauseClicked");
		Button(gamePanel, "Jump", ps, "Button_Jump");
		Button(gamePanel, "Shoot", ps, "Button_Shoot");
		gamePanel.SetActive(false);

		GameObject fader = Make("Fader", panels);
		Add<FaderPanel>(fader);
		Sprite(fader, "FD_Sprite", "black");

		GameObject homePanel = Make("HomePanel", panels);
		HomeMenu home = Add<HomeMenu>(homePanel);
		GameObject boardObject = Make("Board", homePanel);
		home.scoreLabel = Label(boardObject, "Score");
		home.gameOverLabel = Label(boardObject, "GameOver", "GAME OVER");
		GameObject best = Make("BestGroup", boardObject);
		home.highScoreLbl = Label(best, "Best");
		home.highScoreStar = Sprite(best, "Star", "star");
		home.gamePauseSprite = Sprite(boardObject, "PausedSprite", "paused");
		home.stageSprite = Sprite(boardObject, "StageSprite", "stage");
		home.stageNamelabel = Label(boardObject, "StageName", "STAGE").gameObject;
		home.stageScoreLabel = Label(boardObject, "StageCount", "0");
		// The countdown script shares the StageCount label's object.
		Add<LabelCountDownScript>(home.stageScoreLabel.gameObject);
		home.TipLabel = Sprite(boardObject, "Tip", "Tip1");
		home.TipLabel.SetActive(false);
		home.resumeButton = Button(boardObject, "Resume", home, "onResumedClicked");
		Button(boardObject, "Restart", home, "RestartGame");
		Button(boardObject, "Home", home, "onHomeButtonClick");
		home.shareButton = Button(boardObject, "Share", home, "OnShareButton_Pressed");
		home.leaderBoardButton = Button(boardObject, "Leaderboard", home, "OnShowLeaderBoardsButtonPressed");
		homePanel.SetActive(false);
		setup.homePanel = homePanel;

		GameObject boardPanel = Make("LeaderBoardPanel", panels);
		LeaderBoardPanelScript boardScript = Add<LeaderBoardPanelScript>(boardPanel);
		boardScript.scrollViewTable = Make("Table", boardPanel);
		Add<UITable>(boardScript.scrollViewTable);
		boardScript.loaderObject = Sprite(boardPanel, "Loader", "loader");
		Button(boardPanel, "Close", boardScript, "onCrossButtonClick");
		GameObject row = Prefab("LeaderBoardRow");
		LeaderBoardRowScript rowScript = Add<LeaderBoardRowScript>(row);
		rowScript.serialLabel = Label(row, "Serial");
		rowScript.nameLabel = Label(row, "Name");
		rowScript.scoreLabel = Label(row, "RowScore");
		boardScript.leaderBoardRowPrefab = row;
		boardPanel.SetActive(false);
		// The leaderboard manager reaches its panel only through this reference.
		board.leaderBoardPanelScripInstance = boardScript;

		GameObject popUp = Make("PopUpInputPanel", panels);
		PopUpInputPanelScript input = Add<PopUpInputPanelScript>(popUp);
		// This label named Input is what Program's type command finds and overwrites.
		input.inputString = Label(popUp, "Input");
		// While this collider is disabled, Program.Click reports OK as not clickable.
		input.okButtonCollider = Button(popUp, "OK", input, "onOkButtonClicked").GetComponent<BoxCollider>();
		Button(popUp, "Cross", input, "crossButtonClicked");
		popUp.SetActive(false);
		// PlayServices opens this pop-up through setup when no player name is stored.
		setup.popUpInputPanelScriptInstance = input;

		alerts.StageLabel = Label(panels, "StageLabel");
		TweenScale stageIn = Add<TweenScale>(alerts.StageLabel.gameObject);
		stageIn.from = Vector3.one * 3;
		// The stage label scales in from three times its size and fades to alpha 0 over 2 s; both
		// tweens start disabled.
		stageIn.enabled = false;
		TweenAlpha stageOut = Add<TweenAlpha>(alerts.StageLabel.gameObject);
		stageOut.to = 0;
		stageOut.duration = 2;
		stageOut.enabled = false;

		// The ad manager is only a template handed to setup.
		GameObject ads = Prefab("AdManager");
		Add<GenericAdManager>(ads);
		setup.advertisementGameObject = ads;
	}

	/// <summary>
	/// As with Button, the BoxCollider lets Program.Click reach it; the delegate runs on each
	/// change of value.
	/// </summary>
	static UIToggle Toggle (GameObject parent, string name, MonoBehaviour target, string method) {
		GameObject g = Make(name, parent);
		Add<BoxCollider>(g);
		UIToggle t = Add<UIToggle>(g);
		t.onChange.Add(new EventDelegate(target, method));
		return t;
	}
}
