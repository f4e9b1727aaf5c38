/*
 * Builds three scenes in code and registers each with Host under its name. Each builder makes the
 * objects, puts the script on a root object and fills its public fields with placeholder children,
 * prefabs, clips and materials from CommonPrefabs and FrontScenes. Menu wires ChooseLevel to a
 * slider, four worlds, three level-button prefabs, a bonus bar and a header. Pachinko wires
 * PachinkoManager to its UI, a ball prefab, three peg boards and two walls. Wheel builds a
 * free-spinning physics wheel with six prize wedges and a canvas kept outside it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The level select ("menu"), the pachinko machine ("pachinko") and the prize wheel ("bonuswheel",
// a scene of its own that no script loads).
public static class MenuScenes {
	/// <summary>
	/// Scenes.RegisterAll calls this, and Program calls RegisterAll before it loads the first
	/// scene, so every name here is known by then.
	/// </summary>
	public static void Register() {
		Host.AddScene("menu", Menu);
		Host.AddScene("pachinko", Pachinko);
		Host.AddScene("bonuswheel", Wheel);
	}

	// --- menu (level select) ---------------------------------------------------------------------

	static void Menu() {
		GameObject cam = FrontScenes.Camera();
		FrontScenes.Fade(cam);
		FrontScenes.Lights();

		GameObject root = Make.Obj("ChooseLevel");
		ChooseLevel cl = root.AddComponent<ChooseLevel>();
		GameObject canvas = Make.Obj("Canvas", root);
		GameObject slider = Make.Obj("Slider", canvas);
		slider.AddComponent<RectTransform>();
		cl.slider = slider.transform;
		cl.sliderrigid = slider.AddComponent<Rigidbody2D>();
		// Kinematic, so gravity and collisions never move the slider; only a script changes its
		// position.
		cl.sliderrigid.isKinematic = true;
		cl.text = Make.Text("Text", canvas);
		cl.greyout = CommonPrefabs.Mat("greyout");
		// Each world gets its own label table, from Names(1) to Names(4).
		cl.names = Names(1);
		cl.names2 = Names(2);
		cl.names3 = Names(3);
		cl.names4 = Names(4);
		// Four colours, the same count as GameManager.WORLDS, so there is one entry for each world
		// index.
		cl.color = new Color[] {
			new Color(0.9f, 0.45f, 0.2f), new Color(0.4f, 0.7f, 1f), new Color(1f, 0.3f, 0.1f), new Color(0.8f, 0.7f, 0.3f)
		};
		// One empty child for each world, named World1 to World4, with a matching background
		// sprite built below.
		cl.worlds = new GameObject[GameManager.WORLDS];
		for (int i = 0; i < GameManager.WORLDS; i++)
			cl.worlds[i] = Make.Obj("World" + (i + 1), root);
		cl.worldSpot = Make.Obj("WorldSpot", root).transform;
		cl.item = LevelButtonPrefab("LevelButton");
		cl.longitem = LevelButtonPrefab("LongLevelButton");
		cl.bossitem = LevelButtonPrefab("BossButton");
		cl.distanceBetween = 2.3f;
		cl.friction = 0.9f;
		cl.left = Make.Add<SpriteRenderer>("Left", root);
		cl.right = Make.Add<SpriteRenderer>("Right", root);
		cl.bg = Make.Add<SpriteRenderer>("Background", root);
		cl.backgrounds = new Sprite[GameManager.WORLDS];
		for (int i = 0; i < GameManager.WORLDS; i++)
			cl.backgrounds[i] = Make.Sprite("background " + (i + 1));
		cl.menuScrollSFX = CommonPrefabs.Clip("menu scroll");
		cl.buttonFX = CommonPrefabs.Clip("button");
		cl.barup = CommonPrefabs.Clip("bar up");
		cl.music = FrontScenes.WorldMusic;
		// The bonus bar goes on the same canvas as the slider and text.
		cl.coinbar = CoinBar(canvas);

		// The header: back to the worlds, and the star count.
		GameObject header = Make.Obj("Menu", canvas);
		Menu m = header.AddComponent<Menu>();
		// The header's back button calls ChooseLevel.BackToWorld, not a method on Menu.
		Make.Button("Button", header, cl.BackToWorld);
		m.stars = Make.Text("Stars", header);
		m.glow = Make.Add<Image>("Glow", header);
		m.challenge_notification = Make.Obj("ChallengeNotification", header);
		// The notification object exists from the start but stays hidden.
		m.challenge_notification.SetActive(false);
	}

	/// <summary>
	/// Builds a GameManager.LEVELS-long (31) array where index i holds "world-i" for i from 1 to
	/// 30. Index 0 is left null. For example, Names(2)[5] is "2-5".
	/// </summary>
	static string[] Names(int world) {
		string[] n = new string[GameManager.LEVELS];
		for (int i = 1; i <= 30; i++)
			n[i] = world + "-" + i;
		return n;
	}

	// A level button: the object's name is its level number (set by ChooseLevel).
	static GameObject LevelButtonPrefab(string name) {
		GameObject p = Host.NewPrefab(name);
		LevelButton lb = p.AddComponent<LevelButton>();
		lb.image = Make.Add<Image>("Image", p);
		lb.image.gameObject.AddComponent<Shadow>();
		lb.text = Make.Text("Number", p);
		lb.text2 = Make.Text("Name", p);
		lb.challenge = Make.Text("Challenge", p);
		lb.stars = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++)
			lb.stars[i] = Make.Add<SpriteRenderer>("Star" + (i + 1), p);
		// The whole prefab is clickable, and a click goes to lb.OnTouch.
		p.AddComponent<Button>().onClick.AddListener(lb.OnTouch);
		return p;
	}

	// The bonus bar: n/12 stars of the group open its bonus level.
	static GameObject CoinBar(GameObject canvas) {
		GameObject bar = Make.Obj("BonusBar", canvas);
		BonusBar bb = bar.AddComponent<BonusBar>();
		bar.AddComponent<Animator>();
		bb.coinFX = CommonPrefabs.Clip("coin");
		// Clicking anywhere on the bar calls BonusBar.goToCoinLevel.
		bar.AddComponent<Button>().onClick.AddListener(bb.goToCoinLevel);
		GameObject holder = Make.Obj("Holder", bar);
		GameObject sub = Make.Obj("Bar", holder);
		Make.Obj("Sparkle", sub).AddComponent<ParticleSystem>();
		// The star label is not kept in a field and starts at "0/12".
		Make.Text("Stars", holder, "0/12");
		return bar;
	}

	// --- pachinko ------------------------------------------------------------------------------

	static void Pachinko() {
		GameObject cam = FrontScenes.Camera();
		// Unlike Menu, this scene sets up no lights.
		FrontScenes.Fade(cam);

		GameObject root = Make.Obj("PachinkoManager");
		PachinkoManager pm = root.AddComponent<PachinkoManager>();
		pm.ball = PachinkoBallPrefab();
		pm.audioManager = CommonPrefabs.AudioManager;
		pm.particleManager = CommonPrefabs.ParticleManager;
		pm.moneyslot = Make.Add<Animation>("MoneySlot", root);
		GameObject canvas = Make.Obj("Canvas", root);
		pm.coins = Make.Text("Coins", canvas);
		pm.button = Make.Add<Animator>("CoinButton", canvas);
		Make.Button("Back", canvas, pm.backToMenu);

		// The window that says there are too few coins.
		GameObject window = Make.Obj("Window", canvas);
		pm.window = window.AddComponent<Animation>();
		Make.Text("Text", window);
		// onClick listeners take no arguments, so a lambda passes true to windowAnimate.
		Make.Button("Close", window, () => pm.windowAnimate(true));
		Make.Button("Retry", window, pm.retryButton);

		pm.winbar = Make.Obj("WinBar", canvas);
		pm.flavor = Make.Text("Flavor", pm.winbar);
		Make.Button("Menu", pm.winbar, pm.backToMenu);
		// The win and lose bars start hidden.
		pm.winbar.SetActive(false);
		pm.losebar = Make.Obj("LoseBar", canvas);
		pm.losebar.SetActive(false);

		pm.velocity = new float[] { 1, 2, 3 };
		pm.empty = Make.Obj("Empty", root);
		GameObject dotted = Make.Obj("dottedline", root);
		// The dotted line sits at y 2.5, below the trophy at y 5.
		dotted.transform.position = new Vector3(0, 2.5f, 0);
		pm.dottedline = dotted.transform;
		GameObject trophy = Make.Obj("Trophy", root);
		trophy.transform.position = new Vector3(0, 5, 0);
		trophy.AddComponent<Animation>();
		pm.trophy = trophy.transform;
		pm.lastTrophy = Make.Obj("LastTrophy", root);
		pm.pachinkoMusic = CommonPrefabs.Clip("pachinko music");
		// The normal track is the first entry of FrontScenes.WorldMusic, the same source Menu
		// uses.
		pm.normalMusic = FrontScenes.WorldMusic[0];
		pm.chaching = CommonPrefabs.Clip("chaching");
		pm.winFX = CommonPrefabs.Clip("win");
		pm.notifySFX = CommonPrefabs.Clip("notify");
		// Thirteen cries, one for each name in GameManager.smashies.
		pm.smashyCries = CommonPrefabs.Clips("cry", 13);
		pm.tutorialWindow = CommonPrefabs.TutorialWindow;
		// Peg boards, one for each count of unlocked smashies; empty ones fall back to the first.
		pm.pegs = new GameObject[13];
		// Only indices 0, 4 and 8 get boards. Pegs5 adds the moving pocket, and Pegs9 adds the
		// spinners as well.
		pm.pegs[0] = Pegs("Pegs1", false, false);
		pm.pegs[4] = Pegs("Pegs5", true, false);
		pm.pegs[8] = Pegs("Pegs9", true, true);

		Walls();
	}

	static GameObject PachinkoBallPrefab() {
		GameObject p = Host.NewPrefab("PachinkoBall");
		// Drag takes the place of the pegs' soaked-up bounce (the engine's bounces are elastic).
		p.AddComponent<Rigidbody2D>().drag = 3;
		p.AddComponent<CircleCollider2D>().radius = 0.3f;
		p.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		p.AddComponent<MeshRenderer>();
		p.AddComponent<PachinkoBall>();
		return p;
	}

	// A board: rows of pegs, the slots at the bottom, and the SmashyPocket whose child "Smashy"
	// is the winning slot (the prize smashy's mesh sits in it).
	static GameObject Pegs(string name, bool moving, bool spinning) {
		GameObject p = Host.NewPrefab(name);
		// The pocket below is put on this layer; the pegs, spinners and slots keep the default
		// layer.
		int brick = LayerMask.NameToLayer("brick");
		for (int row = 0; row < 5; row++) {
			for (int col = 0; col < 6; col++) {
				GameObject peg = Make.Obj("Peg", p, "dampen");
				// Thirty pegs in five rows of six, with odd rows moved half a unit right. For
				// example, row 1 column 0 is at (-1.87, 0.4) and row 4 column 5 is at (2.63,
				// -2.9).
				peg.transform.localPosition = new Vector3(-2.37f + col + (row % 2) * 0.5f, 1.5f - row * 1.1f, 0);
				peg.AddComponent<CircleCollider2D>().radius = 0.1f;
			}
		}
		if (spinning) {
			for (int i = 0; i < 2; i++) {
				GameObject spin = Make.Obj("Spinner", p, "line");
				spin.transform.localPosition = new Vector3(-1.5f + 3 * i, -0.5f, 0);
				spin.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.1f);
				Rigidbody2D r = spin.AddComponent<Rigidbody2D>();
				// Kinematic, so the spinners turn only under PachinkoSpin and are not pushed by
				// the ball.
				r.isKinematic = true;
				// The left spinner (x -1.5) turns at 5 and the right one (x 1.5) at -5, so they
				// turn in opposite directions.
				spin.AddComponent<PachinkoSpin>().rotSpeed = i == 0 ? 5 : -5;
			}
		}
		for (int i = 0; i < 5; i++) {
			GameObject slot = Make.Obj("Nothing", p);
			// Five trigger slots along y -4.6, at x -2.4, -1.2, 0, 1.2 and 2.4.
			slot.transform.localPosition = new Vector3(-2.4f + 1.2f * i, -4.6f, 0);
			slot.AddComponent<BoxCollider2D>().isTrigger = true;
		}
		GameObject pocket = Make.Obj("SmashyPocket", p);
		pocket.layer = brick;
		pocket.transform.localPosition = new Vector3(0, -3.8f, 0);
		pocket.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.2f);
		Rigidbody2D pr = pocket.AddComponent<Rigidbody2D>();
		pr.isKinematic = true;
		// The pocket is a kinematic body at y -3.8, so only NewSmashyPocket moves it, on boards
		// that have one.
		pr.gravityScale = 0;
		if (moving) {
			NewSmashyPocket nsp = pocket.AddComponent<NewSmashyPocket>();
			nsp.move_dist = 2;
			nsp.move_speed = 4;
		}
		GameObject win = Make.Obj("Smashy", pocket);
		// The win trigger sits 0.3 above the pocket's centre and is 1 unit wide, a little narrower
		// than the pocket's 1.2.
		win.transform.localPosition = new Vector3(0, 0.3f, 0);
		BoxCollider2D wc = win.AddComponent<BoxCollider2D>();
		wc.isTrigger = true;
		wc.size = new Vector2(1, 0.4f);
		return p;
	}

	// The machine's sides and floor.
	static void Walls() {
		GameObject walls = Make.Obj("Walls");
		for (int i = 0; i < 2; i++) {
			GameObject w = Make.Obj("Wall", walls, "dampen");
			// Two walls at x -3.3 and 3.3, each 12.8 tall, so the play field between them is 6.6
			// wide.
			w.transform.position = new Vector3(i == 0 ? -3.3f : 3.3f, 0, 0);
			w.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 12.8f);
		}
	}

	// --- bonus wheel -------------------------------------------------------------------------------

	static void Wheel() {
		// The camera here gets no Fade, unlike in the other two scenes.
		FrontScenes.Camera();
		FrontScenes.Ensure("AudioManager", CommonPrefabs.AudioManager);

		GameObject root = Make.Obj("Wheel");
		Rigidbody2D r = root.AddComponent<Rigidbody2D>();
		root.AddComponent<CircleCollider2D>().radius = 2.5f;
		r.mass = 5;
		r.gravityScale = 0;
		r.angularDrag = 1;
		// With position frozen and gravity off, the wheel can only rotate, and angularDrag 1 slows
		// each spin to a stop.
		r.constraints = RigidbodyConstraints2D.FreezePosition;
		bonusWheel w = root.AddComponent<bonusWheel>();
		w.wedgeMaterials = new Material[] { CommonPrefabs.Mat("gradient"), CommonPrefabs.Mat("rainbow") };
		w.spinTicks = CommonPrefabs.Clips("tick", 3);
		w.wheelRadius = 2.5f;
		w.iconRadius = 0.7f;
		GameObject wedge = Host.NewPrefab("Wedge");
		wedge.AddComponent<MeshFilter>();
		wedge.AddComponent<MeshRenderer>();
		w.wedge = wedge;
		GameObject icon = Host.NewPrefab("WedgeIcon");
		icon.AddComponent<SpriteRenderer>();
		w.defaultWedgeImage = icon;
		w.selectedMaterial = CommonPrefabs.Mat("selected");
		// Prizes in wedge order. A 0 entry calls testHoitHoi instead of giving coins.
		int[] coins = { 10, 25, 0, 50, 15, 100 };
		for (int i = 0; i < coins.Length; i++) {
			wedgePiece p = new wedgePiece(Make.Sprite("prize " + i), 60);
			p.prize = new UnityEvent();
			// n is copied on each pass because the for loop's i is one shared variable; a lambda
			// that read coins[i] would see i as 6 after the loop and index past the array.
			int n = coins[i];
			if (n > 0)
				p.prize.AddListener(() => GameManager.addCoins(n));
			else
				p.prize.AddListener(w.testHoitHoi);
			w.wedges.Add(p);
		}
		root.AddComponent<wheelSwipe>().spinTick = CommonPrefabs.Clip("tick");

		// Outside the wheel: bonusWheel rebuilds the wheel's own children.
		GameObject canvas = Make.Obj("Canvas");
		w.winBar = Make.Obj("WinBar", canvas);
		Make.Button("Menu", w.winBar, w.backToMenu);
		w.winBar.SetActive(false);
		w.confetti = Make.Add<ParticleSystem>("Confetti", canvas);
		Make.Button("Back", canvas, w.backToMenu);
	}
}
