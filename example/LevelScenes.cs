using UnityEngine;
using UnityEngine.UI;

// The level scenes: "level_W_L" for worlds 1..4 and levels 1..30, the boss level "level_3_31",
// and the bonus levels "level_W_9G" (G = 0..5, BonusLevel). A level is the camera, the walls and
// the bottom, the managers (LevelManager, GameplayManager, GUIManager with its HUD, LineSpawn on
// "Controller" with the dotted line, EnergySystem) and a few rows of bricks. Levels differ only in
// their LevelData (trampolines and star marks) and the kinds of brick in the rows.
// Screen: 720 x 1280 pixels for 7.2 x 12.8 world units (camera at the origin); the dotted line is
// at y = -1.5 (screen y 490), the ball waits at (0, -0.75).
public static class LevelScenes {
	public const float DottedLine = -1.5f;

	public static void Register() {
		for (int w = 1; w <= GameManager.WORLDS; w++) {
			for (int l = 1; l <= 30; l++) {
				int world = w, level = l;
				Host.AddScene("level_" + w + "_" + l, () => Level(world, level));
			}
		}
		Host.AddScene("level_3_31", () => Level(3, 31));
		for (int w = 1; w <= GameManager.WORLDS; w++) {
			for (int g = 0; g <= 5; g++) {
				int world = w, group = g;
				Host.AddScene("level_" + w + "_9" + g, () => Bonus(world, group));
			}
		}
		// Level 1-13's pocket: its clip starts it (SmashyPocketMove.initialize) as the level loads.
		Host.AddClipEvent("pocketstart", 0, "initialize", 1.5f);
	}

	// A normal level (or the boss level, 3-31).
	public static void Level(int world, int level) {
		Common(world);
		int trampolines = 8 + level % 3;
		Data(trampolines, trampolines - 2, trampolines - 5, 2);
		Bricks(world, level);
		if (world == 1 && level == 2)
			CentreHint();
		LevelParts.Place(world, level);
		DebugKeys();
	}

	// A bonus level: gold bricks to smash against the clock, then back to the menu.
	public static void Bonus(int world, int group) {
		GameObject gui = Common(world);
		Data(100, 90, 50, 2);
		GameObject bricks = Make.Obj("Bricks");
		for (int row = 0; row < 3; row++)
			for (int col = 0; col < 5; col++)
				Place(CommonPrefabs.GoldBrick, bricks, col, row);

		GameObject go = Make.Obj("BonusLevel", gui);
		CommonPrefabs.Anima(go, "bonusend");
		BonusLevel bl = go.AddComponent<BonusLevel>();
		bl.timer = 15;
		bl.tickFX = CommonPrefabs.Clip("tick");
		bl.timertext = Make.Text("Timer", go, "15");
		bl.cointext = Make.Text("Coins", go);
		bl.trampolineCount = gui.transform.Find("TrampolineCount").gameObject;
		Make.Button("BackToMenu", go, bl.BackToMenu);
		DebugKeys();
	}

	// --- the parts every level has --------------------------------------------------------------

	// Builds everything but the bricks and the level's data; returns the HUD ("GUI").
	static GameObject Common(int world) {
		CommonPrefabs.Layers();

		// LevelManager first: its Awake loads the save the others read when they wake.
		LevelManager lm = Make.Add<LevelManager>("LevelManager");
		lm.winlui = CommonPrefabs.WinScreen;
		lm.loselui = CommonPrefabs.LoseScreen;
		lm.audioManager = CommonPrefabs.AudioManager;
		lm.particleManager = CommonPrefabs.ParticleManager;
		lm.trampolines = 10;
		lm.oneStars = 1;

		GameObject cam = FrontScenes.Camera();
		FrontScenes.Fade(cam);

		GameObject style = Make.Obj("LevelStyle");
		LevelStyle ls = style.AddComponent<LevelStyle>();
		ls.colors = new[] { new Color(0.9f, 0.4f, 0.2f), Color.white };
		Make.Obj("Directional Light", style).AddComponent<Light>();

		Walls();

		GameplayManager gm = Make.Add<GameplayManager>("GameplayManager");
		gm.explosion = CommonPrefabs.Explosion;
		gm.explosionQ = CommonPrefabs.ExplosionQuick;
		gm.coin = CommonPrefabs.Coin;
		gm.coinmesh = CommonPrefabs.Coin;
		gm.cloud = CommonPrefabs.Cloud;
		gm.multiplierColor = Color.yellow;
		gm.topcollider = GameObject.Find("Top").GetComponent<Collider2D>();

		GameObject gui = Hud(gm);
		Controller();
		Energy();
		Store();
		return gui;
	}

	// The side walls and ceiling (layer "wall"; the ceiling is GameplayManager.topcollider, on once
	// the bricks are in) and the bottom (tagged "death": it bounces the ball back while trampolines
	// remain and loses it when none are left).
	static void Walls() {
		int wall = LayerMask.NameToLayer("wall");
		GameObject walls = Make.Obj("Walls");
		// Thick, so that fast balls don't pass through them in one frame.
		Box("Left", walls, new Vector2(-5.6f, 0), new Vector2(4, 20), wall);
		Box("Right", walls, new Vector2(5.6f, 0), new Vector2(4, 20), wall);
		Box("Top", walls, new Vector2(0, 8.4f), new Vector2(16, 4), wall).enabled = false;
		Box("Bottom", walls, new Vector2(0, -8.4f), new Vector2(16, 4), wall).gameObject.tag = "death";
	}

	static BoxCollider2D Box(string name, GameObject parent, Vector2 pos, Vector2 size, int layer) {
		GameObject go = Make.Obj(name, parent);
		go.layer = layer;
		go.transform.position = pos;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		return box;
	}

	static void Data(int trampolines, int three, int two, float multiplier) {
		LevelData d = Make.Add<LevelData>("LevelData");
		d.trampolines = trampolines;
		d.three = three;
		d.two = Mathf.Max(1, two);
		d.multiplier = multiplier;
	}

	// The HUD: GUIManager on "GUI" with the children its Awake moves and BonusLevel finds next to
	// the trampoline count, the pause window and the buttons wired to GUIManager's handlers.
	static GameObject Hud(GameplayManager gm) {
		GameObject go = Make.Obj("GUI");
		go.AddComponent<Canvas>();
		GUIManager gui = go.AddComponent<GUIManager>();

		Toggle pause = Make.Toggle("PauseButton", go, null);
		pause.isOn = false;
		pause.onValueChanged.AddListener(gui.pauseButton);
		gui.pause = pause;

		GameObject coin = Make.Obj("Coin", go);
		gui.coin = coin.AddComponent<Text>();
		gui.coinAnim = CommonPrefabs.Anima(coin, "coinbump");
		gui.level = Make.Text("LevelNum", go);

		Button menu = Make.Button("MenuButton", go, gui.menu);
		gui.menuButton = menu.gameObject;
		Button change = Make.Button("ChangeSmashyButton", go, gui.changeSmashy);
		CommonPrefabs.Anim(change.gameObject, "idle", "flash", "stop");
		CommonPrefabs.Anima(change.gameObject, "flashreset");
		gui.chooseSmashyButton = change.gameObject;

		Text tramps = Make.Text("TrampolineCount", go);
		tramps.gameObject.AddComponent<Canvas>();
		CommonPrefabs.Anim(tramps.gameObject, "idle", "spawn", "pulse", "notice");
		gui.trampolines = tramps;
		gm.scoreText = Make.Text("Score", go, "0");
		gm.multiplierText = Make.Text("ScoreMultiplier", go);

		GameObject window = Make.Obj("PauseWindow", go);
		Make.Button("Resume", window, () => gui.pauseButton(false));
		gui.pauseRESTART = Make.Button("Restart", window, gui.restart).gameObject;
		gui.pauseMENU = Make.Button("Menu", window, gui.menu).gameObject;
		window.SetActive(false);
		gui.pausewindow = window;

		gui.tutorial1 = Make.Text("Tutorial1", go);
		gui.tutorial2 = Make.Text("Tutorial2", go);
		gui.hitBottomNotifier = Make.Add<Image>("HitBottom", go);
		gui.loveParticle = CommonPrefabs.Particles("LoveParticle", go);
		gui.points = CommonPrefabs.Points;
		gui.tutorialWindow = CommonPrefabs.TutorialWindow;
		gui.trySmashyWindow = CommonPrefabs.TutorialWindow;
		gui.chooseSmashy = CommonPrefabs.ChooseSmashy;
		gui.notifySFX = CommonPrefabs.NotifySFX;
		gui.def = Color.white;
		gui.pink = new Color(1, 0.6f, 0.8f);
		return go;
	}

	// LineSpawn on "Controller" (GameObject.Find("Controller") by Steve) and the dotted line
	// (GameObject.Find("dottedline") by several smashies).
	static void Controller() {
		GameObject dotted = Make.Obj("dottedline");
		dotted.transform.position = new Vector3(0, DottedLine, 0);
		dotted.AddComponent<LineRenderer>();

		GameObject go = Make.Obj("Controller");
		go.AddComponent<AudioSource>();
		LineSpawn ls = go.AddComponent<LineSpawn>();
		ls.trampoline = CommonPrefabs.Trampoline;
		ls.particle = CommonPrefabs.Particles("LineParticle", go);
		ls.dottedline = dotted.transform;
		ls.LR = Make.Add<LineRenderer>("Line", go);
		ls.slow = 0.5f;
	}

	// The hearts of the smashy in play (EnergySystem breaks one a play).
	static void Energy() {
		GameObject go = Make.Obj("Energy");
		EnergySystem es = go.AddComponent<EnergySystem>();
		GameObject canvas = Make.Obj("Hearts", go);
		canvas.transform.position = new Vector3(0, 3.5f, -1);
		es.canvas = canvas.transform;
		es.heart = CommonPrefabs.Heart;
		es.minutes_recharge = 360;
		es.sellingout = Make.Obj("SellingOut", go);
		es.sellingout.SetActive(false);
		es.grey = CommonPrefabs.Mat("grey heart");
		es.heartbroken = Make.Text("HeartBroken", go);
		es.infiniteheart = Make.Obj("InfiniteHeart", go);
		es.infiniteheart.SetActive(false);
		es.redshard = CommonPrefabs.Particles("RedShard", go);
		Text tip = Make.Text("Tip", go);
		CommonPrefabs.Anim(tip.gameObject, "none", "popup");
		es.提示 = tip;
	}

	// The store (IAPManager): it hands the catalogue to the billing plug-in, whose prices the
	// character window shows, and the win screen's trial bar buys through it. It lives on.
	static void Store() {
		if (GameObject.Find("IAPManager") == null) {
			GameObject go = Make.Obj("IAPManager");
			go.AddComponent<Soomla.Store.Example.IAPManager>();
			FrontScenes.Persist(go);
		}
	}

	// Three rows of five bricks. Every level has plain bricks; from level 2 a gold one in each row,
	// from level 4 an exploding one, from level 8 a tough one; world 2 on adds a one-sided brick
	// and world 3 on a mirage.
	static void Bricks(int world, int level) {
		GameObject bricks = Make.Obj("Bricks");
		int rows = level == 31 ? 4 : 3;
		for (int row = 0; row < rows; row++) {
			for (int col = 0; col < 5; col++) {
				GameObject prefab = CommonPrefabs.Brick;
				if (level >= 2 && col == (row + level) % 5)
					prefab = CommonPrefabs.GoldBrick;
				else if (level >= 4 && row == 1 && col == 0)
					prefab = CommonPrefabs.ExplodeBrick;
				else if (level >= 8 && row == 2 && col == 4)
					prefab = CommonPrefabs.ToughBrick;
				else if (world >= 2 && row == 2 && col == 0)
					prefab = CommonPrefabs.OneSidedBrick;
				else if (world >= 3 && row == 0 && col == 4)
					prefab = CommonPrefabs.MirageBrick;
				Place(prefab, bricks, col, row);
			}
		}
	}

	static void Place(GameObject prefab, GameObject parent, int col, int row) {
		LevelParts.Brick(prefab, -2.4f + 1.2f * col, 1.5f + 0.6f * row, parent);
	}

	// Level 1-2's centre-bounce hint (it removes itself once 1-2 has been won).
	static void CentreHint() {
		GameObject go = Make.Obj("MiddleBounceTutorial");
		Make.Obj("Arrow", go);
		MiddleBounceTutorial t = go.AddComponent<MiddleBounceTutorial>();
		t.sprite = go.AddComponent<SpriteRenderer>();
		t.arrow = Make.Sprite("arrow");
		t.check = Make.Sprite("check");
		t.x = Make.Sprite("x");
		t.good = CommonPrefabs.Clip("good");
		t.bad = CommonPrefabs.Clip("bad");
	}

	// The debug keys: Space reloads the level, Q breaks every brick; and the frame rate on its
	// Text, placed once (ShowFPS keeps it on across scenes).
	static void DebugKeys() {
		GameObject go = Make.Obj("Debug");
		go.AddComponent<Shit>();
		go.AddComponent<winButton>();
		if (GameObject.Find("FPS") == null) {
			GameObject fps = Make.Obj("FPS");
			fps.AddComponent<Canvas>();
			Make.Text("Text", fps);
			fps.AddComponent<ShowFPS>();
		}
	}
}
