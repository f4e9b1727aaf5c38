/*
 * Plays the game's extra screens through the host's simulated input and clock, then checks scene
 * components and the saved GameManager state. The input helpers build on each other: Win loads a
 * level, uses Launch to release the ball, presses the debug key and runs nine seconds, and Bar
 * then looks up that win screen's bars. Many tests set GameManager fields and call Save before
 * loading a scene, and call GameManager.Load afterwards to see what the scene wrote back. Each
 * test ends with NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// Pachinko, bonus level, bonus wheel, credits, cutscene, rewarded ads, replay sharing.
public class ExtrasTests : GameTest {
	/// <summary>
	/// Passes the same point as both ends of the drag, so nothing moves between press and release.
	/// </summary>
	static void Tap(Vector2 p) { Drag(p, p, 0); }

	/// <summary>
	/// Sends only a press at the first point and a release at the second, with no moves between
	/// them.
	/// </summary>
	static void Swipe(float x0, float y0, float x1, float y1) {
		Host.Mouse(0, true, new Vector3(x0, y0, 0));
		Host.Mouse(0, false, new Vector3(x1, y1, 0));
	}

	// A level's first launch: a drag under the waiting ball draws a trampoline, the release launches.
	static void Launch() {
		// lift: false leaves the finger down at the drag's end, so the Ended touch at x 510 on the
		// next line is the release; Run(1) gives the ball a second in flight.
		Drag(new Vector2(210, 340), new Vector2(450, 340), 4, lift: false);
		Host.Touch(TouchPhase.Ended, new Vector2(510, 340));
		Host.Run(1);
	}

	// The pause window's Restart, after a launch.
	static void Restart() {
		// Setting isOn fires the toggle's onValueChanged as a tap would, and the Step gives the
		// pause window a frame before Press looks up its Restart button.
		GameObject.Find("GUI/PauseButton").GetComponent<Toggle>().isOn = true;
		Host.Step();
		Press("GUI/PauseWindow/Restart");
	}

	// Plays the level, breaks every brick (debug key Q) and waits for the win screen's bars.
	static void Win(string level) {
		Load(level, 1);
		Launch();
		Host.Key(KeyCode.Q);
		// Nine seconds covers the breaking bricks and the win screen coming in; Bar and the ad and
		// replay tests read that screen right after.
		Host.Run(9);
	}

	/// <summary>
	/// The bars are clones under the win screen's Canvas, hence both "(Clone)" suffixes;
	/// GameObject.Find gives null for a bar that is not shown, which the ad theory compares
	/// against.
	/// </summary>
	static GameObject Bar(string name) { return GameObject.Find("WinLevel(Clone)/Canvas/" + name + "(Clone)"); }

	static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

	/// <summary>
	/// Counts recorded Java calls matching this toast exactly; tests take the count before and
	/// after an action, so toasts from earlier in the run cancel out.
	/// </summary>
	static int Toasts() { return AndroidJavaClass.calls.Count(c => c == "edu.Ka.toast(暂无广告)"); }

	// --- pachinko ----------------------------------------------------------------------------------

	static PachinkoManager Pachinko(int coins) {
		GameManager.coins = coins;
		// Tutorial 8 marked done keeps the first-visit window, which holds play until closed, from
		// stopping the balls; Save comes before Load so the scene starts from these values.
		GameManager.tutorials[8] = true;
		GameManager.Save();
		Load("pachinko");
		return Find<PachinkoManager>();
	}

	[Fact]
	public void Pachinko_BallsCost75_OneInTheSmashyPocketUnlocksThePrize() {
		PachinkoManager pm = Pachinko(1500);
		int balls = 0;
		// Ball k is tapped at x = -2.6 + 0.27k, so the third lands at -2.06; the cap of 20 is
		// exactly what 1500 coins buy at 75 a ball.
		while (!pm.winbar.activeSelf && balls < 20) { // across the board until one lands in the pocket
			Tap(Px(-2.6f + 0.27f * balls++, 3.5f));
			Host.Run(6);
		}
		Assert.True(pm.winbar.activeSelf);
		// Four balls, for example, leave 1500 - 300 = 1200 on the counter.
		Assert.Equal("" + (1500 - 75 * balls), pm.coins.text);
		Assert.Equal("你已解锁 炸弹!!!", pm.flavor.text);
		Assert.Equal(1, GUIManager.newSmashy);
		// The ball count below still equals the loop's count, so this tap dropped none.
		Tap(Px(0, 3.5f)); // the prize is won: no more balls
		Host.Run(1);
		Assert.Equal(balls, All<PachinkoBall>().Length);
		// Reloading the save shows the unlock and the spent coins were written and the kept prize
		// was cleared to 0.
		GameManager.Load();
		Assert.True(GameManager.unlockedsmashies[1]);
		Assert.Equal(1500 - 75 * balls, GameManager.coins);
		Assert.Equal(0, GameManager.pachinkoSmashy);
		NoErrors();
	}

	// The harmless mistake: a ball asked for with 50 coins.
	[Fact]
	public void Pachinko_TooFewCoinsDropNoBall_AndRetrySaysSo() {
		PachinkoManager pm = Pachinko(50);
		// 50 is below the 75 a ball costs, so the tap drops nothing and no coins are taken.
		Tap(Px(0, 3.5f));
		Host.Run(1);
		Assert.Empty(All<PachinkoBall>());
		Assert.Equal(50, GameManager.coins);
		Press("PachinkoManager/Canvas/Window/Retry");
		Assert.Equal("金币不足", pm.window.GetComponentInChildren<Text>().text);
		Assert.Contains("windowSwitch", pm.window.played);
		NoErrors();
	}

	[Fact]
	public void Pachinko_LastBallMissing_ShowsTheWindowAndFlashesTheCoinButton() {
		PachinkoManager pm = Pachinko(75);
		// 75 coins buy exactly one ball; the Load below shows the save already holds 0.
		Tap(Px(-2.6f, 3.5f));
		Host.Run(1);
		GameManager.Load(); // the spent coins are saved
		Assert.Equal(0, GameManager.coins);
		Assert.Contains("windowSwitch", pm.window.played);
		Host.Run(6);
		Assert.Contains("flash", pm.button.triggers);
		Assert.False(GameManager.unlockedsmashies[1]);
		Assert.False(pm.winbar.activeSelf);
		NoErrors();
	}

	// The prizes drawn on first visits (seeds 0-19) with these smashies unlocked.
	static int[] Prizes(params int[] unlocked) {
		// Each seed gets a fresh first visit: the unlocks are set again, the kept prize is cleared
		// so a new one is drawn, and InitState makes that draw repeat on every run.
		return Enumerable.Range(0, 20).Select(seed => {
			foreach (int s in unlocked)
				GameManager.unlockedsmashies[s] = true;
			GameManager.pachinkoSmashy = 0;
			Random.InitState(seed);
			return Pachinko(0).smashyChoice;
		}).ToArray();
	}

	[Fact]
	public void Pachinko_PrizeIsBombyFirst_ThenALockedOne_RareOnesPastFourSmashies_KeptBetweenVisits() {
		Assert.Equal(1, Pachinko(0).smashyChoice);
		Assert.All(Prizes(0, 1), c => Assert.Contains(c, new[] { 2, 3, 5, 8, 10 }));
		int[] many = Prizes(0, 1, 2, 3, 5);
		Assert.All(many, c => Assert.Contains(c, new[] { 4, 6, 8, 10, 11 }));
		// With five unlocked, at least one of the twenty seeds must draw 4, 6 or 11, none of which
		// is in the two-unlocked list above.
		Assert.Contains(many, c => c == 4 || c == 6 || c == 11);
		Assert.NotNull(GameObject.Find("Pegs5(Clone)")); // the board for five smashies
		// pachinkoSmashy is not cleared before this visit, so it keeps the prize the last seed
		// drew.
		Assert.Equal(many.Last(), Pachinko(0).smashyChoice);
		NoErrors();
	}

	[Fact]
	public void Pachinko_FirstVisitWindowHoldsPlayUntilClosed() {
		// tutorials[8] is left unset here, unlike in the Pachinko helper, so the first-visit
		// window opens.
		GameManager.coins = 100;
		GameManager.Save();
		Load("pachinko", 2.5f);
		Assert.Equal("弹珠机", Txt("TutorialWindow(Clone)/Header"));
		// While the window is open neither this tap nor Back has any effect: no ball falls and the
		// scene stays.
		Tap(Px(-1.9f, 3.5f));
		Press("PachinkoManager/Canvas/Back");
		Assert.Equal("pachinko", Application.loadedLevelName);
		Assert.Empty(All<PachinkoBall>());
		Press("TutorialWindow(Clone)/Close");
		Tap(Px(-1.9f, 3.5f));
		Host.Run(0.5f);
		Assert.Single(All<PachinkoBall>());
		NoErrors();
	}

	// --- bonus level -------------------------------------------------------------------------------

	[Fact]
	public void BonusLevel_TimerFromFirstLaunch_CoinsCounted_BackToMenuOpensNextGroup() {
		for (int l = 0; l < 6; l++) {
			// l 0-3 give 3 each, 4 × 3 = 12; l 4 and 5 stay at 0.
			GameManager.stars[0, l] = l < 4 ? 3 : 0; // 12 stars in levels 1-5 open the bonus
			GameManager.unlockedlevels[0, l] = true;
		}
		GameManager.coins = 10;
		GameManager.Save();
		Load("level_1_90", 2);
		BonusLevel bl = Find<BonusLevel>();
		Assert.Equal("15", bl.timertext.text);
		Launch();
		// Load ran 2 s and the launch 1 s, yet only about a second is gone, so the timer starts at
		// the launch.
		Assert.InRange(float.Parse(bl.timertext.text), 13.5f, 14.5f);
		// A coin in the ball's way.
		Object.Instantiate(CommonPrefabs.Coin, Find<Ball>().transform.position, Quaternion.identity);
		Host.Run(15);
		Assert.Equal("0", bl.timertext.text);
		Assert.Equal("+1 金币", bl.cointext.text);
		Assert.True(LevelManager.instance.end);
		Press("GUI/BonusLevel/BackToMenu");
		Host.Run(0.5f);
		Assert.Equal("menu", Application.loadedLevelName);
		// Ten buttons: the beaten bonus opened the second group of five.
		Assert.Equal(10, All<LevelButton>().Length);
		GameManager.Load();
		Assert.True(GameManager.beatbonuslevel[0, 0]);
		// The starting 10 coins plus the one picked up.
		Assert.Equal(11, GameManager.coins);
		NoErrors();
	}

	[Fact]
	public void BonusLevel_RestartEndsTheBonusInsteadOfLosing() {
		Load("level_1_90", 1);
		BonusLevel bl = Find<BonusLevel>();
		Launch();
		// In an ordinary level Restart leads to the lose screen; here it ends the bonus with the
		// timer at 0 and no coins counted.
		Restart();
		Host.Run(2);
		Assert.Null(GameObject.Find("LoseLevel(Clone)"));
		Assert.True(LevelManager.instance.end);
		Assert.Equal("0", bl.timertext.text);
		Assert.Equal("+0 金币", bl.cointext.text);
		NoErrors();
	}

	// --- bonus wheel -------------------------------------------------------------------------------

	[Fact]
	public void BonusWheel_SwipeSpins_TheStoppedWedgePaysAndTheWinBarFollows() {
		Random.InitState(1);
		Load("bonuswheel");
		bonusWheel w = Find<bonusWheel>();
		Assert.Equal(6, w.transform.childCount);
		for (int i = 0; i < 6; i++) {
			Transform wedge = w.transform.GetChild(i);
			// A 60-degree wedge has 61 rim points, one per degree counting both edges, plus the
			// centre; the theory below checks the same rule as 60 × (k + 1) + 2.
			Assert.Equal(62, wedge.GetComponent<MeshFilter>().mesh.vertices.Length); // centre + 61 rim points
			Assert.Equal("prize " + i, wedge.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		}
		Swipe(200, 640, 200, 900);
		Host.Run(1);
		Assert.True(Mathf.Abs(w.GetComponent<Rigidbody2D>().angularVelocity) > 100);
		Assert.Equal(0, GameManager.coins);
		Host.Run(16);
		// Each wedge spans 60 degrees; the int cast comes before the division, so 130.7 degrees
		// gives 130 / 60 = 2 and a payout of 0.
		int under = (int)w.transform.eulerAngles.z / 60;
		Assert.Equal(new[] { 10, 25, 0, 50, 15, 100 }[under], GameManager.coins);
		Assert.Equal(100, w.confetti.particleCount);
		Assert.True(w.winBar.activeSelf);
		Assert.True(All<AudioSource>().SelectMany(a => a.playedClips).Count(c => w.spinTicks.Contains(c)) > 5);
		NoErrors();
	}

	[Theory]
	[InlineData(30, 0)]
	[InlineData(100, 1)]
	[InlineData(200, 2)]
	[InlineData(359, 2)]
	public void BonusWheel_PointerPicksTheWedgeByItsSize(float z, int expected) {
		Host.LoadScene("bonuswheel");
		bonusWheel w = Find<bonusWheel>();
		int won = -1;
		// Three wedges remain, sized 60, 120 and 180 below, which add up to 360 degrees.
		w.wedges.RemoveRange(3, 3);
		for (int i = 0; i < 3; i++) {
			// A copy per iteration: the lambda would otherwise capture the single loop variable i,
			// which is 3 once the loop ends.
			int n = i;
			w.wedges[i].wedgeSize = 60 * (i + 1); // 0-60, 60-180, 180-360 degrees
			w.wedges[i].prize = new UnityEvent();
			w.wedges[i].prize.AddListener(() => won = n);
		}
		// The edits precede the first Step, and the vertex count below shows the wedges were built
		// from the new sizes.
		Host.Step();
		Transform wedge = w.transform.GetChild(expected);
		// Wedge 1 spans 120 degrees, giving 120 + 2 = 122 vertices.
		Assert.Equal(60 * (expected + 1) + 2, wedge.GetComponent<MeshFilter>().mesh.vertices.Length);
		float mid = new[] { 30f, 120f, 270f }[expected] * Mathf.Deg2Rad; // the icon sits mid-wedge
		// Angles run from +y toward +x, so for wedge 1's middle at 120 degrees the icon sits at x
		// = 1.75 × 0.866 ≈ 1.52 and y = 1.75 × -0.5 = -0.875.
		Assert.Equal(1.75f * Mathf.Sin(mid), wedge.GetChild(0).position.x, 2);
		Assert.Equal(1.75f * Mathf.Cos(mid), wedge.GetChild(0).position.y, 2);
		// Per the data, 30 falls in 0-60, 100 in 60-180, and both 200 and 359 in 180-360.
		w.transform.rotation = Quaternion.Euler(0, 0, z);
		w.choosePrize();
		Assert.Equal(expected, won);
		NoErrors();
	}

	[Fact]
	public void BonusWheel_ShortSwipeDoesNothing_AndOnlyTheFirstSpinPays() {
		Random.InitState(1);
		Load("bonuswheel");
		Rigidbody2D wheel = Find<bonusWheel>().GetComponent<Rigidbody2D>();
		Swipe(200, 640, 201, 641);
		Host.Run(1);
		Assert.Equal(0, wheel.angularVelocity);
		Swipe(200, 640, 200, 900);
		Host.Run(17);
		int paid = GameManager.coins;
		Assert.NotEqual(0, paid);
		// After the first spin has paid, a full swipe neither spins the wheel nor pays again.
		Swipe(200, 640, 200, 900);
		Host.Run(1);
		Assert.True(Mathf.Abs(wheel.angularVelocity) < 0.1f);
		Host.Run(16);
		Assert.Equal(paid, GameManager.coins);
		NoErrors();
	}

	// --- credits -----------------------------------------------------------------------------------

	[Fact]
	public void Credits_ListTheSmashiesWithTheirCredits_BackGoesToWorlds() {
		Load("credits", 3);
		Credits c = Find<Credits>();
		Transform[] kids = Enumerable.Range(0, c.transform.childCount).Select(c.transform.GetChild).ToArray();
		// Each credit text is keyed by its height so it pairs with the smashy model at the same y;
		// two credits at one height would make ToDictionary throw.
		var credits = kids.Where(k => k.name == "CreditName(Clone)").ToDictionary(k => k.localPosition.y, k => k.GetComponent<Text>().text);
		Assert.Equal(13, credits.Count);
		for (int i = 0; i < 13; i++) {
			Transform mesh = c.transform.Find(i.ToString("00") + " " + GameManager.smashies[i] + "(Clone)");
			Assert.Equal(c.smashycredits[i], credits[mesh.localPosition.y]);
		}
		// With the save at its defaults Steve is hidden and the story is empty; the theory below
		// varies both.
		Assert.False(c.steve.activeSelf);
		Assert.Equal("认证", c.text.text);
		Assert.Equal("", c.story.text);
		Press("Credits/Back");
		Host.Step();
		Assert.Equal("worlds", Application.loadedLevelName);
		NoErrors();
	}

	[Theory]
	[InlineData(true, false, "制作人员", "...")]
	[InlineData(false, true, "认证", "你通过了世界4,恭喜你,你做到了.")]
	public void Credits_SteveWhenUnlocked_TheStoryWhenWorldFourIsBeaten(bool steve, bool world4, string heading, string story) {
		GameManager.unlockedsmashies[7] = steve;
		// [3, 29] is world 4's thirtieth level, as the indexes count from 0.
		GameManager.highscores[3, 29] = world4 ? 100 : 0;
		GameManager.Save();
		Load("credits");
		Credits c = Find<Credits>();
		Assert.Equal(steve, c.steve.activeSelf);
		Assert.Equal(heading, c.text.text);
		Assert.Equal(story, c.story.text);
		NoErrors();
	}

	// --- cutscene ----------------------------------------------------------------------------------

	[Fact]
	public void Cutscene_EventsTypeMoveLightAndErupt_ThenTheBossLevel() {
		// The music loaded with the title carries into the cutscene, which silences it and later
		// turns it back on.
		Load("title", 7); // the title's music lives on
		AudioSource music = Music.instance.source;
		// Black here lets the later white check show that the cutscene set the ambient light.
		RenderSettings.ambientLight = Color.black;
		Load("cutscene2", 0.1f);
		CutsceneFunctions cf = Find<CutsceneFunctions>();
		Assert.False(music.isPlaying);
		Assert.Equal(0, music.volume);
		// Load ran 0.1 s, so this reaches 0.65 s: one letter, with one click.
		Host.Run(0.55f); // "type" at 0.6 s, a letter each 0.12 s
		Assert.Equal("很", cf.t.text);
		Assert.Single(cf.source.playedClips);
		Host.Run(1.95f); // 2.6 s: the camera moved at 2.5 s
		Assert.Equal("很久以前...", cf.t.text);
		Assert.True(Camera.main.transform.localPosition == new Vector3(-0.37f, 7.11f, -3.58f));
		Host.Run(1.5f); // 4.1 s
		Assert.Equal(2, cf.flamey.speed);
		Assert.Contains(cf.shutFX, cf.source.playedClips);
		Assert.Equal(Color.red, cf.t.color);
		ParticleSystem lava = GameObject.Find("LavaDie").GetComponent<ParticleSystem>();
		Assert.False(lava.enableEmission);
		Host.Run(3.3f); // 7.4 s: erupting 1.2 s after the shake at 6 s
		Assert.True(lava.enableEmission);
		Assert.Equal("火山要喷发了!", cf.t.text);
		Host.Run(1); // 8.4 s: lights and music on
		Assert.Equal(Color.white, RenderSettings.ambientLight);
		Assert.True(music.isPlaying);
		Assert.Equal(1, music.volume);
		Host.Run(1); // 9.4 s
		Assert.False(lava.enableEmission);
		// At 10.4 s the cutscene has handed over to the boss level.
		Host.Run(1);
		Assert.Equal("level_3_31", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Cutscene_TypingClicksOnLettersNotSpaces_EachLineFaster_UntilTheSpeedResets() {
		Load("cutscene2");
		CutsceneFunctions cf = Find<CutsceneFunctions>();
		cf.GetComponent<Animation>().Stop(); // only the events sent here
		cf.SendMessage("setSpeed", 0.1f);
		cf.SendMessage("type", "a b");
		// At 0.1 s a letter, 0.25 s shows all of "a b", with two clicks since the space makes
		// none.
		Host.Run(0.25f);
		Assert.Equal("a b", cf.t.text);
		Assert.Equal(2, cf.source.playedClips.Count);
		Host.Run(0.1f);
		cf.SendMessage("type", "xyz"); // 0.05 s a letter now
		Host.Run(0.12f);
		Assert.Equal("xyz", cf.t.text);
		Host.Run(0.1f);
		cf.SendMessage("type", "pq"); // 0.025 was too fast: back to 0.12
		Host.Run(0.1f);
		Assert.Equal("p", cf.t.text);
		NoErrors();
	}

	// --- rewarded ads ------------------------------------------------------------------------------

	[Fact]
	public void RewardedAds_WinScreenAdBarPaysFifty_AFailedVideoToasts() {
		Load("title", 7); // MyV4VC configures the ad zones
		Random.InitState(2);
		Win("level_1_4");
		GameObject bar = Bar("AdBar");
		Assert.Equal("看视频获得 50 金币", bar.GetComponentInChildren<Text>().text);
		int coins = GameManager.coins, toasts = Toasts();
		// The argument is the SDK's failure result: it adds one toast and pays nothing.
		GameObject.Find("WinLevel(Clone)").SendMessage("ZjzAddCoins", "adfailed"); // the ad SDK's failure
		Assert.Equal(toasts + 1, Toasts());
		Assert.Equal(coins, GameManager.coins);
		// Invoking onClick directly does what a tap on the bar would.
		bar.GetComponentInChildren<Button>().onClick.Invoke();
		Host.Run(1);
		Assert.Equal(coins + 50, GameManager.coins);
		Assert.True(GameObject.Find("WinLevel(Clone)/Canvas/Main/Treasure").activeSelf);
		NoErrors();
	}

	[Theory]
	[InlineData("level_2_1", true, false, -1000000, true)]   // every level past world 1
	[InlineData("level_1_3", true, false, -1000000, false)]  // none in world 1's first three
	[InlineData("level_1_4", true, true, -1000000, false)]   // once a level
	[InlineData("level_1_4", true, false, 0, false)]         // not within 150 s of the last
	[InlineData("level_1_4", false, false, -1000000, false)] // no zones configured
	public void RewardedAds_AdBarOnlyPastTheFirstLevels_OncePerLevel_NotTooOften(string level, bool zones, bool watched, float lastAd, bool bar) {
		// Without the title scene the ad zones stay unconfigured, the last data row's case.
		if (zones)
			Load("title", 7);
		GameManager.tutorials[2] = true;
		// [0, 3] is level_1_4's entry, the level the "watched" row plays.
		GameManager.watched_ad[0, 3] = watched;
		GameManager.Save();
		// -1000000 puts the last ad far outside any 150 s window; 0 is the row the data marks as
		// too recent.
		EndLevelUI.timeOfLastAd = lastAd;
		Random.InitState(2);
		Win(level);
		Assert.Equal(bar, Bar("AdBar") != null);
		NoErrors();
	}

	[Fact]
	public void RewardedAds_AdColonyVideoOnTheWinScreenPaysThroughTheChest() {
		Load("title", 7);
		GameManager.coins = 30;
		GameManager.Save();
		Random.InitState(2);
		Win("level_1_4");
		int coins = GameManager.coins;
		AdColony.ShowV4VC(false, MyV4VC.getZoneID(0)); // the plug-in reports it watched next frame
		Host.Step();
		Assert.True(GameManager.watched_ad[0, 3]);
		Assert.NotNull(Bar("PachinkoBar")); // 75 coins with the reward: the pachinko bar takes the ad's place
		Host.Run(4);
		// The chest pays the video's 50 coins within four seconds of the watch being reported.
		Assert.Equal(coins + 50, GameManager.coins);
		NoErrors();
	}

	[Fact]
	public void RewardedAds_ReviveVideoRefillsTheHearts_AFailedOneToasts() {
		GameManager.unlockedsmashies[1] = true;
		GameManager.currentSmashy = 1;
		// Smashy 1 starts with no hearts, so the AD button's revive has something to refill.
		GameManager.smashyhearts[1] = 0;
		GameManager.Save();
		Load("level_1_4", 1);
		Press("GUI/ChangeSmashyButton");
		Host.Run(1);
		Press("ChooseSmashy(Clone)/Canvas/AD");
		Host.Run(1);
		Assert.Equal(3, GameManager.smashyhearts[1]);
		Assert.Equal(1, GameManager.smashylove[1]);
		// Emptied again so the failed revive below can be seen to leave them at 0.
		GameManager.smashyhearts[1] = 0;
		int toasts = Toasts();
		GameObject.Find("ChooseSmashy(Clone)").SendMessage("ZjzFuHuoSuccess", "adfail"); // the ad SDK's failure
		Assert.Equal(toasts + 1, Toasts());
		Assert.Equal(0, GameManager.smashyhearts[1]);
		NoErrors();
	}

	// --- replay sharing ----------------------------------------------------------------------------

	[Fact]
	public void Replay_RecordingStartsWithPlay_MetadataAtTheWin_SharedOnRequest() {
		Random.InitState(2);
		Load("level_1_4", 1);
		// Recording does not begin with the level load, only with the launch.
		Assert.False(Everyplay.IsRecording());
		Launch();
		Assert.True(Everyplay.IsRecording());
		Host.Key(KeyCode.Q);
		Host.Run(9);
		EndLevelUI ui = Find<EndLevelUI>();
		Assert.False(Everyplay.IsRecording());
		// Metadata numbers the level and world from 1, 4 and 1, while the save indexes this level
		// as [0, 3].
		Assert.Equal(4, Everyplay.Metadata["level_name"]);
		Assert.Equal(1, Everyplay.Metadata["world"]);
		Assert.Equal(ui.STARS, Everyplay.Metadata["stars"]);
		Assert.Equal(ui.header.text, Everyplay.Metadata["flavor"]);
		Assert.Equal("Flamey", Everyplay.Metadata["smashy"]);
		int shown = Everyplay.SharingModalsShown;
		Press("WinLevel(Clone)/Canvas/Main/Replay");
		Assert.Equal(shown + 1, Everyplay.SharingModalsShown);
		NoErrors();
	}

	[Fact]
	public void Replay_LosingStopsTheRecordingWithoutMetadata() {
		Load("level_1_4", 1);
		Launch();
		// Restart after a launch in an ordinary level ends in a loss, so no metadata is written.
		Restart();
		Host.Run(1);
		Assert.NotNull(GameObject.Find("LoseLevel(Clone)"));
		Assert.False(Everyplay.IsRecording());
		Assert.Empty(Everyplay.Metadata);
		NoErrors();
	}

	[Fact]
	public void Replay_270ClubRecordsFiveSeconds_ThenSharesOnce() {
		Save270Stars();
		Load("worlds", 1); // 270 stars open the club in place of the worlds screen, once
		Settings settings = Find<Settings>();
		Assert.False(settings.everything.activeSelf);
		// The flag is set as soon as the club opens.
		Assert.True(GameManager.FLAGS[5]);
		Assert.True(Everyplay.IsRecording());
		int shown = Everyplay.SharingModalsShown;
		Press("270Club/Share");
		// At 1 + 3 = 4 s the five seconds of recording are not over, so the share is held; by 8 s
		// it has stopped and the modal shows.
		Host.Run(3); // still recording: the share waits
		Assert.True(Everyplay.IsRecording());
		Assert.Equal(shown, Everyplay.SharingModalsShown);
		Host.Run(4);
		Assert.False(Everyplay.IsRecording());
		Assert.Equal(shown + 1, Everyplay.SharingModalsShown);
		// Back hides the club and brings the world screen's contents back.
		Press("270Club/Back");
		Assert.False(settings.twoseventy.activeSelf);
		Assert.True(settings.everything.activeSelf);
		NoErrors();
	}
}
