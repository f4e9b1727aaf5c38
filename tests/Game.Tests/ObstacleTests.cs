using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Obj = UnityEngine.Object;
using static LevelParts;

// Switches and gates, moving obstacles, special bricks, fields and pushers,
// other controls, debug keys, sound and music. The level parts stand in world 1's levels 10 to 17
// (LevelParts); what else a test needs is added before the level's first frame. The level's bricks
// fill y 1.3 to 2.9; the ball waits at (0, -0.75) without gravity until the launch.
public class ObstacleTests : GameTest {
	const string Level = "level_1_4"; // past the tutorial levels: nothing holds the start back

	// --- helpers ---------------------------------------------------------------------------------

	// Loads the level with what build adds, and runs it until its bricks are in (levelStart).
	static void Play(Action build = null, string scene = Level) {
		Host.LoadScene(scene);
		if (build != null)
			Host.Build(build);
		bool started = false;
		GameplayManager.instance.levelStart += () => started = true;
		Assert.True(Until(() => started, 10));
	}

	static DestroyBrick BrickAt(float x, float y) {
		return Obj.FindObjectsOfType<DestroyBrick>().FirstOrDefault(b => Vector2.Distance(b.transform.position, new Vector2(x, y)) < 0.1f);
	}

	static Ball Smashy { get { return LineSpawn.instance.firstball; } }

	// Puts the waiting ball at (x, y), then runs the frames.
	static void Put(float x, float y, float seconds = 1 / 60f) {
		Smashy.rigid.position = new Vector2(x, y);
		Smashy.rigid.velocity = Vector2.zero;
		Host.Run(seconds);
	}

	// Hits what is at (x, y) with the ball, and takes it back to its place.
	static void Hit(float x, float y) {
		Put(x, y);
		Put(0, -0.75f);
	}

	// A finger touching the screen at (x0, y0), dragged to (x1, y1) and lifted unless held. World
	// x = (x / 360 - 1) * 3.6, y = (y / 640 - 1) * 6.4: 200 is -4.4 (below the dotted line).
	static void Touch(float x0, float y0, float x1, float y1, bool lift = true) {
		Drag(new Vector2(x0, y0), new Vector2(x1, y1), 1, lift);
		Host.Run((lift ? 3 : 2) / 60f);
	}

	static void Launch() { Touch(160, 200, 560, 200); }

	static void Angle(float degrees, Transform t) {
		Assert.Equal(0, ((t.eulerAngles.z - degrees) % 360 + 540) % 360 - 180, 0);
	}

	static List<AudioClip> Heard() {
		return AudioManager.instance.GetComponentsInChildren<AudioSource>().SelectMany(s => s.playedClips).ToList();
	}

	static bool Shut(SmashyGate gate) {
		GameObject bar = gate.transform.Find("Cylinder").gameObject;
		return bar.activeSelf && bar.GetComponent<BoxCollider2D>().enabled;
	}

	// --- switches and gates ----------------------------------------------------------------------

	// Level 1-10: switches at (-2.7, 0.2) and (2.7, 0.2); the gate at (0, 4.3) in the shelf, the
	// vault's gold brick at (0, 5.6) behind the lid; the turner under the gate.
	const string Switches = "level_1_10";

	[Fact]
	public void Switches_open_the_gate_together_move_the_lid_and_turner_and_the_gate_waits_for_the_ball() {
		Play(null, Switches);
		PressSwitch left = GameObject.Find("SwitchLeft").GetComponent<PressSwitch>();
		SmashyGate gate = Find<SmashyGate>();
		Transform lid = Find<SwitchBlock>().transform, turner = Find<MultiSwitchBlock>().transform;
		Hit(-2.7f, 0.2f);
		Host.Run(6.5f); // the left switch warns: the gate, shut, stays so
		Assert.True(left.switchActive);
		Assert.Contains(left.press, Heard());
		Assert.True(Shut(gate));
		Assert.Equal(new Vector3(-2.4f, 5.2f, 0), lid.position);
		Angle(90, lid);
		Angle(45, turner);

		Hit(2.7f, 0.2f);
		Assert.False(Shut(gate));
		Put(0, 4.2f);
		Put(1.5f, 5, 11.5f); // through the gate; both switches time out meanwhile
		Assert.False(Shut(gate));
		Assert.Equal(new Vector3(-2.4f, 5.2f, 0), lid.position);
		Angle(0, turner);
		Put(0, 4.2f);
		Put(1.5f, 3.5f, 3.5f); // back out below
		Assert.True(Shut(gate));
		Assert.Equal(new Vector3(0, 5.1f, 0), lid.position);
		Angle(0, lid);
		NoErrors();
	}

	[Theory]
	[InlineData(true, 45)]
	[InlineData(false, 90)]
	public void Switch_hit_again_while_on_restarts_its_time_and_signals_again_unless_blocked(bool blocked, float turned) {
		Play(null, Switches);
		PressSwitch sw = GameObject.Find("SwitchRight").GetComponent<PressSwitch>();
		Transform turner = Find<MultiSwitchBlock>().transform;
		sw.blockSwitchSignalIfAlreadyOn = blocked;
		Put(2.7f, 0.2f);
		Put(0, -0.75f, 1);
		Hit(2.7f, 0.2f);
		Host.Run(7.5f); // 8.5 s after the first hit: still on
		Assert.True(sw.switchActive);
		Angle(turned, turner);
		Host.Run(4);
		Assert.False(sw.switchActive);
		Angle(turned - 45, turner);
	}

	// --- moving obstacles ------------------------------------------------------------------------

	// Level 1-11: the moving obstacles, each on its own (Find<T>); the scale and seesaw hold a
	// brick on each pan, a loose brick floats at (-1.5, 5.5).
	const string Movers = "level_1_11";

	static string Pose(Transform t) { return t.position + " " + t.eulerAngles; }

	[Fact]
	public void Moving_obstacles_start_with_the_level_or_the_launch_and_move_as_set() {
		Host.LoadScene(Movers);
		Transform[] onStart = new Component[] { Find<Move>(), Find<MoveSwitch>(), Find<RotateSimple>(), Find<Spin>(),
			Find<MoveSteelBrick>(), Find<Rotate>() }.Select(c => c.transform).ToArray();
		Transform[] onLaunch = { Find<MovePlatform>().transform, Find<SpaceInvaders>().transform };
		Rigidbody2D loose = BrickAt(-1.5f, 5.5f).GetComponent<Rigidbody2D>(), oneSided = Find<OneSidedBrick>().GetComponent<Rigidbody2D>();
		Animator anim = Find<DelayAnimation>().GetComponent<Animator>();
		EgyptianScale scale = Find<EgyptianScale>();
		eqyptianScale2 seesaw = Find<eqyptianScale2>();
		string[] start = onStart.Select(Pose).ToArray(), launch = onLaunch.Select(Pose).ToArray();
		Host.Run(0.2f);
		Assert.Equal(start, onStart.Select(Pose));
		Assert.True(loose.isKinematic);
		Assert.Empty(anim.triggers);

		Host.Run(1.5f); // the bricks are in: levelStart
		for (int i = 0; i < onStart.Length; i++)
			Assert.NotEqual(start[i], Pose(onStart[i]));
		Assert.Equal(launch, onLaunch.Select(Pose));
		Assert.False(loose.isKinematic);
		Assert.True(oneSided.isKinematic);
		Assert.Equal(new[] { "start" }, anim.triggers);
		Assert.Equal(0.25f, anim.GetFloat("offset"));
		Assert.Null(anim.GetComponent<DelayAnimation>());

		Launch();
		Obj.Destroy(scale.side2.transform.GetChild(0).gameObject);
		Obj.Destroy(seesaw.side1.transform.GetChild(0).gameObject);
		Host.Run(1);
		for (int i = 0; i < onLaunch.Length; i++)
			Assert.NotEqual(launch[i], Pose(onLaunch[i]));
		Assert.Equal(-1, Find<MoveSteelBrick>().direction); // turned back at the right post
		Assert.Equal(0.9f, scale.side1.transform.position.y, 1); // the side that keeps its brick rises
		Assert.Equal(-0.1f, scale.side2.transform.position.y, 1);
		Angle(-6.5f, scale.top.transform);
		Angle(30, seesaw.transform);
		NoErrors();
	}

	[Theory]
	[InlineData(false, -2.5f, -1.5f)] // wraps round to the other side
	[InlineData(true, 1.5f, 2.6f)]    // turns back
	public void Move_past_its_boundary_wraps_round_or_turns_back(bool reverse, float min, float max) {
		Play(null, Movers);
		Move move = Find<Move>();
		move.transform.position = new Vector3(2, 4.3f, 0);
		move.horizontalSpeed = 2;
		move.horizontalBoundary = 2.5f;
		move.reverse = reverse;
		Host.Run(0.5f);
		Assert.InRange(move.transform.position.x, min, max);
	}

	[Fact]
	public void Rotate_turns_its_interval_waits_and_turns_back_to_rest() {
		Play(null, Movers);
		Transform r = Find<Rotate>().transform;
		Host.Run(1.1f);
		Angle(180, r);
		Host.Run(2.1f);
		Angle(0, r);
	}

	[Fact]
	public void Rotate_turns_in_its_rotate_time() {
		Play(null, Movers);
		Rotate rotate = Find<Rotate>();
		rotate.rotateTime = 0.5f;
		Host.Run(0.6f);
		Angle(180, rotate.transform);
		Host.Run(1.6f); // waited its second, and turned back in half a second
		Angle(0, rotate.transform);
	}

	[Fact]
	public void Chain_waits_three_seconds_then_shuttles_between_the_middle_and_the_left_wall() {
		Host.LoadScene(Movers);
		Transform chain = Find<ChainMove>().transform;
		Host.Run(2.9f);
		Assert.Equal(-3, chain.position.x, 3);
		Host.Run(3); // moved right until its right end passed the middle; waits there
		Assert.Equal(-0.72f, chain.position.x, 1);
		Host.Run(4);
		Assert.InRange(chain.position.x, -2.8f, -1.5f);
		Host.Run(3); // back at the left wall
		Assert.Equal(-3.04f, chain.position.x, 1);
	}

	[Fact]
	public void Snake_moves_its_head_a_step_inside_its_area_and_the_body_follows() {
		Host.LoadScene(Movers);
		UnityEngine.Random.seed = 7;
		Transform snake = Find<SnakeScript>().transform, head = snake.GetChild(0);
		for (int move = 0; move < 12; move++) {
			Vector3[] before = snake.Cast<Transform>().Select(t => t.position).ToArray();
			Until(() => head.position != before[0], 2.5f);
			Host.Step(); // the body follows a frame later
			Assert.Equal(0.5f, Vector3.Distance(before[0], head.position), 3);
			Assert.InRange(head.position.x, 0.6f, 3);
			Assert.InRange(head.position.y, -5.4f, -3.8f);
			Assert.Equal(before[0], snake.GetChild(1).position);
			Assert.Equal(before[1], snake.GetChild(2).position);
		}
	}

	// In a lane one step high the head reaches its end with the body behind it: boxed in, it waits.
	[Fact]
	public void Snake_boxed_in_at_the_end_of_its_lane_waits_there() {
		Host.LoadScene(Movers);
		SnakeScript snake = Find<SnakeScript>();
		snake.area = new Vector2(1.2f, 0.4f);
		Transform head = snake.transform.GetChild(0);
		Host.Run(4);
		Assert.InRange(head.position.x, 1.2f, 2.4f);
		Assert.Equal(-4.6f, head.position.y, 3);
		NoErrors();
	}

	// --- special bricks --------------------------------------------------------------------------

	// Level 3-10's bricks: gold at (-2.4, 1.5), (-1.2, 2.1), (0, 2.7); exploding (-2.4, 2.1);
	// tough (2.4, 2.7); one-sided (-2.4, 2.7); mirage (2.4, 1.5); the rest plain.
	const string Bricks = "level_3_10";

	[Fact]
	public void Special_bricks_each_break_their_own_way() {
		Play(null, Bricks);
		Hit(2.4f, 2.7f);
		Assert.NotNull(BrickAt(2.4f, 2.7f)); // tough: a second hit breaks it
		Hit(-2.4f, 2.7f);
		Assert.NotNull(BrickAt(-2.4f, 2.7f)); // one-sided: a plain hit doesn't
		Hit(2.4f, 1.5f);
		Assert.Null(BrickAt(2.4f, 1.5f)); // mirage: glass
		Assert.NotNull(GameObject.Find("BreakGlass(Clone)"));
		Assert.Contains(AudioManager.instance.sfx[15], Heard());
		Hit(0, 2.7f);
		Assert.Null(BrickAt(0, 2.7f));
		Assert.NotNull(GameObject.Find("Coin(Clone)")); // gold: a coin
		Hit(2.4f, 2.7f);
		Assert.Null(BrickAt(2.4f, 2.7f));
		Hit(-2.4f, 2.1f);
		Host.Run(0.2f); // the explosion takes its neighbours, all but the one-sided one
		Assert.True(new[] { -2.4f, -1.2f }.All(x => BrickAt(x, 2.1f) == null && BrickAt(x, 1.5f) == null));
		Assert.NotNull(BrickAt(-2.4f, 2.7f));
		NoErrors();
	}

	[Theory]
	[InlineData(2.4f, 2.7f, 2, false, true)]  // tough
	[InlineData(-2.4f, 2.7f, 2, false, true)] // one-sided
	[InlineData(0, 4, 1, true, false)]        // metal
	[InlineData(0, 4, 2, true, true)]
	public void A_hit_of_strength_two_breaks_a_tough_one_sided_or_metal_brick_at_once(float x, float y, int special, bool metal, bool breaks) {
		Play(() => {
			if (metal)
				Brick(CommonPrefabs.Brick, x, y).tag = "metal";
		}, Bricks);
		Smashy.special = special;
		Hit(x, y);
		Assert.Equal(breaks, BrickAt(x, y) == null);
	}

	// Level 1-12: bombs (ExplodeOnImpact) at (-1.2, 3.6) and (1.2, 3.6), a loose crate on the right one.
	[Theory]
	[InlineData(false, 3, false)]
	[InlineData(true, 0.3f, false)]
	[InlineData(true, 3, true)]
	public void Explosive_brick_goes_off_on_a_hard_knock_once_the_ball_is_launched(bool launched, float speed, bool boom) {
		Play(null, "level_1_12");
		Rigidbody2D crate = BrickAt(1.2f, 4.05f).GetComponent<Rigidbody2D>();
		if (launched)
			Launch();
		crate.velocity = new Vector2(0, -speed);
		Host.Run(0.3f);
		Assert.Equal(boom, BrickAt(1.2f, 3.6f) == null);
	}

	// --- fields and pushers ----------------------------------------------------------------------

	// Level 1-13: gravity fields pulling at (-2.4, -0.9) and pushing out at (2.4, -0.9), radius
	// 0.6; the blizzard band, y -0.4 to 0.6; the pocket at y 3.4; a tap trampoline at (-2.4, -4.2),
	// a push at (2.4, -4.2) and a forcefield at (-1.2, -3), their scripts off; the net at y -5.8.
	const string Fields = "level_1_13";

	[Fact]
	public void Fields_pull_the_ball_a_tap_push_or_forcefield_bounces_it_and_a_net_it_touched_goes() {
		Play(null, Fields);
		Put(-2, -0.9f, 0.25f);
		Assert.True(Smashy.rigid.velocity.x < -0.5f);
		Put(-2.4f, -3.9f);
		Assert.Equal(12, Smashy.rigid.velocity.y, 3);
		Put(2.4f, -3.6f);
		Assert.Equal(6, Smashy.rigid.velocity.y, 3); // a quarter of its strength, its radius unread
		Put(-1.2f, -2.4f);
		Assert.Equal(14, Smashy.rigid.velocity.y, 3);
		Host.Step();
		Assert.Null(GameObject.Find("Tap"));
		Assert.Null(GameObject.Find("Forcefield"));
		Assert.NotNull(GameObject.Find("Push"));

		Put(0, -5.65f);
		Put(0, -0.75f, 0.9f);
		Assert.NotNull(GameObject.Find("Net"));
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("Net"));
		NoErrors();
	}

	[Fact]
	public void Gravity_field_pushes_out_when_set_to_and_a_pull_gives_up_for_a_second_after_eight() {
		Play(null, Fields);
		Obj.Destroy(Find<SmashyPocketMove>().gameObject); // its zoom would slow the game
		Put(2, -0.9f, 0.25f);
		Assert.True(Smashy.rigid.velocity.x < -0.5f);
		Put(-2.4f, -0.9f, 8.2f); // held in the middle
		Put(-2, -0.9f, 0.25f);
		Assert.Equal(0, Smashy.rigid.velocity.x);
		Host.Run(0.8f);
		Assert.True(Smashy.rigid.velocity.x < -0.5f);
	}

	[Theory]
	[InlineData(0, -6)]
	[InlineData(12, -2)]
	public void Blizzard_blows_from_the_launch_softer_on_Dunkey_and_silences_the_music_while_there(int smashy, float wind) {
		GameManager.unlockedsmashies[smashy] = true;
		GameManager.currentSmashy = smashy;
		GameManager.Save();
		Music music = null;
		Play(() => {
			music = Go("Music", 0, 0).AddComponent<Music>();
			music.source = music.gameObject.AddComponent<AudioSource>();
		}, Fields);
		Blizzard blizzard = Find<Blizzard>();
		AreaEffector2D box = blizzard.GetComponent<AreaEffector2D>();
		Assert.Equal(0, music.source.volume);
		Assert.Equal(0, box.forceMagnitude);
		Launch();
		Assert.Equal(wind, box.forceMagnitude);
		Put(0, 0.1f, 0.25f);
		Assert.Equal(wind / 4, Smashy.rigid.velocity.x, 3);
		Obj.Destroy(blizzard.gameObject);
		Host.Step();
		Assert.Equal(1, music.source.volume);
	}

	[Fact]
	public void Pocket_slides_between_the_walls_and_zooms_in_near_the_first_brick() {
		Play(null, Fields);
		Rigidbody2D pocket = Find<SmashyPocketMove>().rigid;
		Assert.True(Until(() => pocket.velocity.x < 0, 3)); // turned at the right wall
		Assert.Equal(-1.5f, pocket.velocity.x, 3);
		Assert.InRange(pocket.position.x, 2.9f, 3.2f);
		Assert.True(Until(() => Time.timeScale == 0.5f, 4)); // over the brick at (-2.4, 1.5)
		Assert.InRange(pocket.position.x, -3.1f, -1.7f);
		Assert.InRange(GameObject.Find("Camera").transform.position.z, -5, 0);
	}

	[Fact]
	public void Cloud_puffs_when_the_ball_enters_it_while_trampolines_are_left() {
		Play();
		Animation cloud = Find<CloudBounce>().GetComponent<Animation>();
		Hit(0, -5.3f);
		Assert.Equal(new[] { "cloudpuff" }, cloud.played);
		GameplayManager.instance.trampolinesLeft = 0;
		Hit(0, -5.3f);
		Assert.Single(cloud.played);
	}

	[Fact]
	public void Pachinko_pocket_slides_between_the_walls_at_a_quarter_of_its_speed() {
		for (int i = 1; i <= 4; i++)
			GameManager.unlockedsmashies[i] = true;
		GameManager.Save();
		Load("pachinko");
		Rigidbody2D pocket = Find<NewSmashyPocket>().GetComponent<Rigidbody2D>();
		float min = 0, max = 0;
		for (int i = 0; i < 600; i++) {
			Host.Step();
			Assert.Equal(1, Mathf.Abs(pocket.velocity.x), 3);
			min = Mathf.Min(min, pocket.position.x);
			max = Mathf.Max(max, pocket.position.x);
		}
		Assert.InRange(min, -2.7f, -2);
		Assert.InRange(max, 2, 2.7f);
	}

	// --- other controls --------------------------------------------------------------------------

	[Fact]
	public void Steve_paddle_launches_the_ball_down_follows_the_finger_and_bounces_the_ball() {
		GameManager.unlockedsmashies[7] = true;
		GameManager.currentSmashy = 7;
		GameManager.Save();
		Play();
		PaddleControl paddle = Find<PaddleControl>();
		Host.Touch(TouchPhase.Began, new Vector2(360, 500));
		Host.Step();
		Assert.True(LevelManager.instance.start);
		Assert.Equal(-10, Smashy.rigid.velocity.y, 1);
		Host.Run(0.6f);
		Assert.Equal(0, paddle.transform.position.x, 1);
		Assert.Contains(AudioManager.instance.sfx[21], Heard());
		Assert.True(Smashy.rigid.velocity.y > 0);
		Host.Touch(TouchPhase.Moved, new Vector2(500, 300));
		Host.Step();
		Assert.Equal(1.4f, paddle.transform.position.x, 1);
		NoErrors();
	}

	// Level 1-14: LineSpawnAlt in place of LineSpawn.
	[Fact]
	public void Alternative_line_grows_a_tilted_trampoline_at_the_finger_and_launches_on_release() {
		Play(null, "level_1_14");
		LineSpawnAlt alt = LineSpawnAlt.instance;
		Touch(360, 900, 360, 800); // above the dotted line: nothing
		Assert.False(LevelManager.instance.start);
		NoErrors();
		Touch(360, 200, 360, 100, false);
		Transform tram = alt.currentTram.transform;
		Assert.Equal(-4.4f, tram.position.y, 3);
		Assert.True(tram.localScale.x > 0.5f);
		Angle(10, tram);
		Assert.Single(Obj.FindObjectsOfType<Trampoline>());
		Host.Touch(TouchPhase.Ended, new Vector2(360, 100));
		Host.Step();
		Assert.True(LevelManager.instance.start);
		Assert.Equal(3, Smashy.rigid.velocity.y, 1);
	}

	// Level 1-15: IxroliaSpawn in place of LineSpawn.
	[Theory]
	[InlineData(420, false)] // drawn too short: dropped
	[InlineData(600, true)]
	public void Ixrolia_line_slows_time_while_drawn_and_keeps_the_trampoline_and_launches_unless_too_short(float x1, bool kept) {
		Play(null, "level_1_15");
		IxroliaSpawn ix = IxroliaSpawn.instance;
		Touch(360, 200, x1, 200, false);
		Assert.Equal(0.3f, Time.timeScale);
		Trampoline t = ix.tramComponent;
		Assert.Equal(ix.lineend, t.lineend);
		Host.Touch(TouchPhase.Ended, new Vector2(x1, 200));
		Host.Step();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(kept, t != null);
		Assert.Equal(kept, LevelManager.instance.start);
	}

	// A touch refused (none left) neither moves nor removes the trampoline placed before it.
	[Fact]
	public void Ixrolia_touch_refused_leaves_the_placed_trampoline() {
		Play(null, "level_1_15");
		Touch(360, 200, 600, 200);
		Transform t = Find<Trampoline>().transform;
		Vector3 at = t.position, size = t.localScale;
		GameplayManager.instance.trampolinesLeft = 0;
		Touch(360, 200, 380, 200);
		Assert.True(t != null);
		Assert.Equal(at, t.position);
		Assert.Equal(size, t.localScale);
	}

	// Level 1-16: TouchForceManager in place of LineSpawn. Screen y 480 is world -1.6, just below
	// the dotted line; the ball waits at (0, -0.75).
	[Fact]
	public void Touch_force_pad_moves_to_the_finger_grows_and_on_release_flings_the_ball_into_play() {
		Play(null, "level_1_16");
		TouchForceManager pad = Find<TouchForceManager>();
		Touch(360, 480, 460, 430, false);
		Assert.Equal(-1.6f, pad.transform.position.y, 3);
		Assert.Equal(2.5f, pad.transform.localScale.x, 3);
		Host.Touch(TouchPhase.Ended, new Vector2(460, 430));
		Host.Run(3 / 60f);
		Assert.True(LevelManager.instance.start);
		Assert.True(Smashy.rigid.velocity.y > 0);
		Assert.Equal(9, Smashy.rigid.velocity.magnitude, 1);
		Assert.Equal(new Vector3(1, -0.1f, 1), pad.transform.localScale);
		NoErrors();
	}

	[Fact]
	public void Touch_force_pad_held_still_flings_the_ball_straight_up() {
		Play(null, "level_1_16");
		Touch(360, 480, 360, 480);
		Host.Step();
		Assert.Equal(0, Smashy.rigid.velocity.x, 3);
		Assert.True(Smashy.rigid.velocity.y > 8);
	}

	[Fact]
	public void Touch_force_touch_refused_above_the_line_neither_grows_nor_releases_the_pad() {
		Play(null, "level_1_16");
		Transform pad = Find<TouchForceManager>().transform;
		Vector3 size = pad.localScale;
		Drag(new Vector2(360, 800), new Vector2(460, 800), 1);
		Host.Run(0.5f);
		Assert.Equal(size, pad.localScale);
		Drag(new Vector2(360, 480), new Vector2(360, 480), 0);
		Host.Run(3 / 60f);
		Assert.True(LevelManager.instance.start);
		Assert.True(Smashy.rigid.velocity.y > 8);
	}

	// --- scenery (level 1-17) --------------------------------------------------------------------

	[Fact]
	public void Scenery_blinks_swims_shakes_drops_the_hotdog_and_a_wing_lost_unlaunched_counts() {
		Play(null, "level_1_17");
		Transform eye = GameObject.Find("Eye").transform, fish = GameObject.Find("Fish").transform;
		Vector3 swim = fish.position, rock = GameObject.Find("Rock").transform.position;
		float shut = 1;
		for (int i = 0; i < 8 * 60; i++, Host.Step())
			shut = Mathf.Min(shut, eye.localScale.y);
		Assert.Equal(0.6f, shut, 3);
		Assert.True(fish.position.x > swim.x);
		Assert.NotEqual(rock, GameObject.Find("Rock").transform.position);
		Assert.Null(GameObject.Find("Hotdog")); // Dunkey is locked
		Assert.Null(GameObject.Find("Wing"));
		Assert.Equal(1, GameManager.achievements[25]);
		NoErrors();
	}

	[Fact]
	public void Fish_swims_its_speed_a_second_not_a_frame() {
		Play(null, "level_1_17");
		Transform fish = GameObject.Find("Fish").transform;
		float x = fish.position.x;
		Host.Run(1);
		Assert.Equal(0.3f, fish.position.x - x, 1); // its minimum speed, 0.3 a second
	}

	[Fact]
	public void Ground_mesh_holds_two_triangles_a_cell_of_three_vertices_each_using_every_vertex() {
		Play(null, "level_1_17");
		Mesh mesh = Find<GenerateMesh>().GetComponent<MeshFilter>().mesh;
		Assert.Equal(9 * 9 * 2 * 3, mesh.triangles.Length);
		for (int i = 0; i < mesh.triangles.Length; i += 3)
			Assert.Equal(3, mesh.triangles.Skip(i).Take(3).Distinct().Count());
		Assert.Equal(Enumerable.Range(0, mesh.vertices.Length), mesh.triangles.Distinct().OrderBy(v => v));
	}

	// --- debug keys ------------------------------------------------------------------------------

	[Fact]
	public void Debug_keys_reload_and_win_and_the_frame_rate_shows() {
		Play();
		GameObject fps = GameObject.Find("FPS");
		Text text = fps.GetComponentInChildren<Text>();
		LevelManager first = LevelManager.instance;
		Host.Run(0.6f);
		Assert.Equal("60.00 FPS", text.text);

		Host.Key(KeyCode.Space);
		Host.Run(2 / 60f);
		Assert.NotSame(first, LevelManager.instance);
		Assert.Equal(Level, Application.loadedLevelName);
		Assert.Same(fps, Assert.Single(Obj.FindObjectsOfType<ShowFPS>()).gameObject); // kept, not placed again

		Host.Run(1.5f);
		Host.Key(KeyCode.Q);
		Host.Run(0.1f);
		Assert.Empty(Obj.FindObjectsOfType<DestroyBrick>());
		Assert.True(LevelManager.instance.end);
		NoErrors();
	}

	// --- sound and music -------------------------------------------------------------------------

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Sounds_and_music_follow_the_settings(bool on) {
		GameManager.settings[1] = GameManager.settings[2] = GameManager.settings[3] = on;
		GameManager.Save();
		Music music = null;
		Play(() => {
			music = Go("Music", 0, 0).AddComponent<Music>();
			music.source = music.gameObject.AddComponent<AudioSource>();
		});
		int before = Heard().Count;
		AudioManager.instance.playSound(3);
		AudioManager.instance.playCombo(2);
		AudioManager.instance.playStars(1);
		Host.Step();
		Assert.Equal(on ? 3 : 0, Heard().Count - before);
		Assert.Equal(on ? 1 : 0, music.source.volume);
	}

	[Theory]
	[InlineData(new[] { 1 }, new[] { 1 })]
	[InlineData(new[] { 1, 2 }, new[] { 2 })]
	[InlineData(new[] { 1, 2, 3 }, new[] { 1, 3 })]
	[InlineData(new[] { 9, 8, 7 }, new[] { 7 })]
	public void Combo_sounds_at_once_play_as_one_group(int[] combos, int[] played) {
		Play();
		AudioClip[] clips = AudioManager.instance.combos;
		foreach (int c in combos)
			AudioManager.instance.playCombo(c);
		Host.Run(0.05f);
		Assert.Equal(played.Select(i => clips[i]), Heard().Where(clips.Contains));
	}
}
