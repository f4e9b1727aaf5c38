/*
 * Builds the front-end scenes in code. Register loads the title and world music, then gives Host a
 * builder for each scene name, plus the timed events of the cutscene2 clip. Each builder makes the
 * camera first, usually with a Fade under it, then its own objects, setting component fields and
 * button callbacks directly. Title marks its music, sky, bricks and logo to live on past the
 * scene, and Ensure keeps existing manager copies from being duplicated. Title and Worlds read
 * TitleMusic and WorldMusic, which only Register fills.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The scenes before play: pretitle (the first), title, worlds (with its settings and achievements
// panels), credits and cutscene2. Also the small pieces every menu scene has (camera, fade, music).
public static class FrontScenes {
	/// <summary>
	/// Worlds makes one planet per name, so the length of this array sets the planet count, and its
	/// order sets their x positions: 0, 6, 12 and 18.
	/// </summary>
	public static readonly string[] PlanetNames = { "BRICK LAND", "ICY BLOCK", "HOT PLANET", "BIG ZIGGURAT" };

	// The music of each world; ChooseWorld and ChooseLevel compare Music's clip with them.
	public static AudioClip[] WorldMusic;
	/// <summary>
	/// Title gives this clip to the Music source it keeps alive across scenes.
	/// </summary>
	public static AudioClip TitleMusic;

	public static void Register() {
		TitleMusic = CommonPrefabs.Clip("title music");
		WorldMusic = CommonPrefabs.Clips("world music", GameManager.WORLDS);
		Host.AddScene("pretitle", Pretitle);
		Host.AddScene("title", Title);
		Host.AddScene("worlds", Worlds);
		Host.AddScene("credits", Credits);
		Host.AddScene("cutscene2", Cutscene);
		// The cutscene is one clip whose events CutsceneFunctions answers.
		string c = "cutscene2";
		// The events are listed in rising order of time. Each names a handler, and some carry the
		// one argument that handler receives.
		Host.AddClipEvent(c, 0.5f, "setSpeed", 0.12f);
		Host.AddClipEvent(c, 0.6f, "type", "很久以前...");
		Host.AddClipEvent(c, 2.5f, "moveCamera");
		Host.AddClipEvent(c, 3.0f, "setFlameySpeed", 2f);
		Host.AddClipEvent(c, 3.5f, "stopMusic");
		Host.AddClipEvent(c, 4.0f, "red");
		Host.AddClipEvent(c, 4.1f, "type", "火山要喷发了!");
		Host.AddClipEvent(c, 6.0f, "shake", 3);
		Host.AddClipEvent(c, 8.0f, "turnOnLights");
		Host.AddClipEvent(c, 9.0f, "stoperupt");
		Host.AddClipEvent(c, 10.0f, "boss");
	}

	// --- pieces -------------------------------------------------------------------------------

	// The scene camera: tagged MainCamera, orthographic, 12.8 units high (100 screen pixels a unit),
	// with the Shake the scripts reach through Shake.instance and the Animation ChooseWorld plays.
	public static GameObject Camera(string name = "Camera") {
		GameObject go = Make.Obj(name, null, "MainCamera");
		// At z = -10 the camera looks along +z toward the scene, so objects built at z 0 fall in
		// its view.
		go.transform.position = new Vector3(0, 0, -10);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		// Orthographic size is half the view height, so 6.4 gives the 12.8 units stated above.
		cam.orthographicSize = 6.4f;
		go.AddComponent<Shake>();
		go.AddComponent<Animation>();
		return go;
	}

	public static void Fade(GameObject parent) {
		GameObject f = Make.Obj("Fade", parent);
		// One unit in front of the camera, the fade sprite draws over everything at z 0 or beyond.
		f.transform.localPosition = new Vector3(0, 0, 1);
		f.AddComponent<SpriteRenderer>();
		f.AddComponent<Fade>();
	}

	public static void Persist(GameObject go) {
		// Ensure and the other GameObject.Find checks then meet this object by name in later
		// scenes.
		go.AddComponent<DontDestroyOnLoad>();
	}

	// The prefab's instance under that name, unless one lives on from an earlier scene.
	public static void Ensure(string name, GameObject prefab) {
		// GameObject.Find only returns active objects. A living but inactive instance under this
		// name would not count here, and a new copy would be made.
		if (GameObject.Find(name) == null) {
			GameObject g = Object.Instantiate(prefab);
			g.name = name;
		}
	}

	// The lights of a menu scene, switched by LevelStyle (simple graphics) and Fucked.
	public static void Lights() {
		GameObject style = Make.Obj("LevelStyle");
		LevelStyle ls = style.AddComponent<LevelStyle>();
		ls.menu = true;
		ls.colors = new Color[0];
		GameObject l = Make.Obj("Directional Light", style);
		l.AddComponent<Light>();
		l.AddComponent<Fucked>();
	}

	// --- pretitle -------------------------------------------------------------------------------

	static void Pretitle() {
		Camera();
		Make.Obj("Pretitle").AddComponent<Pretitle>();
	}

	// --- title ----------------------------------------------------------------------------------

	static void Title() {
		GameObject cam = Camera();
		Fade(cam);
		// Coming back to the title finds these managers by name and keeps a single copy of each.
		Ensure("AudioManager", CommonPrefabs.AudioManager);
		Ensure("ParticleManager", CommonPrefabs.ParticleManager);

		GameObject music = Make.Obj("Music");
		AudioSource ms = music.AddComponent<AudioSource>();
		ms.clip = TitleMusic;
		// This same source also goes to Titlepage (tp.music), so both drive one player of the
		// title music.
		music.AddComponent<Music>().source = ms;
		Persist(music);

		GameObject night = Make.Obj("StarryNight");
		night.AddComponent<ParticleSystem>();
		Persist(night);

		// The bricks the logo crashes into; they stay on into the worlds screen.
		GameObject bricks = Make.Obj("Bricks");
		Animation brickanim = bricks.AddComponent<Animation>();
		Persist(bricks);
		// This makes 3 rows of 6, which is 18 bricks. They sit at x = -2.5 to 2.5 in steps of 1,
		// and at y = -2, -2.5 and -3 local to Bricks.
		for (int row = 0; row < 3; row++) {
			for (int col = 0; col < 6; col++) {
				GameObject b = Object.Instantiate(CommonPrefabs.Brick);
				b.name = "Brick";
				b.transform.SetParent(bricks.transform, false);
				b.transform.localPosition = new Vector3(-2.5f + col, -2 - row * 0.5f, 0);
			}
		}

		GameObject title = Make.Obj("Title");
		title.transform.position = new Vector3(0, 2, 0);
		title.AddComponent<SpriteRenderer>();
		title.AddComponent<AudioSource>();
		title.AddComponent<Animation>();
		title.AddComponent<BoxCollider2D>();
		title.AddComponent<MyV4VC>();
		Titlepage tp = title.AddComponent<Titlepage>();
		tp.crumble = CommonPrefabs.Clip("crumble");
		tp.explosion = CommonPrefabs.Explosion;
		tp.music = ms;
		tp.brickanim = brickanim;
		tp.smashyBrick = Make.Sprite("smashy brick");
		Persist(title);
	}

	// --- worlds ---------------------------------------------------------------------------------

	static void Worlds() {
		GameObject cam = Camera();
		Fade(cam);
		Lights();
		GameObject nebula = Make.Obj("Nebula");
		nebula.AddComponent<ParticleSystem>();

		GameObject root = Make.Obj("ChooseWorld");
		ChooseWorld cw = root.AddComponent<ChooseWorld>();
		GameObject canvas = Make.Obj("Canvas", root);
		// Gear and trophy get no callback here. Their listeners are added after SettingsPanel
		// returns, because they call into the Settings it creates.
		GameObject gear = Make.Button("gear", canvas, null).gameObject;
		GameObject trophy = Make.Button("Trophy", canvas, null).gameObject;
		cw.header = Make.Text("Header", canvas);
		cw.text = Make.Text("Name", canvas);
		cw.points = Make.Text("Points", canvas);
		// The Play and Relay buttons call methods on cw itself. Both get an Animation for
		// ChooseWorld to play.
		cw.button = Make.Button("Play", canvas, cw.pressButton).gameObject;
		cw.button.AddComponent<Animation>();
		cw.relaybutton = Make.Button("Relay", canvas, cw.pressRelay).gameObject;
		cw.relaybutton.AddComponent<Animation>();
		cw.title = Make.Add<SpriteRenderer>("Logo", root);

		// The planets ride on a slider that swipes left and right.
		cw.distanceBetween = 6;
		GameObject objects = Make.Obj("Objects", root);
		cw.slider = objects.transform;
		cw.sliderrigid = objects.AddComponent<Rigidbody2D>();
		cw.sliderrigid.gravityScale = 0;
		// Gravity is off and drag is 1, so a swiped slider coasts to a stop instead of falling.
		cw.sliderrigid.drag = 1;
		Material planetMat = CommonPrefabs.Mat("planet");
		for (int i = 0; i < PlanetNames.Length; i++) {
			GameObject p = Make.Obj(PlanetNames[i], objects, "Planet");
			// With distanceBetween 6, planet i sits at local x = 6i, so the slider's x decides
			// which planet is centred.
			p.transform.localPosition = new Vector3(i * cw.distanceBetween, 0, 0);
			p.AddComponent<Animation>();
			GameObject mesh = Make.Obj("Mesh", p);
			mesh.AddComponent<MeshFilter>().sharedMesh = new Mesh();
			mesh.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { planetMat };
			// The lock marker starts hidden and the NewPlanet marker starts shown, leaving
			// ChooseWorld to switch them per planet.
			Make.Obj("locked", p).SetActive(false);
			Make.Obj("NewPlanet", p);
		}
		cw.greyout = CommonPrefabs.Mat("greyout");
		cw.bgparticle = Make.Obj("BGParticle");
		cw.bgparticle.AddComponent<ParticleSystem>();
		cw.bgparticle.SetActive(false);
		cw.menuScrollSFX = CommonPrefabs.Clip("menu scroll");
		cw.buttonFX = CommonPrefabs.Clip("button");
		cw.unlockworldFX = CommonPrefabs.Clip("unlock world");
		cw.music = WorldMusic;
		cw.tutorialWindow = CommonPrefabs.TutorialWindow;
		cw.audioManager = CommonPrefabs.AudioManager;

		// SettingsPanel copies cw.button into st.okbutton, so this call must come after the Play
		// button is made.
		Settings st = SettingsPanel(cw, canvas, gear, trophy, nebula);
		gear.GetComponent<Button>().onClick.AddListener(() => st.toggleSettings(true));
		trophy.GetComponent<Button>().onClick.AddListener(() => st.toggleAchievements(true));

		// The trophies that float about once they are earned.
		GameObject trophies = Make.Obj("Trophies");
		floatingObjects fo = trophies.AddComponent<floatingObjects>();
		fo.beatTheGameTrophy = Hidden("BeatTheGame", trophies);
		fo.Trophy270 = Hidden("Trophy270", trophies);
		fo.Trophy360 = Hidden("Trophy360", trophies);
		fo.allAchievments = Hidden("AllAchievements", trophies);
		fo.allChallenges = Hidden("AllChallenges", trophies);
		fo.allLevels = Hidden("AllLevels", trophies);
		fo.beatBoss = Hidden("BeatBoss", trophies);
	}

	/// <summary>
	/// Creates the child already inactive, so it stays unseen until something activates it.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent) {
		GameObject g = Make.Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	static Settings SettingsPanel(ChooseWorld cw, GameObject canvas, GameObject gear, GameObject trophy, GameObject nebula) {
		GameObject root = Make.Obj("Settings");
		Settings st = root.AddComponent<Settings>();
		// Child 0 is the panel toggleSettings shows and hides.
		GameObject holder = Make.Obj("SettingsHolder", root);
		st.graphics = SettingToggle("Graphics Toggle", holder, "图形", st.toggleGraphics);
		// This reads the Label child that SettingToggle just made, so a Graphics toggle without a
		// Label child would fail here.
		st.text = st.graphics.transform.Find("Label").GetComponent<Text>();
		st.sfx = SettingToggle("SFX Toggle", holder, "SFX", st.toggleSFX);
		st.music = SettingToggle("Music Toggle", holder, "Music", st.toggleMusic);
		st.combo = SettingToggle("ComboSFX Toggle", holder, "Combo SFX", st.toggleCombo);
		st.restoretext = Make.Text("Text", Make.Button("Restore", holder, st.restorePurchases).gameObject, "Restore");
		Make.Button("Feedback", holder, st.SendEmail);
		Make.Button("Credits", holder, st.watchCredits);
		Make.Button("Clear", holder, st.clearButton);
		Make.Button("Unlock", holder, st.unlockButton);
		// OK passes false to toggleSettings, while the gear passes true. The same method both
		// opens and closes the panel.
		Make.Button("OK", holder, () => st.toggleSettings(false));
		// The settings panel starts hidden, and so do the achievements panel and the club screen
		// below.
		holder.SetActive(false);

		GameObject ach = Make.Obj("Achievements", root);
		st.slider = Make.Obj("Slider", ach).transform;
		Make.Button("Close", ach, () => st.toggleAchievements(false));
		ach.SetActive(false);
		st.achievements = ach;
		// A fresh AchievementNode prefab is built each time this scene is, and is then handed to
		// Settings.
		st.achievementNode = AchievementNode();

		st.okbutton = cw.button;
		st.gear = gear.transform;
		st.trophy = trophy.transform;
		st.nebula = nebula;
		st.everything = canvas;
		// The club screen gets the same canvas as st.everything, so both can reach the whole menu
		// UI.
		st.twoseventy = Club(canvas);
		return st;
	}

	static Toggle SettingToggle(string name, GameObject parent, string label, UnityAction<bool> onChange) {
		Toggle t = Make.Toggle(name, parent, onChange);
		Make.Text("Label", t.gameObject, label);
		return t;
	}

	static GameObject AchievementNode() {
		GameObject p = Host.NewPrefab("AchievementNode");
		CommonPrefabs.Achievement(p, new Color(0.5f, 0.8f, 0.4f, 1));
		return p;
	}

	// The 270-star club screen (Settings.toggle270 opens it at 270 stars).
	static GameObject Club(GameObject everything) {
		GameObject g = Make.Obj("270Club");
		SHARE270CLUB club = g.AddComponent<SHARE270CLUB>();
		club.everything = everything;
		club.text = Make.Text("Text", g, "270");
		club.sharebutton = Make.Button("Share", g, club.PressButton).gameObject;
		Make.Button("Back", g, club.exit);
		g.SetActive(false);
		return g;
	}

	// --- credits --------------------------------------------------------------------------------

	static readonly string[] SmashyCredits = {
		"Flamey", "Bomby", "Puffy", "Shotty", "Zip Zappy", "Cacty", "Spidey",
		"Steve", "Bunny", "Greedy", "Spooky", "Bully", "Dunkey"
	};

	static void Credits() {
		Camera();
		GameObject root = Make.Obj("Credits");
		Credits cr = root.AddComponent<Credits>();
		GameObject name = Host.NewPrefab("CreditName");
		name.AddComponent<Text>();
		cr.name = name;
		cr.steve = Make.Obj("Steve", root);
		cr.text = Make.Text("Heading", root, "制作人员");
		cr.story = Make.Text("Story", root, "...");
		// Clone gives Credits its own array, so changes made through cr.smashycredits never reach
		// the static list.
		cr.smashycredits = (string[])SmashyCredits.Clone();
		Make.Button("Back", root, cr.title);
	}

	// --- cutscene2 ------------------------------------------------------------------------------

	static void Cutscene() {
		Camera();
		GameObject lava = Make.Obj("LavaDie");
		// Emission starts off, leaving the particle system silent until something turns it on.
		lava.AddComponent<ParticleSystem>().enableEmission = false;
		GameObject root = Make.Obj("Cutscene");
		CutsceneFunctions cf = root.AddComponent<CutsceneFunctions>();
		cf.t = Make.Text("Text", root);
		cf.flamey = Make.Add<Animator>("Flamey", root);
		// Three typing clips are loaded for the cutscene's typed text.
		cf.textFX = CommonPrefabs.Clips("type", 3);
		cf.source = root.AddComponent<AudioSource>();
		cf.shutFX = CommonPrefabs.Clip("shut");
		// This attaches the cutscene2 clip whose timed events Register listed, so the scene runs
		// from that clip.
		CommonPrefabs.Anima(root, "cutscene2", true);
	}
}
