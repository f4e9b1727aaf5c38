using UnityEngine;

// The level parts the scripts offer, placed in world 1's levels 10 to 17 as those level scenes
// hold them, a group to a level (README: which level holds which group). This file: the plain
// builders, switches and gates, moving obstacles and bricks; LevelControls.cs: fields and
// pushers, the other controls and the scenery that acts.
public static partial class LevelParts {
	public static void Place(int world, int level) {
		if (world != 1)
			return;
		switch (level) {
		case 10: Switches(); break;
		case 11: Movers(); break;
		case 12: Bricks(); break;
		case 13: Fields(); break;
		case 14: AltLine(); break;
		case 15: Ixrolia(); break;
		case 16: TouchForce(); break;
		case 17: Scenery(); break;
		}
	}

	// --- builders --------------------------------------------------------------------------------

	public static GameObject Go(string name, float x, float y, GameObject parent = null, string layer = null) {
		GameObject go = Make.Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		if (layer != null)
			go.layer = LayerMask.NameToLayer(layer);
		return go;
	}

	public static GameObject Box(GameObject go, bool trigger, float size = 1) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.isTrigger = trigger;
		c.size = new Vector2(size, size);
		return go;
	}

	public static T Circle<T>(GameObject go, float radius, bool trigger) where T : Component {
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return go.AddComponent<T>();
	}

	// A brick of a prefab, as the level rows hold it.
	public static DestroyBrick Brick(GameObject prefab, float x, float y, GameObject parent = null) {
		GameObject b = Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		b.name = prefab.name;
		if (parent != null)
			b.transform.SetParent(parent.transform, true);
		return b.GetComponent<DestroyBrick>();
	}

	// A w by h block the ball bounces off: on the layer "solid" its wall collider meets it; a steel
	// one, tagged "metal" on the Default layer, meets its main collider (and nudges a slow ball).
	static GameObject Block(string name, float x, float y, float w, float h, GameObject parent = null, bool steel = false) {
		GameObject go = Box(Go(name, x, y, parent, steel ? null : "solid"), false);
		if (steel)
			go.tag = "metal";
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}

	// --- 10: switches and gates ------------------------------------------------------------------

	// The vault: a gold brick behind a lid, above a shelf whose gap the gate closes. Both switches
	// open the gate, which stays open while the ball is inside; the left one moves the lid aside
	// (once the ball is out of the vault), and each turns the turner under the gate an eighth.
	static void Switches() {
		Block("Shelf", -2.1f, 4.3f, 3, 0.2f);
		Block("Shelf", 2.1f, 4.3f, 3, 0.2f);
		Brick(CommonPrefabs.GoldBrick, 0, 5.6f);
		SmashyGate gate = Gate(0, 4.3f);
		gate.switchMin = 2;
		gate.keepOpenIfSmashyInside = true;
		GameObject middle = gate.transform.Find("Middle").gameObject;
		middle.AddComponent<buttonCheck>();
		SwitchBlock lid = Block("Lid", 0, 5.1f, 1.2f, 0.2f).AddComponent<SwitchBlock>();
		lid.finalpos = new Vector3(-2.4f, 5.2f, 0);
		lid.finalrot = 90;
		lid.positionCheck = middle;
		MultiSwitchBlock turner = Block("Turner", 0, 3.6f, 1.2f, 0.2f).AddComponent<MultiSwitchBlock>();
		turner.rotation = 45;
		Switch("SwitchLeft", -2.7f, 0.2f, gate.gameObject, lid.gameObject, turner.gameObject);
		Switch("SwitchRight", 2.7f, 0.2f, gate.gameObject, turner.gameObject);
	}

	// A switch: a trigger with its button (a child mesh) and its animation; it signals its
	// receiver and extras for unlockTime seconds.
	static PressSwitch Switch(string name, float x, float y, GameObject receiver, params GameObject[] extras) {
		GameObject go = Box(Go(name, x, y), true);
		CommonPrefabs.Anima(go, "pressswitch");
		Go("Button", x, y, go).AddComponent<MeshRenderer>().sharedMaterial = CommonPrefabs.Mat("button red");
		PressSwitch s = go.AddComponent<PressSwitch>();
		s.switchReceiverObject = receiver;
		s.extras = extras;
		s.unlockTime = 8;
		s.buttonGreen = CommonPrefabs.Mat("button green");
		s.press = CommonPrefabs.Clip("press");
		return s;
	}

	// A gate: its bar ("Cylinder") and the middle that tells whether the ball went through.
	static SmashyGate Gate(float x, float y) {
		GameObject go = Go("Gate", x, y);
		Block("Cylinder", x, y, 1.2f, 0.2f, go);
		GameObject middle = Box(Go("Middle", x, y, go), true);
		middle.transform.localScale = new Vector3(1.2f, 0.6f, 1);
		middle.AddComponent<GateMiddle>();
		return go.AddComponent<SmashyGate>();
	}

	// --- 11: moving obstacles --------------------------------------------------------------------

	// Above the rows: a steel brick running between two posts, a brick that wraps round, two
	// invaders marching down, a chain shuttling from the left wall, a spinner, and a loose brick
	// and a one-sided one (the ragdoll frees the loose one with the level); between the ball and
	// the rows: the scales and a roaming block; among the trampolines: a turning paddle, a
	// windmill, a lift and the snake. Most start with the level; the lift and the invaders with
	// the launch, the chain and the snake a few seconds after the level loads.
	static void Movers() {
		GameObject steel = Block("SteelBrick", 0, 3.6f, 0.9f, 0.4f, null, true);
		steel.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(steel, true, 1.2f);
		steel.AddComponent<MoveSteelBrick>();
		Block("Post", -3, 3.6f, 0.9f, 0.4f, null, true);
		Block("Post", 3, 3.6f, 0.9f, 0.4f, null, true);

		Move move = Brick(CommonPrefabs.Brick, -1.2f, 4.3f).gameObject.AddComponent<Move>();
		move.horizontalSpeed = 1;
		move.horizontalBoundary = 3;

		GameObject invaders = Go("Invaders", 0, 5);
		Brick(CommonPrefabs.Brick, -0.6f, 5, invaders);
		Brick(CommonPrefabs.GoldBrick, 0.6f, 5, invaders);
		invaders.AddComponent<SpaceInvaders>();
		CommonPrefabs.Anim(invaders, "idle", "start");
		DelayAnimation da = invaders.AddComponent<DelayAnimation>();
		da.waitExtraTime = 0.5f;
		da.offset = 0.25f;

		GameObject chain = Go("Chain", -3, 5.9f);
		Block("Link", -3.36f, 5.9f, 0.72f, 0.2f, chain, true);
		Block("Link", -2.64f, 5.9f, 0.72f, 0.2f, chain, true);
		chain.AddComponent<ChainMove>();
		Block("Spinner", 2.4f, 5.8f, 1, 0.2f, null, true).AddComponent<Spin>().spin = new Vector3(0, 0, 1);

		Go("Ragdoll", 0, 0).AddComponent<ragdollPleaseWOrk>();
		Brick(CommonPrefabs.Brick, -1.5f, 5.5f).gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		Brick(CommonPrefabs.OneSidedBrick, -2.4f, 5);

		Snake();
		Scales();
		MoveSwitch roamer = Block("Roamer", 0, 0, 0.6f, 0.3f, null, true).AddComponent<MoveSwitch>();
		roamer.horizontalSpeed = 1;
		roamer.verticalSpeed = 0.5f;
		roamer.horizontalBoundary = 1.2f;
		roamer.verticalBoundary = 0.3f;

		Block("Paddle", -2.6f, -3.2f, 1, 0.2f, null, true).AddComponent<Rotate>();
		Block("Windmill", 2.6f, -3.2f, 1, 0.2f, null, true).AddComponent<RotateSimple>().rotateSpeed = 5;
		MovePlatform lift = Block("Lift", -2.6f, -4.8f, 1, 0.2f, null, true).AddComponent<MovePlatform>();
		lift.speed = lift.moveDist = 1;
	}

	// The snake: three steel blocks in a row, the head first, wandering its area a step at a time.
	static void Snake() {
		SnakeScript snake = Go("Snake", 1.8f, -4.6f).AddComponent<SnakeScript>();
		snake.area = new Vector2(2.4f, 1.6f);
		snake.xSnapSize = snake.ySnapSize = 0.5f;
		snake.delay = 0.5f;
		snake.stepsTillChangeDirection = 2;
		for (int i = 0; i < 3; i++)
			Block("Segment", 1.8f - 0.5f * i, -4.6f, 0.4f, 0.4f, snake.gameObject, true);
	}

	// The scale (its pans rise and fall with the bricks they hold, the top tilts) and the seesaw
	// (it tips to the side that loses a brick, and a ball entering right of its middle rocks it).
	static void Scales() {
		EgyptianScale scale = Go("Scale", -2.4f, 0.4f).AddComponent<EgyptianScale>();
		scale.side1 = Go("Side1", -3, 0.4f, scale.gameObject);
		scale.side2 = Go("Side2", -1.8f, 0.4f, scale.gameObject);
		scale.top = Block("Top", -2.4f, 0.9f, 1.6f, 0.1f, scale.gameObject, true);
		scale.area = new Vector2(1, 1);
		scale.speed = 10;
		eqyptianScale2 seesaw = Box(Go("Seesaw", 2.4f, 0.4f), true, 1.6f).AddComponent<eqyptianScale2>();
		seesaw.side1 = Go("Side1", 1.8f, 0.4f, seesaw.gameObject);
		seesaw.side2 = Go("Side2", 3, 0.4f, seesaw.gameObject);
		seesaw.speed = 1;
		foreach (GameObject side in new[] { scale.side1, scale.side2, seesaw.side1, seesaw.side2 })
			Brick(CommonPrefabs.Brick, side.transform.position.x, 0.4f, side).transform.localScale = new Vector3(0.5f, 0.4f, 1);
	}

	// --- 12: bricks ------------------------------------------------------------------------------

	// Two bombs above the rows that go off on a hard knock once the ball is launched, a loose crate
	// on the right one, and Cacty waiting on the top left brick, over the exploding one.
	static void Bricks() {
		for (int i = -1; i <= 1; i += 2) {
			DestroyBrick bomb = Brick(CommonPrefabs.ExplodeBrick, 1.2f * i, 3.6f);
			bomb.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			bomb.gameObject.AddComponent<ExplodeOnImpact>();
		}
		Brick(CommonPrefabs.Brick, 1.2f, 4.05f).gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		Cactus(GameObject.Find("Bricks").transform.GetChild(10).gameObject);
	}

	// The cactus brick: Cacty's ball without his power, held over the brick and still (kinematic),
	// bursting into spikes of its own.
	static void Cactus(GameObject brick) {
		GameObject go = Object.Instantiate(CommonPrefabs.Smashies[5]);
		SmashyCactus power = go.GetComponent<SmashyCactus>();
		CactusBrick cb = go.AddComponent<CactusBrick>();
		cb.shrapnel = CommonPrefabs.CactusSpike;
		Object.DestroyImmediate(power);
		go.GetComponent<Rigidbody2D>().isKinematic = true;
		cb.brick = brick;
		cb.collider = go.GetComponent<CircleCollider2D>();
		cb.collider2 = go.transform.GetChild(2).GetComponent<CircleCollider2D>();
		cb.aura = go.AddComponent<SpriteRenderer>();
		cb.aura.enabled = false;
		Make.Obj("Particles", go).AddComponent<ParticleSystem>();
		cb.cry = cb.cry2 = cb.extraSound = CommonPrefabs.Clip("cry");
	}
}
