using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// In level 1-4 (no tutorial window, no trial smashy): the character window
// (ChooseSmashy), hearts (EnergySystem), unlocking and buying smashies, and the smashies' powers
// (Cacty waiting on a brick: level 1-12).
public class SmashyTests : GameTest {
	const int Flamey = 0, Bomby = 1, Puffy = 2, Shotty = 3, Bunny = 8, Greedy = 9, Dunkey = 12;
	const string Window = "ChooseSmashy(Clone)/Canvas/";

	// --- the character window -----------------------------------------------------------------

	[Fact]
	public void CharacterWindow_ShowsTheSmashies_AndUseRespawnsTheBallWithTheChosenOne() {
		GameManager.unlockedsmashies[Bomby] = true;
		Play(Flamey);
		ChooseSmashy cs = Open();

		Assert.Equal(13, cs.slider.childCount);
		Assert.Equal("火焰", cs.text.text);
		Assert.Equal("Flamey!", cs.flavor.text);
		Assert.All(Materials(cs, 2), m => Assert.Same(cs.greyout, m));   // Puffy is locked
		Assert.All(Materials(cs, 11), m => Assert.Same(cs.steveout, m)); // Steve is a secret
		Assert.DoesNotContain(cs.greyout, Materials(cs, 1));

		Swipe();
		Assert.Equal("炸弹", cs.text.text);
		Assert.Equal("Bomby!", cs.flavor.text);
		Assert.Equal(new[] { true, true, true, false, false }, cs.hearts.Select(h => h.enabled));
		Assert.All(cs.hearts.Take(3), h => Assert.Same(cs.beatingheart, h.sharedMaterial));

		Press(Window + "Button");
		Host.Run(1.2f);
		Assert.Null(Find<ChooseSmashy>());
		Assert.Equal("Smashy_Bomby(Clone)", Assert.Single(UnityEngine.Object.FindObjectsOfType<Ball>()).name);
		Assert.True(LevelManager.instance.active);
		GameManager.Load();
		Assert.Equal(Bomby, GameManager.currentSmashy);
		NoErrors();
	}

	// Closing forgets the smashy looked at; one whose hearts are gone gives way to Flamey.
	[Theory]
	[InlineData(3, true, Bomby)]
	[InlineData(0, false, Flamey)]
	public void Closing_KeepsTheSmashyInPlay_OrFlameyWhenItsHeartsAreGone(int hearts, bool browse, int expected) {
		Play(Bomby, hearts: hearts);
		if (Find<ChooseSmashy>() == null)
			Open();
		if (browse)
			Swipe();

		Host.Key(KeyCode.Escape);
		Host.Run(0.5f);

		Assert.Null(Find<ChooseSmashy>());
		Assert.Equal(expected, GameManager.currentSmashy);
		Assert.Equal("Smashy_" + GameManager.smashies[expected] + "(Clone)", Ball().name);
		Assert.True(LevelManager.instance.active);
		NoErrors();
	}

	// The Challenge button switches an earned skin (5 challenges) off; otherwise it only greets.
	[Theory]
	[InlineData(5, -5, "Flamey skin")]
	[InlineData(3, 3, "Flamey")]
	public void ChallengeButton_SwitchesAnEarnedSkinOff(int challenges, int after, string skinBefore) {
		GameManager.activeChallenges[Flamey] = challenges;
		Play(Flamey);
		Assert.Equal(skinBefore, BallSkin());
		Open();

		Press(Window + "Challenge");
		Press(Window + "Button");
		Host.Run(1.2f);

		Assert.Equal(after, GameManager.activeChallenges[Flamey]);
		Assert.Equal("Flamey", BallSkin());
		NoErrors();
	}

	// --- hearts ---------------------------------------------------------------------------------

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void APlay_BreaksAHeartOfASmashyNotBought_AndStartsTheSixHourTimer(bool bought) {
		DateTime start = DateTime.UtcNow;
		Play(Bomby, bought);
		Transform hearts = GameObject.Find("Energy/Hearts").transform;
		GameManager.Load();

		if (bought) {
			Assert.Equal(3, GameManager.smashyhearts[Bomby]);
			Assert.Equal(0, hearts.childCount);
			Assert.True(GameObject.Find("Energy/InfiniteHeart").activeSelf);
			Assert.Equal(Convert.ToDateTime(null), GameManager.revive_timer);
		} else {
			Assert.Equal(2, GameManager.smashyhearts[Bomby]);
			Assert.InRange(GameManager.revive_timer, start.AddHours(6), DateTime.UtcNow.AddHours(6));
			Assert.Equal(3, hearts.childCount);
			Assert.Equal("grey heart", hearts.GetChild(2).GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
			Assert.Equal("heart", hearts.GetChild(1).GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
			Assert.Equal("炸弹 碎了!", Txt("Energy/HeartBroken"));
		}
		NoErrors();
	}

	[Theory]
	[InlineData(-1, 3)]
	[InlineData(60, 0)]
	public void OpeningTheWindow_RefillsEveryHeart_OnceTheTimerHasRunOut(int minutesLeft, int puffyHearts) {
		GameManager.unlockedsmashies[Puffy] = true;
		GameManager.smashyhearts[Puffy] = 0;
		GameManager.revive_timer = DateTime.UtcNow.AddMinutes(minutesLeft);
		Play(Flamey);
		Open();

		Assert.Equal(puffyHearts, GameManager.smashyhearts[Puffy]);
		Assert.Equal(minutesLeft < 0, GameManager.revive_timer.Equals(Convert.ToDateTime(null)));
		NoErrors();
	}

	[Fact]
	public void ADeadSmashy_IsRevivedFor25Coins() {
		GameManager.coins = 30;
		Play(Bomby, hearts: 0);
		ChooseSmashy cs = Find<ChooseSmashy>(); // it opens by itself on a smashy without hearts
		Assert.Equal("心跳停止", cs.text.text);
		Assert.True(cs.coinbutton.activeSelf);

		Press(Window + "Coin");
		Assert.Equal(5, GameManager.coins);
		Assert.Equal(3, GameManager.smashyhearts[Bomby]);
		Assert.Equal(1, GameManager.smashylove[Bomby]);
		Host.Run(1.2f);
		Assert.Equal("Smashy_Bomby(Clone)", Ball().name);
		Assert.True(LevelManager.instance.active);
		NoErrors();
	}

	// The harmless mistake: a revive with fewer than 25 coins; the button is greyed and does nothing.
	[Fact]
	public void ARevive_WithTooFewCoins_IsRefused() {
		GameManager.coins = 10;
		Play(Bomby, hearts: 0);
		ChooseSmashy cs = Find<ChooseSmashy>();
		Assert.Equal(Color.grey, cs.coinbutton.GetComponent<Image>().color);
		Assert.True(cs.coinbutton.GetComponent<Animator>().GetBool("greyout"));

		Press(Window + "Coin");
		Host.Run(1.2f);

		Assert.Equal(10, GameManager.coins);
		Assert.True(GameManager.smashyhearts[Bomby] <= 0);
		Assert.NotNull(Find<ChooseSmashy>());
		Assert.False(cs.button.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ADeadSmashy_IsRevivedByARewardedVideo() {
		Play(Bomby, hearts: 0);
		ChooseSmashy cs = Find<ChooseSmashy>();
		Assert.True(cs.adbutton.activeSelf);

		Press(Window + "AD");
		Host.Step();

		GameManager.Load();
		Assert.Equal(3, GameManager.smashyhearts[Bomby]);
		Assert.Equal(1, GameManager.adAccumulator);
		Assert.Equal(1, GameManager.achievements[(int)Achievements.achievementTitles.OFFERPAIN]);
		Assert.True(cs.button.activeSelf);
		NoErrors();
	}

	// 25 love beyond the hearts (a win adds love) brings the win screen's heart bar: one heart more.
	[Fact]
	public void Love_EarnsAHeart() {
		GameManager.unlockedsmashies[Bomby] = true;
		GameManager.smashylove[Bomby] = 25;
		Play(Bomby);
		Host.Key(KeyCode.Q); // the debug key breaks every brick: a win
		Assert.True(Until(() => GameObject.Find("HeartBar(Clone)") != null, 10));

		GameObject.Find("HeartBar(Clone)").GetComponent<Button>().onClick.Invoke();

		GameManager.Load();
		Assert.Equal(4, GameManager.smashyMAXhearts[Bomby]);
		Assert.Equal(4, GameManager.smashyhearts[Bomby]);
		NoErrors();
	}

	// --- unlocking and buying -------------------------------------------------------------------

	[Fact]
	public void Dunkey_IsFree() {
		ChooseSmashy cs = OpenOn(Dunkey);
		Assert.Equal("未解锁", cs.text.text);
		Assert.False(cs.paybutton.activeSelf);

		Press(Window + "Share");
		Press("TutorialWindow(Clone)/Close");

		Assert.True(GameManager.unlockedsmashies[Dunkey]);
		Assert.Equal("驴", cs.text.text);
		Assert.True(cs.button.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Bomby_IsUnlockedByThreeRewardedVideos() {
		ChooseSmashy cs = OpenOn(Bomby);
		int videos = AndroidJavaClass.calls.Count;

		for (int i = 0; i < 3; i++) {
			Assert.False(GameManager.unlockedsmashies[Bomby]);
			Press(Window + "Pay");
			Host.Step();
		}

		Assert.Equal(3, AndroidJavaClass.calls.Skip(videos).Count(c => c.StartsWith("edu.Ka.showKds(video, 3")));
		GameManager.Load();
		Assert.True(GameManager.unlockedsmashies[Bomby]);
		Assert.Equal(10, GameManager.smashyMAXhearts[Bomby]);
		Assert.True(cs.button.activeSelf);
		Assert.False(cs.paybutton.activeSelf);
		NoErrors();
	}

	// Billing never answers: pressing Pay, or the overlay's "buy all", leaves everything locked.
	[Fact]
	public void EveryPayment_AnswersUnpaid_AndTheSmashiesStayLocked() {
		OpenOn(Puffy);
		int calls = AndroidJavaClass.calls.Count;

		Press(Window + "Pay");
		GameObject.Find("ChooseSmashy(Clone)").SendMessage("BuyAllSkin", "buyall");
		Host.Run(1f);

		Assert.Equal(new[] {
			"edu.xiaomi.Comm.payWithSuc(pf2, 600, 购买皮肤2, ChooseSmashy(Clone), ZjzBuySuccess)",
			"edu.xiaomi.Comm.payWithSuc(sypf, 2800, 解锁所有皮肤, ChooseSmashy(Clone), ZjzBuyAllSuccess)"
		}, AndroidJavaClass.calls.Skip(calls).Where(c => c.Contains("payWithSuc")));
		GameManager.Load();
		Assert.Equal(1, GameManager.howManySmashiesUnlocked());
		NoErrors();
	}

	[Fact]
	public void TheCatalogue_PricesAreShown() {
		ChooseSmashy cs = OpenOn(Greedy);
		Assert.Equal(2.99.ToString("n2"), cs.price.text);

		Swipe();
		Assert.Equal(10, GameManager.currentSmashy);
		Assert.Equal(0.99.ToString("n2"), cs.price.text);
		NoErrors();
	}

	// --- powers ---------------------------------------------------------------------------------

	// A bounce (outside the sweet spot) fires the smashy's power; Steve bounces on his paddle instead.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(7)]
	[InlineData(8)]
	[InlineData(9)]
	[InlineData(10)]
	[InlineData(12)]
	public void ABounce_FiresTheSmashysPower(int smashy) {
		Play(smashy, bought: true);
		if (smashy == 7)
			Tap(360, 200); // the touch starts play and puts the paddle under the ball
		else
			OffCentre();
		Assert.True(Until(() => Power(smashy, Ball()), 2f));
		NoErrors();
	}

	// A bounce loads the tap shot; a tap above the dotted line fires it.
	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(9)]
	[InlineData(10)]
	[InlineData(11)]
	public void ATap_AfterABounce_FiresTheShot(int smashy) {
		GameManager.coins = 5;
		Play(smashy, bought: true);
		OffCentre();
		Host.Run(0.3f);
		Tap(120, 910); // at the top row of bricks, up to the left of the ball
		Assert.True(Until(() => Shot(smashy, Ball()), 0.6f));
		NoErrors();
	}

	// A centre hit charges the super: it goes off at once, on the next tap, or on the next bounce.
	[Theory]
	[InlineData(0, "bounce")]
	[InlineData(1, "bounce")]
	[InlineData(2, "bounce")]
	[InlineData(3, "tap")]
	[InlineData(4, "bounce")]
	[InlineData(5, "tap")]
	[InlineData(6, "tap")]
	[InlineData(8, "bounce")]
	[InlineData(9, "bounce")]
	[InlineData(10, "now")]
	[InlineData(11, "bounce")]
	[InlineData(12, "now")]
	public void ACentreHit_ChargesTheSuper(int smashy, string then) {
		Play(smashy, bought: true);
		Centred();
		if (then == "bounce")
			OffCentre();
		else if (then == "tap") {
			Host.Run(0.3f);
			Tap(360, 910);
		}
		if (smashy == 4 && !Super(smashy, Ball()))
			OffCentre(); // Zappy, swung lower by the spring, took that one: the super waits for Zip's
		Assert.True(Until(() => Super(smashy, Ball()), 1f));
		NoErrors();
	}

	// A tap while Puffy is still puffing up after the bounce deflates it all the same.
	[Fact]
	public void ATap_WhilePuffyGrows_DeflatesIt() {
		Play(Puffy, bought: true);
		OffCentre();
		Tap(120, 910);
		Host.Run(0.5f);
		Assert.Equal(1, Ball().transform.localScale.x);
		NoErrors();
	}

	// Zip's zap hits the bricks on the line to Zappy now, not those it crossed on an earlier frame:
	// a zap along the top row of level 3-10 for one frame gives its tough brick (2.4, 2.7) one hit.
	[Fact]
	public void TheZap_HitsOnlyTheBricksOnTheLineNow() {
		Play(4, bought: true, level: "level_3_10");
		ToughBrick tough = Find<ToughBrick>();
		Rigidbody2D zip = Ball().rigid, zappy = Ball().GetComponent<SmashyTwo>().other.GetComponent<Rigidbody2D>();
		zip.position = new Vector2(-0.6f, 2.7f);
		zappy.position = new Vector2(3.3f, 2.7f);
		Host.Step();
		zip.position = new Vector2(-0.4f, -0.75f);
		zappy.position = new Vector2(0.4f, -0.75f);
		Host.Run(0.2f);
		Assert.True(tough != null); // not destroyed
		NoErrors();
	}

	[Fact]
	public void AnOffCentreBounce_ChargesNoSuper() {
		Play(Flamey, bought: true);
		OffCentre();
		OffCentre();
		Assert.Null(Ball().power);
		Assert.True(Ball().rigid.velocity.magnitude < 35);
		NoErrors();
	}

	// The bunny's super lights the eggs laid before; a lit egg goes off by itself 2-3 s later.
	[Fact]
	public void ALitEgg_GoesOffByItself() {
		Play(Bunny, bought: true);
		Bounce(260, 460, 480); // a low centred bounce: two eggs, and the super charged
		Bounce(260, 460, 480); // the super lights them
		float lit = Time.time;
		Egg egg = UnityEngine.Object.FindObjectsOfType<Egg>().Where(e => e.ball != null).OrderBy(e => e.transform.position.x).First();
		Draw(0, 120, 250); // sends the left one straight up beside the bricks, clear of them
		Vector3 at = egg.transform.position;

		Assert.True(Until(() => { if (egg != null) at = egg.transform.position; return egg == null; }, 3.5f));
		Assert.InRange(Time.time - lit, 2f, 3.1f); // its own fuse, not a brick
		GameObject blast = GameObject.Find("ExplosionQuick(Clone)");
		Assert.NotNull(blast);
		Assert.InRange(at.y, -5f, 1f);
		Assert.True(Vector2.Distance(at, blast.transform.position) < 0.5f);
		NoErrors();
	}

	// Level 1-12's cactus rides the top left brick, over the exploding one: it falls when its brick
	// breaks; a trampoline loads it, and the next thing it touches sets off a ring of spikes.
	[Fact]
	public void ACactusOnABrick_FallsWhenItsBrickBreaks_AndBurstsAfterATrampoline() {
		BurstTheCactus(Flamey);
		Assert.True(Count("Spike(Clone)") >= 20);
		NoErrors();
	}

	// Its spikes are its own (cactusbrick): they outlive Shotty's 0.15 s shots.
	[Fact]
	public void TheCactusBricksSpikes_StillFlyWhenShottyPlays() {
		BurstTheCactus(Shotty);
		Host.Run(0.25f);
		Assert.True(Count("Spike(Clone)") > 0);
		NoErrors();
	}

	static void BurstTheCactus(int smashy) {
		Play(smashy, level: "level_1_12");
		CactusBrick cactus = Find<CactusBrick>();
		Ball().rigid.position = new Vector2(-2.4f, 2.1f); // the ball on the exploding brick
		Host.Step();
		Ball().rigid.position = new Vector2(0, -0.75f);
		Assert.True(Until(() => !cactus.GetComponent<Rigidbody2D>().isKinematic, 2));
		Assert.True(cactus.collider.enabled);

		Draw(40, 220, 300); // under the falling cactus, clear of the ball
		Assert.True(Until(() => cactus.loaded, 2));
		Assert.True(Until(() => cactus == null, 3));
	}

	// No smashy carries SmashyLine; here Flamey does: it lowers the dotted line, keeps trampolines
	// half a second, and each bounce raises the line and fixes the ball's speed at 13.
	[Fact]
	public void SmashyLine_RaisesTheDottedLineOnEveryBounce() {
		Carry<SmashyLine>();
		Play(Flamey, bought: true);
		Transform line = GameObject.Find("dottedline").transform;
		Assert.Equal(-1f, line.position.y);
		Assert.Equal(0.5f, Trampoline.killspeed);

		Draw(260, 460, 300); // starts play, but is gone before the ball comes down
		Assert.True(Until(() => Ball().rigid.velocity.y < 0 && Ball().transform.position.y < -2.5f, 3));
		OffCentre(); // drawn just in time
		Assert.Equal(-0.5f, line.position.y, 3);
		Assert.InRange(Ball().rigid.velocity.magnitude, 12.5f, 13.01f);
		NoErrors();
	}

	// No smashy carries SmashyShelly either: on a bounce it sends the ball along the trampoline the
	// finger is drawing, at twice the speed.
	[Fact]
	public void SmashyShelly_SendsTheBallAlongTheTrampolineBeingDrawn() {
		Carry<SmashyShelly>();
		Play(Flamey, bought: true);
		int left = GameplayManager.instance.trampolinesLeft;
		Draw(260, 460, 300); // starts play; the ball falls back onto it
		Drag(new Vector2(200, 200), new Vector2(500, 260), 1, lift: false); // a tilted one, held
		Host.Run(0.1f);
		Transform held = LineSpawn.instance.currentTram.transform;

		Assert.True(Until(() => GameplayManager.instance.trampolinesLeft < left, 2));
		Vector2 v = Ball().rigid.velocity;
		Assert.True(Vector2.Angle(v, held.up) < 1);
		Assert.True(v.magnitude > 15);
		NoErrors();
	}

	static void Carry<T>() where T : Component {
		GameObject flamey = CommonPrefabs.Smashies[Flamey];
		UnityEngine.Object.DestroyImmediate(flamey.GetComponent<SmashyFire>());
		flamey.AddComponent<T>();
	}

	static bool Power(int smashy, Ball b) {
		switch (smashy) {
			case 0: return b.myCollider.isTrigger && b.special == 1; // on fire: through the bricks
			case 1: return GameObject.Find("BombyExplosion(Clone)").transform.position.y < 10; // the fuse blew
			case 2: return b.transform.localScale.x > 1.8f && b.myCollider.isTrigger; // puffed up
			case 7: return b.GetComponent<SmashyBreakout>().speed > 10 && b.rigid.velocity.y > 0;
			case 8: return Count("Egg(Clone)") == 2;
			case 9: return b.GetComponent<SmashyGreedy>().coinCollider.enabled; // grabs coins at the brick it hits
			case 10: return !b.GetComponent<SmashySpooly>().m.activeSelf && !b.myCollider.enabled; // a ghost
			case 12: return b.transform.parent.GetComponentsInChildren<Ball>().Count(o => o.rigid.velocity.y > 12) == 2; // the other parts pop
		}
		throw new ArgumentException("no power case for " + smashy);
	}

	static bool Shot(int smashy, Ball b) {
		switch (smashy) {
			case 2: return b.transform.localScale.x <= 1f && b.special == 0; // deflates at once
			case 3: return Count("Shrapnel(Clone)") >= 5;
			case 4: return Closing(b.GetComponent<SmashyTwo>()) > 10; // Zip's spring pulls Zappy in
			case 5: return Count("Spike(Clone)") == 10;
			case 6: return b.GetComponent<SpringJoint2D>().enabled && b.transform.position.x < -0.5f; // pulled to the brick
			case 9: return GameManager.coins == 4 && Count("CoinBullet(Clone)") == 1;
			case 10: return b.GetComponent<SmashySpooly>().m.activeSelf && b.rigid.velocity.y > 0; // back, kicked up
			case 11: return b.special == 1 && b.myCollider.isTrigger; // charging
		}
		throw new ArgumentException("no shot case for " + smashy);
	}

	static bool Super(int smashy, Ball b) {
		switch (smashy) {
			case 0: return b.rigid.velocity.magnitude > 35 && b.lavaImmune && b.special == 2;
			case 1: return Count("BombyBigExplosion(Clone)") > 0 || Armed(b.GetComponent<SmashyBomb>()); // at once, not after a fuse
			case 2: return b.transform.localScale.x > 2.5f && b.rigid.gravityScale < 0;
			case 3: return Projectile.explode && Count("Shrapnel(Clone)") > 0;
			case 4: return b.special == 2 && !b.GetComponent<SmashyTwo>().mesh.enabled;
			case 5: return b.special == 2 && Projectile.cactusMega; // the long burst of spikes
			case 6: return b.special == 2 && b.transform.Find("Lightning").gameObject.activeSelf;
			case 8: return UnityEngine.Object.FindObjectsOfType<Egg>().Any(e => e.ball != null);
			case 9: return Count("GreedyCoin(Clone)") >= 10 && UnityEngine.Object.FindObjectsOfType<DestroyBrick>().Length == 0;
			case 10: return b.special == 2 && b.lavaImmune && b.GetComponent<SmashySpooly>().spookies.activeSelf;
			case 11: return b.special == 2 && b.lavaImmune && b.GetComponent<SmashyBully>().red.enabled;
			case 12: return b.special == 2 && b.rigid.isKinematic; // up in the air for the dunk
		}
		throw new ArgumentException("no super case for " + smashy);
	}

	// How fast Zip and Zappy close on each other.
	static float Closing(SmashyTwo zip) {
		Rigidbody2D a = zip.GetComponent<Rigidbody2D>(), b = zip.other.GetComponent<Rigidbody2D>();
		return Vector2.Dot(a.velocity - b.velocity, (b.position - a.position).normalized);
	}

	static bool Armed(SmashyBomb bomb) {
		return bomb.body.sharedMaterials[0] == bomb.redMat;
	}

	// --- helpers --------------------------------------------------------------------------------

	// Plays level 1-4 with this smashy; the save is written first because LevelManager reloads it.
	static void Play(int smashy, bool bought = false, int hearts = 3, string level = "level_1_4") {
		GameManager.unlockedsmashies[smashy] = true;
		GameManager.boughtsmashies[smashy] = bought;
		GameManager.smashyhearts[smashy] = hearts;
		GameManager.currentSmashy = smashy;
		GameManager.Save();
		Load(level, 4f);
	}

	static ChooseSmashy Open() {
		Press("GUI/ChangeSmashyButton");
		Host.Run(0.5f);
		return Find<ChooseSmashy>();
	}

	// The window opened in play with Flamey, on this smashy (it opens on the smashy last looked at).
	static ChooseSmashy OpenOn(int smashy) {
		Play(Flamey);
		GameManager.currentSmashy = smashy;
		return Open();
	}

	// A finger dragged leftwards across the carousel brings the next smashy to the middle.
	static void Swipe() {
		Drag(new Vector2(500, 700), new Vector2(140, 700), 12);
		Host.Run(2f);
	}

	static Ball Ball() {
		return LineSpawn.instance.firstball;
	}

	static string BallSkin() {
		return Ball().transform.Find("Smashy/Cube").GetComponent<MeshRenderer>().sharedMaterials[0].name;
	}

	static Material[] Materials(ChooseSmashy cs, int place) {
		return cs.slider.GetChild(place).GetComponentsInChildren<MeshRenderer>().SelectMany(r => r.sharedMaterials).ToArray();
	}

	static void Draw(float x1, float x2, float y) {
		Drag(new Vector2(x1, y), new Vector2(x2, y), 1);
	}

	// Draws a trampoline (screen pixels) and waits for the bounce that spends it.
	static void Bounce(float x1, float x2, float y) {
		int left = GameplayManager.instance.trampolinesLeft;
		Draw(x1, x2, y);
		Assert.True(Until(() => GameplayManager.instance.trampolinesLeft < left, 5));
	}

	// The falling ball (x = 0) lands in the middle, or 0.7 from it, outside the sweet spot.
	static void Centred() { Bounce(260, 460, 300); }
	static void OffCentre() { Bounce(300, 560, 300); }

	static void Tap(float x, float y) {
		Drag(new Vector2(x, y), new Vector2(x, y), 0);
		Host.Step();
		Host.Step();
	}

	static int Count(string name) {
		return UnityEngine.Object.FindObjectsOfType<GameObject>().Count(g => g.name == name);
	}
}
