using UnityEngine;

// The level parts of world 1's levels 13 to 17 (LevelParts.Place): fields and pushers, the
// controls that stand in place of LineSpawn, and the scenery that acts.
public static partial class LevelParts {
	// --- 13: fields and pushers ------------------------------------------------------------------

	// Between the launch and the bricks: two gravity fields (on "wall": they meet only the ball's
	// "ballcollider"), one pulling and one pushing out, and a band of blizzard wind. Above the
	// bricks, a pocket sliding between the walls (on "solid": it meets the walls and the ball's wall
	// collider; its clip starts it as the level loads, LevelScenes.Register) that zooms in and slows
	// the game as it passes over the first brick.
	// Below the dotted line: a tap trampoline, a push and a forcefield, their scripts left off (the
	// ball's touch still reaches them, their 0.1 s lifetime waits for a start that never comes),
	// and the safety net above the bottom.
	static void Fields() {
		Circle<GravityField>(Go("Pull", -2.4f, -0.9f, null, "wall"), 0.6f, true).force = 1;
		GravityField push = Circle<GravityField>(Go("PushOut", 2.4f, -0.9f, null, "wall"), 0.6f, true);
		push.force = 1;
		push.push = true;

		GameObject wind = Box(Go("Blizzard", 0, 0.1f), true);
		wind.transform.localScale = new Vector3(7.2f, 1, 1);
		wind.AddComponent<AreaEffector2D>();
		Blizzard blizzard = wind.AddComponent<Blizzard>();
		blizzard.blizzard = wind.AddComponent<AudioSource>();
		blizzard.blizzard.clip = CommonPrefabs.Clip("blizzard");

		GameObject pocket = Box(Go("Pocket", 0, 3.4f, null, "solid"), false);
		pocket.transform.localScale = new Vector3(1, 0.3f, 1);
		Rigidbody2D body = pocket.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
		pocket.AddComponent<SmashyPocketMove>().rigid = body;
		CommonPrefabs.Anima(pocket, "pocketstart", true);
		pocket.AddComponent<LastBrickZoom>();

		TapTrampoline tap = Box(Go("Tap", -2.4f, -4.2f, null, "trampoline"), true).AddComponent<TapTrampoline>();
		tap.strength = 12;
		tap.enabled = false;
		Push pusher = Circle<Push>(Go("Push", 2.4f, -4.2f), 0.5f, false);
		pusher.strength = 24;
		pusher.enabled = false;
		Box(Go("Forcefield", -1.2f, -3), true).AddComponent<forcefield>().enabled = false;
		GameObject net = Box(Go("Net", 0, -5.8f), false);
		net.transform.localScale = new Vector3(7.2f, 0.2f, 1);
		net.AddComponent<SafetyNet>();
	}

	// --- 14 to 16: other controls ----------------------------------------------------------------

	// The control goes on "Controller" next to LineSpawn, which stays for what reaches
	// LineSpawn.instance (the ball GameplayManager spawns, the dotted line) but takes no touches:
	// LineSpawnAlt sets it to breakout itself; under the others it is off.
	static void AltLine() {
		GameObject go = GameObject.Find("Controller");
		LineSpawnAlt alt = go.AddComponent<LineSpawnAlt>();
		alt.trampoline = CommonPrefabs.Trampoline;
		alt.dottedline = GameObject.Find("dottedline").transform;
		alt.source = go.GetComponent<AudioSource>();
		alt.minTrampSize = 0.5f;
		alt.trampSize = 2;
		alt.chargeTime = 0.5f;
		alt.rSensitivity = 10;
		alt.power = 4;
	}

	static void Ixrolia() {
		GameObject go = GameObject.Find("Controller");
		go.GetComponent<LineSpawn>().enabled = false;
		IxroliaSpawn ix = go.AddComponent<IxroliaSpawn>();
		ix.trampoline = CommonPrefabs.Trampoline;
		ix.source = go.GetComponent<AudioSource>();
		ix.slow = 0.3f;
	}

	// The pad's box is two units tall, so that from just below the dotted line it reaches the ball
	// waiting above it.
	static void TouchForce() {
		GameObject.Find("Controller").GetComponent<LineSpawn>().enabled = false;
		GameObject pad = Box(Go("TouchForce", 0, -3), true);
		pad.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		pad.transform.localScale = new Vector3(2, 1, 1);
		TouchForceManager t = pad.AddComponent<TouchForceManager>();
		t.touchForce = 0.5f;
		t.strength = 10;
		t.dottedline = GameObject.Find("dottedline").transform;
	}

	// --- 17: scenery that acts -------------------------------------------------------------------

	// Above the bricks, batched once the bricks are in: a blinking eye, a fish swimming right, a
	// shaking rock, a swelling block, a spinning hotdog (only once Dunkey is unlocked), a generated
	// ground mesh, and a wing (LoveTap) that falls off after 8 seconds: still there unlaunched, it
	// counts towards achievement 25.
	static void Scenery() {
		GameObject scenery = Go("Scenery", 0, 0);
		scenery.AddComponent<StaticBatch>();
		Go("Eye", -2.4f, 4.2f, scenery).AddComponent<Blink>();
		Fish fish = Go("Fish", -3, 3.6f, scenery).AddComponent<Fish>();
		fish.minSpeed = 0.3f;
		fish.maxSpeed = 1.2f;
		LD_Shake rock = Go("Rock", 2.4f, 4.2f, scenery).AddComponent<LD_Shake>();
		rock.magnitude = 0.05f;
		rock.frequency = 10;
		Go("Swell", 0, 4.8f, scenery).AddComponent<LD_Swell>();
		Go("Hotdog", 1.2f, 4.2f, scenery).AddComponent<Hotdog>();
		GameObject ground = Go("Ground", -4.5f, 5.2f, scenery);
		ground.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		ground.AddComponent<MeshRenderer>();
		ground.AddComponent<GenerateMesh>();
		GameObject wing = Go("Wing", -1.2f, 4.2f, scenery);
		wing.AddComponent<LoveTap>();
		wing.AddComponent<DestroyAfter>().seconds = 8;
	}
}
