using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VolumetricLines;

// The prefabs and resources the scripts instantiate or load: the managers, the 13 smashies and
// their meshes, the trampoline, bricks, coins, explosions, the win and lose screens, the character
// window, the tutorial window and the small effects. Art and sound are blank placeholders.
// Buttons inside prefabs are wired with method groups on the prefab's own components, so each copy
// calls its own copy (as Inspector wiring does).
public static class CommonPrefabs {
	// Managers (both live on across scenes, as LevelManager and ChooseWorld expect).
	public static GameObject AudioManager;
	public static GameObject ParticleManager;

	// Level pieces.
	public static GameObject Trampoline;
	public static GameObject Brick, GoldBrick, ExplodeBrick, ToughBrick, OneSidedBrick, MirageBrick;
	public static GameObject Coin;
	public static GameObject Explosion, ExplosionQuick;
	public static GameObject Points;
	public static GameObject Cloud;
	public static GameObject Heart;

	// Windows.
	public static GameObject WinScreen;
	public static GameObject LoseScreen;
	public static GameObject ChooseSmashy;
	public static GameObject TutorialWindow;

	// Smashies by index (GameManager.smashies); also under Resources "Smashies/Smashy_<name>".
	public static GameObject[] Smashies;
	// Their meshes in smashy order; also under Resources "SmashyMeshes/NN <name>".
	public static GameObject[] SmashyMeshes;
	// The cactus brick's spikes (Projectile.cactusbrick: damage 2, kept in every smashy's play).
	public static GameObject CactusSpike;

	// Placeholder sounds and materials shared by the pieces.
	public static AudioClip NotifySFX;
	public static Material[] Mats;

	static int layerDefault, layerBrick, layerSolid, layerTrampoline, layerThru, layerWallCollide, layerWall, layerExplode;

	public static void Register() {
		Layers();
		Host.Build(() => {
			NotifySFX = Clip("notify");
			Mats = new Material[9];
			for (int i = 0; i < Mats.Length; i++)
				Mats[i] = Mat("particle " + i);
			Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");

			AudioManager = MakeAudioManager();
			ParticleManager = MakeParticleManager();
			Explosion = MakeExplosion("Explosion", 1.2f);
			ExplosionQuick = MakeExplosion("ExplosionQuick", 0.8f);
			Coin = MakeCoin("Coin", true);
			Trampoline = MakeTrampoline();
			Brick = MakeBrick("Brick", 0);
			GoldBrick = MakeBrick("GoldBrick", 3);
			ExplodeBrick = MakeBrick("ExplodeBrick", 5);
			ExplodeBrick.AddComponent<ExplodeBrick>();
			ToughBrick = MakeBrick("ToughBrick", 7);
			ToughBrick.AddComponent<ToughBrick>();
			OneSidedBrick = MakeOneSidedBrick();
			MirageBrick = MakeBrick("MirageBrick", 4);
			MirageBrick.AddComponent<Mirage>();
			Points = MakePoints();
			Cloud = MakeCloud();
			Heart = MakeHeart();
			TutorialWindow = MakeTutorialWindow();
			SmashyMeshes = MakeSmashyMeshes();
			Smashies = MakeSmashies();
			CactusSpike = Shot("Spike", 0.08f);
			CactusSpike.GetComponent<Projectile>().cactusbrick = true;
			ChooseSmashy = MakeChooseSmashy();
			WinScreen = MakeWinScreen();
			LoseScreen = MakeLoseScreen();
			MakeResources();
		});
	}

	// The project's layer collision matrix (Unity keeps it in the project settings). The ball's
	// main collider (Default) meets bricks, coins and paddles; its wall collider (trampolineTHRU
	// going up, wallcollide coming down) meets walls and solid blocks, and trampolines only when
	// coming down; shots and explosions (explode) meet bricks and walls. GameplayManager switches
	// solid against Default, wallcollide and trampolineTHRU itself (smashyPenetrate).
	public static void Layers() {
		layerDefault = LayerMask.NameToLayer("Default");
		layerBrick = LayerMask.NameToLayer("brick");
		layerSolid = LayerMask.NameToLayer("solid");
		layerTrampoline = LayerMask.NameToLayer("trampoline");
		layerThru = LayerMask.NameToLayer("trampolineTHRU");
		layerWallCollide = LayerMask.NameToLayer("wallcollide");
		layerWall = LayerMask.NameToLayer("wall");
		layerExplode = LayerMask.NameToLayer("explode");
		int[] ballParts = { layerThru, layerWallCollide };
		Physics2D.IgnoreLayerCollision(layerDefault, layerWall);
		Physics2D.IgnoreLayerCollision(layerDefault, layerTrampoline);
		Physics2D.IgnoreLayerCollision(layerSolid, layerDefault);
		foreach (int l in ballParts) {
			Physics2D.IgnoreLayerCollision(layerDefault, l);
			Physics2D.IgnoreLayerCollision(layerBrick, l);
			Physics2D.IgnoreLayerCollision(layerExplode, l);
		}
		Physics2D.IgnoreLayerCollision(layerTrampoline, layerThru);
		Physics2D.IgnoreLayerCollision(layerTrampoline, layerBrick);
		Physics2D.IgnoreLayerCollision(layerTrampoline, layerExplode);
		Physics2D.IgnoreLayerCollision(layerExplode, layerDefault);
		Physics2D.IgnoreLayerCollision(layerExplode, layerExplode);
	}

	// --- small pieces ---------------------------------------------------------------------------

	public static AudioClip Clip(string name) {
		AudioClip a = new AudioClip();
		a.name = name;
		return a;
	}

	public static AudioClip[] Clips(string prefix, int n) {
		AudioClip[] a = new AudioClip[n];
		for (int i = 0; i < n; i++)
			a[i] = Clip(prefix + " " + i);
		return a;
	}

	public static Material Mat(string name) {
		Material m = new Material(Shader.Find("Standard"));
		m.name = name;
		return m;
	}

	// An Animator whose controller holds clips of these names (a trigger of the same name plays
	// one; the first plays when the Animator wakes).
	public static Animator Anim(GameObject go, params string[] clips) {
		Animator a = go.AddComponent<Animator>();
		if (clips.Length > 0) {
			RuntimeAnimatorController rc = new RuntimeAnimatorController();
			rc.animationClips = new AnimationClip[clips.Length];
			for (int i = 0; i < clips.Length; i++)
				rc.animationClips[i] = new AnimationClip { name = clips[i] };
			a.runtimeAnimatorController = rc;
		}
		return a;
	}

	// An Animation with one clip (played by Play(), and on waking when automatic).
	public static Animation Anima(GameObject go, string clip = null, bool automatic = false) {
		Animation a = go.AddComponent<Animation>();
		if (clip != null)
			a.clip = new AnimationClip { name = clip };
		a.playAutomatically = automatic;
		return a;
	}

	public static ParticleSystem Particles(string name, GameObject parent) {
		GameObject go = Make.Obj(name, parent);
		ParticleSystem p = go.AddComponent<ParticleSystem>();
		p.enableEmission = false;
		go.AddComponent<ParticleSystemRenderer>().sharedMaterial = Mat(name);
		return p;
	}

	static GameObject ParticlePrefab(string name) {
		GameObject go = Host.NewPrefab(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticleSystemRenderer>().sharedMaterial = Mat(name);
		return go;
	}

	static MeshRenderer Mesh(GameObject go, params string[] materials) {
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		Material[] m = new Material[materials.Length];
		for (int i = 0; i < m.Length; i++)
			m[i] = Mat(materials[i]);
		r.sharedMaterials = m;
		return r;
	}

	// An AchievementNode on go with its texts and background (cc: the background of a done one).
	public static AchievementNode Achievement(GameObject go, Color cc) {
		AchievementNode n = go.AddComponent<AchievementNode>();
		n.value = Make.Text("Value", go);
		n.name = Make.Text("Name", go);
		n.description = Make.Text("Description", go);
		n.requirement = Make.Text("Requirement", go);
		n.bg = Make.Add<Image>("Background", go);
		n.cc = cc;
		return n;
	}

	static GameObject Inactive(GameObject go) {
		go.SetActive(false);
		return go;
	}

	// --- managers -------------------------------------------------------------------------------

	static GameObject MakeAudioManager() {
		GameObject go = Host.NewPrefab("AudioManager");
		go.AddComponent<AudioSource>();
		Make.Obj("Source2", go).AddComponent<AudioSource>();
		AudioManager am = go.AddComponent<AudioManager>();
		am.sfx = Clips("sfx", 30);
		am.stars = Clips("star", 3);
		am.combos = Clips("combo", 8);
		am.comboList = new List<int>();
		go.AddComponent<DontDestroyOnLoad>();
		return go;
	}

	static GameObject MakeParticleManager() {
		GameObject go = Host.NewPrefab("ParticleManager");
		ParticleManager pm = go.AddComponent<ParticleManager>();
		pm.breakbrick = ParticlePrefab("BreakBrick");
		pm.breakbrick2 = ParticlePrefab("BreakBrick2");
		pm.breakglass = ParticlePrefab("BreakGlass");
		pm.breakcoin = ParticlePrefab("BreakCoin");
		pm.fireworks = ParticlePrefab("Fireworks");
		pm.fireboom = ParticlePrefab("FireBoom");
		pm.normal = ParticlePrefab("Normal");
		pm.snow = ParticlePrefab("Snow");
		pm.sand = ParticlePrefab("Sand");
		pm.altbrick = new Mesh { name = "altbrick" };
		pm.mats = Mats;
		pm.colors = new[] { Color.white, Color.yellow, Color.red };
		go.AddComponent<DontDestroyOnLoad>();
		return go;
	}

	// --- level pieces ---------------------------------------------------------------------------

	// An explosion: a trigger on the explode layer (with a kinematic body, so it meets the bricks)
	// that hits what it touches through Explosion.
	static GameObject MakeExplosion(string name, float radius) {
		GameObject go = Host.NewPrefab(name);
		go.layer = layerExplode;
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.isKinematic = true;
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = true;
		go.AddComponent<ParticleSystem>();
		Anima(go, "explode");
		go.AddComponent<Explosion>();
		return go;
	}

	// A coin: a trigger tagged "coin" (the ball picks it up); loose coins fall.
	static GameObject MakeCoin(string name, bool falls) {
		GameObject go = Host.NewPrefab(name);
		go.tag = "coin";
		Mesh(go, "coin");
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = 0.2f;
		c.isTrigger = true;
		if (falls)
			go.AddComponent<Rigidbody2D>();
		return go;
	}

	// The trampoline LineSpawn draws: scaled along x to 0.7 of the drawn length, so its collider
	// spans the line; child 0 is the body whose y scale LineSpawn sets, with the two line halves
	// and the sweet spot (two children, flipped with the line's side).
	static GameObject MakeTrampoline() {
		GameObject go = Host.NewPrefab("Trampoline");
		go.tag = "line";
		go.layer = layerTrampoline;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(1f / 0.7f, 0.6f);
		Animation anim = Anima(go);
		GameObject body = Make.Obj("Body", go);
		GameObject left = Make.Obj("Left", body);
		left.transform.localPosition = new Vector3(-0.35f, 0, 0);
		Mesh(left, "trampoline line");
		GameObject right = Make.Obj("Right", body);
		right.transform.localPosition = new Vector3(0.35f, 0, 0);
		Mesh(right, "trampoline line");
		GameObject sweet = Make.Obj("SweetSpot", body);
		Make.Obj("Top", sweet).AddComponent<SpriteRenderer>();
		Make.Obj("Bottom", sweet).AddComponent<SpriteRenderer>();
		Trampoline t = go.AddComponent<Trampoline>();
		t.anim = anim;
		t.left = left.AddComponent<VolumetricLineBehavior>();
		t.right = right.AddComponent<VolumetricLineBehavior>();
		t.sweetspot = sweet;
		return go;
	}

	// A brick: tagged "brick" on the brick layer, DestroyBrick (kind picks its particles; 3 is
	// gold) and BrickAnimation.
	static GameObject MakeBrick(string name, int kind) {
		GameObject go = Host.NewPrefab(name);
		go.tag = "brick";
		go.layer = layerBrick;
		go.transform.localScale = new Vector3(0.9f, 0.4f, 1);
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<SpriteRenderer>();
		Mesh(Make.Obj("Mesh", go), name);
		go.AddComponent<DestroyBrick>().kind = kind;
		go.AddComponent<BrickAnimation>();
		return go;
	}

	// A one-sided brick: its collider is the child "one" (SmashySpooly and Projectile look for it
	// and its parent); the body stays kinematic.
	static GameObject MakeOneSidedBrick() {
		GameObject go = Host.NewPrefab("OneSidedBrick");
		go.transform.localScale = new Vector3(0.9f, 0.4f, 1);
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.isKinematic = true;
		rb.gravityScale = 0;
		GameObject one = Make.Obj("one", go);
		one.tag = "brick";
		one.layer = layerBrick;
		one.AddComponent<BoxCollider2D>();
		Mesh(one, "one sided");
		go.AddComponent<DestroyBrick>().kind = 7;
		go.AddComponent<OneSidedBrick>();
		go.AddComponent<BrickAnimation>();
		return go;
	}

	// The score popup GUIManager spawns: played by its Animation, text in child 0.
	static GameObject MakePoints() {
		GameObject go = Host.NewPrefab("Points");
		Anima(go, "points");
		Make.Text("Text", go, "100");
		return go;
	}

	// The cloud of the first world's early levels: a trigger above the bottom.
	static GameObject MakeCloud() {
		GameObject go = Host.NewPrefab("Cloud");
		go.transform.position = new Vector3(0, -5.3f, 0);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(7.2f, 0.3f);
		box.isTrigger = true;
		Anima(go, "cloudpuff");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<CloudBounce>();
		return go;
	}

	// A heart EnergySystem lays out: an animated mesh child.
	static GameObject MakeHeart() {
		GameObject go = Host.NewPrefab("Heart");
		GameObject mesh = Make.Obj("Mesh", go);
		Anima(mesh, "heartbeat", true);
		Mesh(mesh, "heart");
		return go;
	}

	// --- tutorial window ------------------------------------------------------------------------

	static GameObject MakeTutorialWindow() {
		GameObject go = Host.NewPrefab("TutorialWindow");
		TutorialWindow tw = go.AddComponent<TutorialWindow>();
		tw.header = Make.Text("Header", go);
		tw.body = Make.Text("Body", go);
		Make.Button("Close", go, tw.close);
		return go;
	}

	// --- smashies -------------------------------------------------------------------------------

	// The meshes ChooseSmashy, Credits and the win screen show, in smashy order by name: an
	// Animation on the root (played when one is bought or revived) and an animated model child.
	static GameObject[] MakeSmashyMeshes() {
		GameObject[] meshes = new GameObject[GameManager.smashies.Length];
		for (int i = 0; i < meshes.Length; i++) {
			GameObject go = Host.NewPrefab(i.ToString("00") + " " + GameManager.smashies[i]);
			Anima(go, "smashyjump");
			Mesh(go, GameManager.smashies[i]);
			GameObject model = Make.Obj("Model", go);
			Anim(model, "idle", "jump", "W");
			Mesh(model, GameManager.smashies[i] + " model");
			if (i == 12)
				go.AddComponent<WinSound>().sounds = Clips("dunkey win", 3);
			Host.AddResource("SmashyMeshes/" + go.name, go);
			meshes[i] = go;
		}
		return meshes;
	}

	static GameObject[] MakeSmashies() {
		string[] names = GameManager.smashies;
		GameObject[] s = new GameObject[names.Length];
		s[0] = Flamey();
		s[1] = Bomby();
		s[2] = Puffy();
		s[3] = Shotty();
		s[4] = ZipZappy();
		s[5] = Cacty();
		s[6] = Spidey();
		s[7] = Steve();
		s[8] = Bunny();
		s[9] = Greedy();
		s[10] = Spooky();
		s[11] = Bully();
		s[12] = Dunkey();
		for (int i = 0; i < s.Length; i++)
			Host.AddResource("Smashies/Smashy_" + names[i], s[i]);
		return s;
	}

	// A smashy ball on go: tagged "circle", its body, main collider and Ball; child 0 the trail
	// (off until launch), child 1 the smashy holder with the spinning cube (its Animator woken by
	// GameplayManager.spawnBall), child 2 the wall collider whose layer Ball switches.
	static T MakeBall<T>(GameObject go, int smashy, bool shoot) where T : Ball {
		go.tag = "circle";
		go.layer = layerDefault;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>().radius = 0.15f;
		go.AddComponent<AudioSource>();
		Make.Obj("Trail", go).AddComponent<TrailRenderer>();
		GameObject holder = Make.Obj("Smashy", go);
		GameObject cube = Make.Obj("Cube", holder);
		Rigidbody crb = cube.AddComponent<Rigidbody>();
		Anim(cube, "idle", "jump", "dunk").enabled = false;
		Mesh(cube, GameManager.smashies[smashy], "eyes", "mouth");
		GameObject wall = Make.Obj("WallCollider", go, "ballcollider");
		wall.layer = layerWallCollide;
		wall.AddComponent<CircleCollider2D>().radius = 0.15f;
		T b = go.AddComponent<T>();
		b.wallcollider = wall;
		b.cube = crb;
		b.fallClamp = 15;
		b.bounceCoefficient = 1.4f;
		b.shoot = shoot;
		b.jumpFX = Clip(GameManager.smashies[smashy] + " jump");
		b.dieFX = Clip(GameManager.smashies[smashy] + " die");
		SkinColor skin = go.AddComponent<SkinColor>();
		skin.smashy = smashy;
		skin.mesh2 = cube.GetComponent<MeshRenderer>();
		skin.skin = new[] { Mat(GameManager.smashies[smashy] + " skin"), Mat("eyes"), Mat("mouth") };
		skin.skinextramesh = new SkinnedMeshRenderer[0];
		skin.extramesh = new MeshRenderer[0];
		skin.extraskin = Mat("extra skin");
		skin.c = Color.cyan;
		return b;
	}

	static GameObject Root(int smashy) {
		return Host.NewPrefab("Smashy_" + GameManager.smashies[smashy]);
	}

	static Transform Holder(Ball b) {
		return b.transform.GetChild(1);
	}

	static GameObject Flamey() {
		GameObject go = Root(0);
		Ball b = MakeBall<Ball>(go, 0, false);
		GameObject flame = Make.Obj("Flame", go);
		Anim(flame, "idle", "start", "end");
		SmashyFire f = go.AddComponent<SmashyFire>();
		f.FireVelocityMultiplier = 1.3f;
		f.flame = flame;
		f.flameemitter = Particles("OuterCore", flame);
		Inactive(Particles("OuterCoreBlue", flame).gameObject);
		f.ouchFX1 = Clip("ouch 1");
		f.ouchFX2 = Clip("ouch 2");
		f.megaFX = Clip("flamey mega");
		return go;
	}

	static GameObject Bomby() {
		GameObject go = Root(1);
		Ball b = MakeBall<Ball>(go, 1, false);
		SmashyBomb s = go.AddComponent<SmashyBomb>();
		s.explosion = MakeExplosion("BombyExplosion", 1.2f);
		s.bigExplosion = MakeExplosion("BombyBigExplosion", 2.4f);
		s.smoke = Particles("Smoke", go);
		s.boom = Clips("boom", 2);
		s.megaFX = Clip("bomby mega");
		s.body = Holder(b).GetChild(0).GetComponent<MeshRenderer>();
		s.redMat = Mat("red");
		s.blackMat = Mat("black");
		s.whiteMat = Mat("white");
		return go;
	}

	static GameObject Puffy() {
		GameObject go = Root(2);
		MakeBall<Ball>(go, 2, true);
		SmashyPuff s = go.AddComponent<SmashyPuff>();
		s.bigFX = Clips("puff", 3);
		s.megaFX = Clip("puffy mega");
		s.bubbles = Particles("Bubbles", go);
		return go;
	}

	// A shot: a small trigger on the explode layer moving without gravity (Projectile).
	static GameObject Shot(string name, float radius) {
		GameObject go = Host.NewPrefab(name);
		go.layer = layerExplode;
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 0;
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = true;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Projectile>();
		go.AddComponent<DestroyAfter>().seconds = 3;
		return go;
	}

	static GameObject Flash(string name) {
		GameObject go = Host.NewPrefab(name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<DestroyAfter>().seconds = 0.3f;
		return go;
	}

	static GameObject Shotty() {
		GameObject go = Root(3);
		MakeBall<Ball>(go, 3, true);
		SmashyShot s = go.AddComponent<SmashyShot>();
		s.muzzleflash = Flash("MuzzleFlash");
		s.shrapnel = Shot("Shrapnel", 0.08f);
		s.mega = Clip("shotty mega");
		s.aura = Anim(Make.Obj("Aura", go), "none", "idle", "blast");
		s.bang = Clips("bang", 3);
		s.cock = Clip("cock");
		return go;
	}

	// Two balls held by Zip's spring (connected to Zappy's body): the main one casts the zap
	// between them.
	static GameObject ZipZappy() {
		GameObject go = Root(4);
		go.tag = "circle";
		GameObject zip = Make.Obj("Zip", go);
		zip.transform.localPosition = new Vector3(-0.4f, 0, 0);
		GameObject zappy = Make.Obj("Zappy", go);
		zappy.transform.localPosition = new Vector3(0.4f, 0, 0);
		GameObject[] balls = { zip, zappy };
		SmashyTwo[] two = new SmashyTwo[2];
		for (int i = 0; i < 2; i++) {
			Ball b = MakeBall<Ball>(balls[i], 4, true);
			SmashyTwo s = balls[i].AddComponent<SmashyTwo>();
			s.Main = i == 0;
			GameObject light = Make.Obj("Light", balls[i]);
			light.AddComponent<Light>();
			Anima(light, "zap");
			s.myLight = light.transform;
			s.particle = Particles("Sparks", balls[i]);
			s.mesh = Holder(b).GetChild(0).GetComponent<MeshRenderer>();
			s.megaFX = Clip("zip mega");
			s.zipFX = Clips("zip", 2);
			if (s.Main) {
				SpringJoint2D spring = balls[i].AddComponent<SpringJoint2D>();
				spring.distance = 2;
				s.spring = spring;
			}
			two[i] = s;
		}
		two[0].other = zappy.transform;
		two[1].other = zip.transform;
		two[1].spring = two[0].spring;
		two[0].spring.connectedBody = zappy.GetComponent<Rigidbody2D>();
		return go;
	}

	static GameObject Cacty() {
		GameObject go = Root(5);
		MakeBall<Ball>(go, 5, true);
		SmashyCactus s = go.AddComponent<SmashyCactus>();
		s.shrapnel = Shot("Spike", 0.08f);
		s.aura = Anim(Make.Obj("Aura", go), "none", "idle", "blast");
		s.shootFX = Clips("spike", 2);
		s.megaFX = Clip("cacty mega");
		return go;
	}

	// Spidey: web line and spring on the root, lightning at child 3 with its glows at 4 and 5.
	static GameObject Spidey() {
		GameObject go = Root(6);
		Ball b = MakeBall<Ball>(go, 6, true);
		GameObject lightning = Inactive(Make.Obj("Lightning", go));
		Anima(lightning, "lightning");
		LineRenderer chainLine = lightning.AddComponent<LineRenderer>();
		chainLine.enabled = false;
		Inactive(Make.Obj("Glow1", go)).AddComponent<SpriteRenderer>();
		Inactive(Make.Obj("Glow2", go)).AddComponent<SpriteRenderer>();
		go.AddComponent<LineRenderer>();
		go.AddComponent<SpringJoint2D>().enabled = false;
		ChainLightning chain = go.AddComponent<ChainLightning>();
		chain.line = chainLine;
		chain.enabled = false;
		SmashySpider s = go.AddComponent<SmashySpider>();
		s.web = Make.Obj("Web", Holder(b).gameObject);
		s.aura = Anim(Make.Obj("Aura", Holder(b).gameObject), "none", "idle", "blast");
		s.trail = go.transform.GetChild(0).GetComponent<TrailRenderer>();
		s.legs = new[] { Anim(Make.Obj("Leg1", Holder(b).gameObject)), Anim(Make.Obj("Leg2", Holder(b).gameObject)) };
		Holder(b).gameObject.AddComponent<SpiderLegs>().legs = s.legs;
		s.shoots = Clips("web", 2);
		s.lightning = lightning;
		GameObject end = Host.NewPrefab("SpiderEnd");
		end.AddComponent<SpriteRenderer>();
		s.spiderend = end;
		return go;
	}

	// Steve plays breakout: his ability spawns the paddle (PaddleControl) that he bounces on.
	static GameObject Steve() {
		GameObject go = Root(7);
		MakeBall<Ball>(go, 7, false);
		SmashyBreakout s = go.AddComponent<SmashyBreakout>();
		GameObject paddle = Host.NewPrefab("Paddle");
		paddle.layer = layerDefault;
		Rigidbody2D rb = paddle.AddComponent<Rigidbody2D>();
		rb.isKinematic = true;
		rb.gravityScale = 0;
		paddle.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.25f);
		Anima(paddle, "paddlebump");
		paddle.AddComponent<SpriteRenderer>();
		paddle.AddComponent<PaddleControl>();
		s.paddle = paddle;
		s.megaFX = Clip("steve mega");
		s.laserFX = Clip("laser");
		s.speed = 10;
		s.deathFX = Clips("steve death", 2);
		s.laserPF = Shot("Laser", 0.1f);
		return go;
	}

	static GameObject Bunny() {
		GameObject go = Root(8);
		Ball b = MakeBall<Ball>(go, 8, false);
		SmashyBunny s = go.AddComponent<SmashyBunny>();
		s.b = b;
		GameObject egg = Host.NewPrefab("Egg");
		Ball eb = MakeBall<Ball>(egg, 8, false);
		eb.notASmashy = true;
		Egg e = egg.AddComponent<Egg>();
		e.m = Holder(eb).GetChild(0).GetComponent<MeshRenderer>();
		e.red = Mat("red egg");
		s.egg = egg;
		s.eggFX = Clips("egg", 2);
		s.megaFX = Clip("bunny mega");
		return go;
	}

	static GameObject Greedy() {
		GameObject go = Root(9);
		MakeBall<Ball>(go, 9, true);
		SmashyGreedy s = go.AddComponent<SmashyGreedy>();
		s.coin = MakeCoin("GreedyCoin", false);
		GameObject grab = Make.Obj("CoinCollider", go);
		CircleCollider2D cc = grab.AddComponent<CircleCollider2D>();
		cc.radius = 0.6f;
		cc.isTrigger = true;
		cc.enabled = false;
		s.coinCollider = cc;
		GameObject aura = Make.Obj("Aura", go);
		Anima(aura, "greedyaura");
		s.aura = aura.AddComponent<SpriteRenderer>();
		s.megaFX = Clip("greedy mega");
		s.shootFX = Clip("coin shot");
		s.coinFX = Clips("coin", 2);
		s.bullet = Shot("CoinBullet", 0.1f);
		return go;
	}

	// Spooky: its main collider turns off while it rises (collide), the wall collider is collide2.
	static GameObject Spooky() {
		GameObject go = Root(10);
		Ball b = MakeBall<Ball>(go, 10, true);
		SmashySpooly s = go.AddComponent<SmashySpooly>();
		s.b = b;
		s.m = Make.Obj("Mask", Holder(b).gameObject);
		Mesh(s.m, "mask");
		s.collide = go.GetComponent<CircleCollider2D>();
		s.collide2 = go.transform.GetChild(2).GetComponent<CircleCollider2D>();
		GameObject ghost = Make.Obj("Ghost", go);
		s.collide3 = ghost.AddComponent<CircleCollider2D>();
		s.collide3.enabled = false;
		s.particle = Particles("Ectoplasm", go);
		s.aura = Anim(Make.Obj("Aura", go), "none", "blast");
		s.spookies = Inactive(Make.Obj("Spookies", go));
		s.megaFX = Clip("spooky mega");
		s.megaFX2 = Clip("spooky mega 2");
		s.invisFX = Clips("invis", 2);
		return go;
	}

	static GameObject Bully() {
		GameObject go = Root(11);
		Ball b = MakeBall<Ball>(go, 11, true);
		SmashyBully s = go.AddComponent<SmashyBully>();
		s.ball = b;
		s.collide = go.GetComponent<CircleCollider2D>();
		GameObject red = Make.Obj("Red", go);
		s.red = red.AddComponent<SpriteRenderer>();
		s.red.enabled = false;
		GameObject flame = Make.Obj("Flame", go);
		s.flameanimator = Anim(flame, "idle", "start", "end");
		s.flameemitter = Particles("Dust", flame);
		s.aura = Anim(Make.Obj("Aura", go), "none", "idle", "blast");
		s.charge = Clips("charge", 2);
		s.megaFX = Clip("bully mega");
		return go;
	}

	// Dunkey: ball parts under a root, each a DunkeyBall with SmashyDunky (a part's bounce pops the
	// others, the super dunks them all with the first part's cube animator), lowest the first, and
	// the DunkeyDick rig whose bones follow the parts (the level's end removes it).
	static GameObject Dunkey() {
		GameObject go = Root(12);
		go.tag = "circle";
		string[] parts = { "Dunkey", "Head", "Rump" };
		Vector3[] at = { Vector3.zero, new Vector3(0.35f, 0.3f, 0), new Vector3(-0.35f, 0.3f, 0) };
		DunkeyDick rig = Make.Obj("Rig", go).AddComponent<DunkeyDick>();
		rig.rigids = new Transform[parts.Length];
		rig.bones = new Transform[parts.Length];
		for (int i = 0; i < parts.Length; i++) {
			GameObject ball = Make.Obj(parts[i], go);
			ball.transform.localPosition = at[i];
			DunkeyBall b = MakeBall<DunkeyBall>(ball, 12, false);
			b.jumps = Clips("dunkey jump", 2);
			b.gotcha = Clip("gotcha");
			SmashyDunky s = ball.AddComponent<SmashyDunky>();
			s.megaFX = Clips("dunkey mega", 2);
			s.spinMovePCT = 1;
			s.soundFX = Clips("dunkey", 2);
			s.deathFX = Clips("dunkey death", 2);
			s.front = Make.Obj("Front", ball).transform;
			rig.rigids[i] = ball.transform;
			rig.bones[i] = Make.Obj("Bone" + i, rig.gameObject).transform;
		}
		return go;
	}

	// --- resources ------------------------------------------------------------------------------

	static void MakeResources() {
		for (int i = 1; i <= GameManager.WORLDS; i++) {
			GameObject planet = Host.NewPrefab(i.ToString());
			Mesh(planet, "planet " + i);
			Host.AddResource("Planets/" + i, planet);
		}
		GameObject lava = ParticlePrefab("LavaSizzle");
		lava.AddComponent<DestroyAfter>().seconds = 1;
		Host.AddResource("LavaSizzle", lava);

		GameObject power = ParticlePrefab("PowerParticle");
		Particles("Burst", power);
		Host.AddResource("PowerParticle", power);

		GameObject tap = Host.NewPrefab("TutorialTap");
		tap.AddComponent<SpriteRenderer>();
		Anima(tap, "tap", true);
		Host.AddResource("TutorialTap", tap);

		GameObject reticule = Host.NewPrefab("Reticule");
		reticule.AddComponent<SpriteRenderer>();
		Anima(reticule, "reticule");
		Host.AddResource("Reticule", reticule);
	}

	// --- character window -----------------------------------------------------------------------

	static GameObject MakeChooseSmashy() {
		GameObject go = Host.NewPrefab("ChooseSmashy");
		ChooseSmashy cs = go.AddComponent<ChooseSmashy>();
		GameObject canvas = Make.Obj("Canvas", go);
		canvas.AddComponent<Canvas>();

		Button use = Make.Button("Button", canvas, cs.pressButton);
		Anima(use.gameObject, "press");
		Make.Text("Text 1", use.gameObject, "使用");
		cs.button = use.gameObject;
		Button share = Make.Button("Share", canvas, cs.pressDunkyButton);
		Make.Text("Text 1", share.gameObject);
		cs.sharebutton = share.gameObject;
		Make.Button("X", canvas, cs.xout);
		cs.paybutton = Make.Button("Pay", canvas, cs.pressPAYBUTTON).gameObject;
		Button ad = Make.Button("AD", canvas, cs.pressAD);
		Anim(ad.gameObject, "none", "popup");
		cs.adbutton = ad.gameObject;
		Button coin = Make.Button("Coin", canvas, cs.pressCOIN);
		coin.targetGraphic = coin.gameObject.AddComponent<Image>();
		Anim(coin.gameObject, "none", "popup");
		GameObject coinIcon = Make.Obj("Icon", coin.gameObject);
		Inactive(Make.Obj("Locked", coinIcon));
		cs.coinbutton = coin.gameObject;
		Make.Button("Challenge", canvas, cs.pressChallenge);
		cs.text = Make.Text("Name", canvas);
		cs.flavor = Make.Text("Flavor", canvas);
		cs.price = Make.Text("Price", canvas);
		cs.revivetext = Make.Text("Revive", canvas);
		cs.revivealltext = Make.Text("ReviveAll", canvas);

		Make.Obj("screen", go).AddComponent<SpriteRenderer>();

		GameObject slider = Make.Obj("Slider", go);
		Rigidbody2D rb = slider.AddComponent<Rigidbody2D>();
		rb.gravityScale = 0;
		rb.drag = 3;
		cs.slider = slider.transform;
		cs.sliderrigid = rb;

		GameObject hearts = Make.Obj("Hearts", go);
		cs.hearts = new MeshRenderer[5];
		for (int i = 0; i < 5; i++) {
			GameObject h = Make.Obj("Heart" + i, hearts);
			Anima(h, "heartbeat");
			cs.hearts[i] = Mesh(h, "heart");
		}
		cs.infiniteheart = Inactive(Make.Obj("InfiniteHeart", go));
		cs.greedy = Particles("Greedy", go);
		cs.exclusive = Particles("Exclusive", go);
		cs.loveParticle = Particles("Love", go);

		cs.greyout = Mat("greyout");
		cs.steveout = Mat("steveout");
		cs.brokenheart = Mat("broken heart");
		cs.beatingheart = Mat("beating heart");
		cs.yellow = Color.yellow;
		cs.grey = Color.grey;
		cs.pink = new Color(1, 0.6f, 0.8f);
		cs.green = Color.green;
		cs.menuScrollSFX = Clip("menu scroll");
		cs.buttonFX = Clip("button");
		cs.cash = Clip("cash");
		cs.sounds = new AudioClip[GameManager.smashies.Length];
		cs.flavorText = new string[GameManager.smashies.Length];
		for (int i = 0; i < cs.sounds.Length; i++) {
			cs.sounds[i] = Clip(GameManager.smashies[i] + " hello");
			cs.flavorText[i] = GameManager.smashies[i] + "!";
		}
		cs.dunkeysounds = Clips("dunkey hello", 2);
		return go;
	}

	// --- win screen -----------------------------------------------------------------------------

	// A bar the win screen pops up: Animator (popup, widen, cheevo).
	static GameObject Bar(string name) {
		GameObject go = Host.NewPrefab(name);
		Anim(go, "none", "popup", "widen", "cheevo");
		return go;
	}

	// EndLevelUI on the root; its child 0 "Canvas" holds the bars, Canvas/Main the panel
	// LevelManager triggers. The HUD's "TrampolineCount" and "Score" texts are the ones it counts
	// down, so no object here bears those names.
	static GameObject MakeWinScreen() {
		GameObject go = Host.NewPrefab("WinLevel");
		EndLevelUI ui = go.AddComponent<EndLevelUI>();
		GameObject canvas = Make.Obj("Canvas", go);
		canvas.AddComponent<Canvas>();
		GameObject main = Make.Obj("Main", canvas);
		Anim(main);

		ui.stars = new Animator[3];
		for (int i = 0; i < 3; i++)
			ui.stars[i] = Anim(Make.Obj("Star" + (i + 1), main), "none", "start");
		ui.dials = new[] { Make.Obj("Dial1", main).transform, Make.Obj("Dial2", main).transform };
		ui.replayButton = Inactive(Make.Button("Replay", main, ui.loadReplay).gameObject);
		ui.MYmath = Make.Text("Points", main);
		ui.header = Make.Text("Header", main);
		ui.header2 = Make.Text("HeaderShadow", main);
		ui.ace = Make.Text("Text", Inactive(Make.Obj("Ace", main)));
		ui.clutch = Make.Text("Text", Inactive(Make.Obj("Clutch", main)));
		GameObject pointsbar = Make.Obj("PointsBar", main);
		ui.pointsbar = pointsbar.AddComponent<RectTransform>();
		ui.sparkle = Particles("Sparkle", main);
		ui.loveParticle = Particles("Love", main);
		ui.coinConfetti = Make.Obj("CoinConfetti", main);

		// The chest: shown by addTreasure; its clip's events open it, pay the coins and hide it.
		GameObject treasure = Make.Obj("Treasure", main);
		Anima(treasure, "treasure", true);
		Treasure t = treasure.AddComponent<Treasure>();
		t.particles = Particles("Coins", treasure);
		t.thudFX = Clip("thud");
		t.rustleFX = Clip("rustle");
		treasure.SetActive(false);
		ui.treasure = treasure;
		Host.AddClipEvent("treasure", 0.3f, "open");
		Host.AddClipEvent("treasure", 0.6f, "rustle");
		Host.AddClipEvent("treasure", 3.0f, "Deactivate");

		ui.smash3 = new[] { "SMASHING!", "PERFECT!" };
		ui.smash2 = new[] { "GREAT!", "NICE!" };
		ui.smash1 = new[] { "GOOD!" };
		ui.smash0 = "CLEARED";
		ui.chaching = Clip("chaching");
		ui.dading = Clip("dading");
		ui.heartFX = Clip("heart");
		ui.heartblurb = Clip("heart blurb");

		ui.nextBar = MakeNextBar(main);

		GameObject pachinko = Bar("PachinkoBar");
		Make.Button("Button", pachinko, null);
		Make.Text("Text", pachinko, "弹珠机");
		ui.pachinkoBar = pachinko;

		GameObject adbar = Bar("AdBar");
		Make.Button("Button", adbar, null);
		Make.Text("Text", adbar);
		ui.showAdBar = adbar;

		GameObject cheevo = Bar("CheevoBar");
		cheevo.AddComponent<Button>();
		Achievement(cheevo, Color.green);
		ui.cheevoBar = cheevo;

		GameObject trial = Bar("TrialBar");
		Make.Text("Question", trial);
		Make.Text("Price", trial);
		Make.Button("Button", trial, null);
		ui.trialBar = trial;

		GameObject heart = Bar("HeartBar");
		heart.AddComponent<Button>();
		Make.Text("Text", heart);
		ui.heartBar = heart;

		GameObject challenge = Bar("ChallengeBar");
		Make.Text("Title", challenge);
		Make.Text("Count", challenge);
		ui.challengeBar = challenge;

		GameObject world = Bar("WorldBar");
		world.AddComponent<Button>();
		Make.Text("Text", world);
		Make.Obj("Planet", world);
		ui.worldbar = world;

		GameObject rate = Bar("RateBar");
		Make.Button("Button", rate, ui.rateUs);
		ui.rateBar = rate;
		return go;
	}

	// The next bar: next level, menu and try again, with the pachinko animator second.
	static GameObject MakeNextBar(GameObject parent) {
		GameObject go = Make.Obj("NextBar", parent);
		Anim(go, "none", "popup");
		NextBar nb = go.AddComponent<NextBar>();
		NextBarParts(nb, go, nb.nextButton, nb.menu, nb.restart);
		return go;
	}

	// The NextBar's buttons (wired to next, menu and restart), its pachinko animator and sounds.
	static void NextBarParts(NextBar nb, GameObject parent, UnityAction next, UnityAction menu, UnityAction restart) {
		Button nextButton = Make.Button("Next", parent, next);
		nb.next = Make.Text("Text", nextButton.gameObject, "下一关");
		Button menuButton = Make.Button("Menu", parent, menu);
		nb.menubutton = menuButton.gameObject.AddComponent<Image>();
		Button againButton = Make.Button("Restart", parent, restart);
		nb.tryagain = againButton.gameObject.AddComponent<Image>();
		nb.pachinko = Anim(Make.Obj("Pachinko", parent), "none", "widen");
		nb.chaching = Clip("chaching");
		nb.c = Clip("dead");
		nb.blue = Color.blue;
	}

	// --- lose screen ----------------------------------------------------------------------------

	// LoseLevel with its buttons; NextBar tints them in relay mode, and its "dead" sound plays
	// from the screen's clip.
	static GameObject MakeLoseScreen() {
		GameObject go = Host.NewPrefab("LoseLevel");
		Anim(go, "idle", "endlevel");
		Host.AddClipEvent("endlevel", 0.5f, "dead");
		LoseLevel ll = go.AddComponent<LoseLevel>();
		NextBar nb = go.AddComponent<NextBar>();
		GameObject canvas = Make.Obj("Canvas", go);
		canvas.AddComponent<Canvas>();
		Make.Text("Header", canvas, "失败!");
		NextBarParts(nb, canvas, ll.next, ll.menu, ll.restart);
		return go;
	}
}
