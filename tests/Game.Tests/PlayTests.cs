using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

// Playing a level, pause/restart/quit, the win and lose screens, the trial character and the
// tutorials, and the trampoline and brick rules they rest on. Level 1-2 (ten trampolines, three
// stars at 8 left, two at 5; fifteen bricks, a gold one straight above the ball) is the usual
// ground: the ball waits at (0, -0.75), the dotted line is at y = -1.5.
public class PlayTests : GameTest {

	// --- helpers ---------------------------------------------------------------------------------

	static GameplayManager GM { get { return GameplayManager.instance; } }
	static LevelManager LM { get { return LevelManager.instance; } }

	// A level with the first three levels' tutorial windows already seen (the save is what the
	// level reads when it wakes), run until its bricks are in.
	static void Play(string level, bool tutorialsSeen = true) {
		for (int i = 0; i < 3; i++)
			GameManager.tutorials[i] |= tutorialsSeen;
		GameManager.Save();
		Load(level, 1);
	}

	// A finger drawn from one world point to another, held `hold` seconds at the end, then lifted.
	static void Draw(float x0, float y0, float x1, float y1, float hold = 0) {
		Drag(Px(x0, y0), Px(x1, y1), 5, lift: false);
		Host.Run(6 / 60f + hold);
		Host.Touch(TouchPhase.Ended, Px(x1, y1));
		Host.Run(2 / 60f);
	}

	// A bounce on the trampoline: steps until one is spent.
	static void Bounce() {
		int left = GM.trampolinesLeft;
		Assert.True(Until(() => GM.trampolinesLeft < left));
	}

	static void HitAll(Ball b) {
		foreach (DestroyBrick d in UnityEngine.Object.FindObjectsOfType<DestroyBrick>())
			d.explode(b, 2);
	}

	// All the bricks broken by the waiting ball, then the win screen run to its end.
	static EndLevelUI Win() {
		HitAll(Find<Ball>());
		Assert.True(Until(() => Find<EndLevelUI>() != null));
		Host.Run(14);
		return Find<EndLevelUI>();
	}

	static void Click(GameObject button, float seconds = 1.5f) {
		button.GetComponent<Button>().onClick.Invoke();
		Host.Run(seconds);
	}

	static bool Played(string clip) {
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(s => s.playedClips.Any(c => c.name == clip));
	}

	static TutorialWindow Window() {
		return Find<TutorialWindow>();
	}

	// --- play a level ----------------------------------------------------------------------------

	[Fact]
	public void PlayALevel_DrawLaunchBounceBreakFallAndWin() {
		Play("level_1_2");
		Ball b = Find<Ball>();
		Assert.True(LM.active);
		Assert.False(LM.start);
		Assert.Equal(0, b.rigid.gravityScale);

		Draw(-1.5f, -3, 1.5f, -3);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Trampoline>());
		Assert.True(LM.start);
		Assert.True(b.rigid.velocity.y > 0);

		Bounce();
		Assert.Equal(9, GM.trampolinesLeft);
		Assert.Equal(1, b.special);        // Flamey's power: on fire
		Assert.NotNull(b.power);           // a centre hit charged the super
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Trampoline>());

		Assert.True(Until(() => GM.bricks < 15));
		Assert.Equal(100, GM.score);
		Assert.Equal("100", GM.scoreText.text);
		Assert.NotNull(GameObject.FindGameObjectWithTag("coin")); // the gold brick's coin

		Bounce();                          // the bottom, with trampolines left
		Assert.Equal(8, GM.trampolinesLeft);
		Assert.False(GameplayManager.ace);

		HitAll(b);
		Assert.True(Until(() => Find<EndLevelUI>() != null));
		Assert.True(LM.end);
		Assert.Null(Find<LoseLevel>());
		NoErrors();
	}

	// --- trampolines -------------------------------------------------------------------------------

	// Centred, off-centre and tilted trampolines under the falling ball: it leaves along the
	// trampoline's normal, the bounce is spent and the combo closed, the ratio tells how near the
	// centre it landed, and only the sweet spot charges the super.
	[Theory]
	[InlineData(-1.5f, -3f, 1.5f, -3f, 1f, true)]
	[InlineData(-2.5f, -3f, 0.5f, -3f, 1 / 3f, false)]
	[InlineData(-1.5f, -3.5f, 1.5f, -2.5f, 0.9f, true)]
	public void Trampoline_SendsTheBallAlongItsNormalAndChargesOnlyOnTheSweetSpot(float x0, float y0, float x1, float y1, float ratio, bool super) {
		Play("level_1_2");
		Ball b = Find<Ball>();
		GM.scoreMultiplier = 2;
		Draw(x0, y0, x1, y1);
		Trampoline t = Find<Trampoline>();
		Vector2 normal = t.transform.up;
		Bounce();
		Assert.Equal(ratio, t.getRatio(), 1);
		Assert.True(Vector2.Dot(b.rigid.velocity.normalized, normal) > 0.99f);
		Assert.Equal(9, GM.trampolinesLeft);
		Assert.Equal(1, GM.scoreMultiplier);
		Assert.Equal(super, b.power != null);
		Host.Step();
		Assert.Null(Find<Trampoline>());
		NoErrors();
	}

	// Harmless mistakes: a line drawn too short, or started above the dotted line, draws nothing,
	// spends nothing and does not launch the ball.
	[Theory]
	[InlineData(-0.2f, -3f, 0.2f, -3f)]
	[InlineData(-1.5f, 0f, 1.5f, 0f)]
	public void Trampoline_TooShortOrAboveTheLine_IsNotDrawn(float x0, float y0, float x1, float y1) {
		Play("level_1_2");
		Draw(x0, y0, x1, y1);
		Host.Run(0.5f);
		Assert.Null(Find<Trampoline>());
		Assert.False(LM.start);
		Assert.Equal(10, GM.trampolinesLeft);
		NoErrors();
	}

	// A line drawn past the longest trampoline jiggles; lifted at once it is cut to the longest and
	// launches, held on it snaps and nothing is launched.
	[Theory]
	[InlineData(0f, true)]
	[InlineData(0.5f, false)]
	public void Trampoline_TooLong_IsCutOrSnaps(float hold, bool kept) {
		Play("level_1_2");
		Draw(-2.8f, -3, 2.8f, -3, hold);
		Trampoline t = Find<Trampoline>();
		Assert.Equal(kept, t != null);
		Assert.Equal(kept, LM.start);
		if (kept)
			Assert.Equal(LineSpawn.maxLength, t.transform.localScale.x);
		NoErrors();
	}

	[Fact]
	public void Trampoline_ReleasedAndUnused_GoesAfterKillspeed() {
		Play("level_1_2");
		Trampoline.killspeed = 0.3f;
		Draw(-1.5f, -3, 1.5f, -3);
		Host.Run(0.4f);
		Assert.Null(Find<Trampoline>());
		Assert.Equal(10, GM.trampolinesLeft);
		NoErrors();
	}

	// --- bricks --------------------------------------------------------------------------------------

	// Hits score with the rising combo (100, 125, ... capped at 300), each brick dies once, a
	// brick that does not count toward the win is left standing when the last one that does ends
	// the level.
	[Fact]
	public void Bricks_ScoreTheComboAndTheLastCountedOneEndsTheLevel() {
		GameManager.tutorials[1] = true;
		GameManager.Save();
		Host.LoadScene("level_1_2");
		GameObject extra = UnityEngine.Object.Instantiate(CommonPrefabs.Brick);
		extra.GetComponent<DestroyBrick>().destroyMe = false;
		Host.Run(1);
		Assert.Equal(15, GM.totalbricks);
		Ball b = Find<Ball>();
		DestroyBrick[] all = UnityEngine.Object.FindObjectsOfType<DestroyBrick>().Where(d => d.destroyMe).ToArray();
		all[0].explode(b, 1);
		all[0].explode(b, 1);
		all[1].explode(b, 0);
		Assert.Equal(225, GM.score);
		Assert.Equal(2, GM.bricksDestroyed);
		for (int i = 2; i < all.Length - 1; i++)
			all[i].explode(b, 1);
		Assert.Equal(100 + 125 + 150 + 175 + 200 + 225 + 250 + 275 + 6 * 300, GM.score);
		Assert.False(LM.end);
		all[all.Length - 1].explode(b, 1);
		Assert.True(LM.end);
		Host.Step();
		Assert.NotNull(extra);
		Assert.Equal(15, GM.bricksDestroyed);
		NoErrors();
	}

	// A gold brick's coin, caught by the ball, is counted and shown.
	[Fact]
	public void Bricks_GoldCoinCaughtByTheBallIsCounted() {
		Play("level_1_2");
		Ball b = Find<Ball>();
		UnityEngine.Object.FindObjectsOfType<DestroyBrick>().First(d => d.kind == 3).explode(b, 1);
		GameObject coin = GameObject.FindGameObjectWithTag("coin");
		coin.GetComponent<Rigidbody2D>().isKinematic = true;
		coin.transform.position = b.transform.position;
		Host.Run(0.1f);
		Assert.Null(GameObject.FindGameObjectWithTag("coin"));
		Assert.Equal(1, GameManager.coins);
		Assert.Equal("1", GUIManager.instance.coin.text);
		NoErrors();
	}

	// Coins taken through the level's GUI go by the count given, and the counter shows the rest.
	[Fact]
	public void Coins_SubtractedByTheCountGiven() {
		GameManager.coins = 100;
		Play("level_1_2");
		GUIManager.instance.subtractCoin(25);
		Assert.Equal(75, GameManager.coins);
		Assert.Equal("75", GUIManager.instance.coin.text);
		NoErrors();
	}

	// The ace survives bounces before the first brick and bounces that broke one; a bounce that
	// broke nothing after that loses it.
	[Fact]
	public void Ace_LostByABounceThatBrokeNothing() {
		Play("level_1_2");
		Ball b = Find<Ball>();
		GM.combo(b);
		Find<DestroyBrick>().explode(b, 1);
		GM.combo(b);
		Assert.True(GameplayManager.ace);
		GM.combo(b);
		Assert.False(GameplayManager.ace);
	}

	// --- falling and losing ----------------------------------------------------------------------

	// The last bounce spent, the ball falls to the bottom and is lost: the lose screen shows, the
	// try is counted (level open, no star yet), the reason logged, and its buttons lead on.
	[Theory]
	[InlineData("Next", "level_1_3")]
	[InlineData("Menu", "menu")]
	[InlineData("Restart", "level_1_2")]
	public void LoseScreen_LastBallLost_CountsTheTryAndLeadsOn(string button, string scene) {
		GameManager.unlockedlevels[0, 1] = true;
		Play("level_1_2");
		GM.trampolinesLeft = 1;
		Draw(-1.5f, -3, 1.5f, -3);
		Bounce();
		Assert.True(Until(() => Find<LoseLevel>() != null, 6));
		LoseLevel lose = Find<LoseLevel>();
		Assert.Contains("endlevel", lose.GetComponent<Animator>().triggers);
		Assert.Equal(1, EndLevelUI.tries);
		Assert.Contains(Analytics.events, e => e.Key == "LvlLoss" && (string)e.Value["DeathCause"] == "NoTramps");
		Host.Run(1);
		Assert.True(Played("dead"));
		Click(lose.transform.Find("Canvas/" + button).gameObject);
		Assert.Equal(scene, Application.loadedLevelName);
		NoErrors();
	}

	// Dunkey with no death sounds of his own loses a part as any smashy loses its ball.
	[Fact]
	public void LoseScreen_DunkeyWithoutDeathSoundsLosesAPart() {
		GameManager.currentSmashy = 12;
		Play("level_1_2");
		foreach (SmashyDunky d in UnityEngine.Object.FindObjectsOfType<SmashyDunky>())
			d.deathFX = new AudioClip[0];
		int balls = LM.balls;
		GM.trampolinesLeft = 1;
		Draw(-1.5f, -3, 1.5f, -3);
		Bounce();
		Assert.True(Until(() => LM.balls < balls, 6));
		NoErrors();
	}

	// A level already starred counts no try; in a relay the lost smashy is marked dead and the
	// lose screen's buttons are tinted.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LoseScreen_TriesOnlyWithoutAStar_RelayMarksTheSmashyDead(bool relay) {
		GameManager.unlockedlevels[0, 1] = true;
		GameManager.stars[0, 1] = 1;
		LevelManager.RELAY_MODE = relay;
		Play("level_1_2");
		LM.loseBall();
		Host.Step();
		Assert.Equal(0, EndLevelUI.tries);
		Assert.Equal(relay, LevelManager.RELAY_DEAD[0]);
		Assert.Equal(relay ? Color.blue : Color.white, Find<LoseLevel>().GetComponent<NextBar>().menubutton.color);
		NoErrors();
	}

	// --- pause, restart, quit --------------------------------------------------------------------

	[Fact]
	public void Pause_StopsTimeAndResumes() {
		Play("level_1_2");
		Draw(-1.5f, -3, 1.5f, -3);
		Ball b = Find<Ball>();
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.False(LM.active);
		Assert.True(GUIManager.instance.pausewindow.activeSelf);
		Vector3 at = b.transform.position;
		Host.Run(0.5f);
		Assert.Equal(at, b.transform.position);

		Press("GUI/PauseWindow/Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(LM.active);
		Assert.False(GUIManager.instance.pausewindow.activeSelf);
		Host.Run(0.2f);
		Assert.NotEqual(at, b.transform.position);
		NoErrors();
	}

	[Fact]
	public void PauseRestart_LosesTheLevel() {
		Play("level_1_2");
		Draw(-1.5f, -3, 1.5f, -3);
		GUIManager.instance.pause.isOn = true;
		Press("GUI/PauseWindow/Restart");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find<LoseLevel>());
		Assert.Null(Find<Trampoline>());
		Assert.Contains(Analytics.events, e => e.Key == "LvlLoss" && (string)e.Value["DeathCause"] == "Reset");
		NoErrors();
	}

	// The pause window's menu button, or Escape before the launch, return to the level select.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Menu_ReturnsToLevelSelect(bool launched) {
		Play("level_1_2");
		if (launched) {
			Draw(-1.5f, -3, 1.5f, -3);
			GUIManager.instance.pause.isOn = true;
			Press("GUI/PauseWindow/Menu");
		} else {
			Host.Key(KeyCode.Escape);
			Host.Run(0.1f);
		}
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("menu", Application.loadedLevelName);
		NoErrors();
	}

	// While a window keeps the level waiting, the menu button does nothing.
	[Fact]
	public void Menu_WhileATutorialWindowIsOpen_StaysInTheLevel() {
		Play("level_1_1", false);
		Host.Run(2);
		GUIManager.instance.menu();
		Host.Step();
		Assert.Equal("level_1_1", Application.loadedLevelName);
		NoErrors();
	}

	// --- win screen ------------------------------------------------------------------------------

	// All fifteen bricks in one combo (3600), ten trampolines left (375 each) and the ace (751):
	// the points count up to 8101, three stars, and the save keeps them and opens the next level.
	[Fact]
	public void WinScreen_CountsPointsAwardsStarsAndSaves() {
		Play("level_1_2");
		HitAll(Find<Ball>());
		Assert.True(Until(() => Find<EndLevelUI>() != null));
		EndLevelUI ui = Find<EndLevelUI>();
		HashSet<string> shown = new HashSet<string>();
		for (int i = 0; i < 14 * 60; i++) {
			Host.Step();
			shown.Add(ui.MYmath.text);
		}
		Assert.True(shown.Count > 10);
		Assert.Equal("8101", ui.MYmath.text);
		Assert.Equal(3, ui.STARS);
		Assert.All(ui.stars, s => Assert.Contains("start", s.triggers));
		Assert.True(ui.ace.transform.parent.gameObject.activeSelf);
		Assert.False(ui.clutch.transform.parent.gameObject.activeSelf);
		Assert.Contains(ui.header.text, ui.smash3);
		Assert.Contains("popup", ui.nextBar.GetComponent<Animator>().triggers);
		Assert.Equal(0, EndLevelUI.tries);

		GameManager.Load();
		Assert.Equal(8101, GameManager.highscores[0, 1]);
		Assert.Equal(3, GameManager.stars[0, 1]);
		Assert.True(GameManager.unlockedlevels[0, 2]);
		NoErrors();
	}

	// A win below the level's highscore keeps the highscore.
	[Fact]
	public void WinScreen_ALowerScoreKeepsTheHighscore() {
		GameManager.highscores[0, 1] = 9000;
		Play("level_1_2");
		Win();
		GameManager.Load();
		Assert.Equal(9000, GameManager.highscores[0, 1]);
		NoErrors();
	}

	// No trampoline left at the win gives the clutch bonus (two trampolines' worth) and no ace.
	[Fact]
	public void WinScreen_NoTrampolinesLeft_ClutchBonusWithoutAce() {
		Play("level_1_2");
		GM.trampolinesLeft = 0;
		GameplayManager.ace = false;
		EndLevelUI ui = Win();
		Assert.Equal("CLUTCH +750", ui.clutch.text);
		Assert.True(ui.clutch.transform.parent.gameObject.activeSelf);
		Assert.False(ui.ace.transform.parent.gameObject.activeSelf);
		Assert.Equal("4350", ui.MYmath.text);
		Assert.Equal(2, ui.STARS);
		NoErrors();
	}

	[Theory]
	[InlineData("Next", "level_1_3")]
	[InlineData("Menu", "menu")]
	[InlineData("Restart", "level_1_2")]
	public void WinScreen_Buttons(string button, string scene) {
		Play("level_1_2");
		EndLevelUI ui = Win();
		Click(ui.nextBar.transform.Find(button).gameObject);
		Assert.Equal(scene, Application.loadedLevelName);
		NoErrors();
	}

	// The bars under the points: pachinko with 75 coins, a heart when the love is full, a
	// challenge done with three stars by the level's challenge smashy (the level select gives
	// level 1-2 Bomby).
	[Theory]
	[InlineData("PachinkoBar")]
	[InlineData("HeartBar")]
	[InlineData("ChallengeBar")]
	public void WinScreen_Bars(string bar) {
		if (bar == "PachinkoBar")
			GameManager.coins = 100;
		if (bar == "HeartBar") {
			GameManager.unlockedsmashies[2] = true;
			GameManager.currentSmashy = 2;
			GameManager.smashylove[2] = 25;
		}
		if (bar == "ChallengeBar") {
			GameManager.unlockedsmashies[7] = GameManager.unlockedsmashies[1] = true;
			GameManager.currentSmashy = 1;
		}
		Play("menu");
		Load("level_1_2", 1);
		Win();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Animator>(), a => a.name.EndsWith("Bar(Clone)"));
		Assert.Contains("popup", GameObject.Find(bar + "(Clone)").GetComponent<Animator>().triggers);
		if (bar == "ChallengeBar")
			Assert.Equal(1, GameManager.activeChallenges[1]);
		NoErrors();
	}

	// The next level is not always the following one: a world's last level opens the next world
	// (its bar shows) and goes to the worlds; a fifth level with its bonus not yet beaten goes to
	// the level select; world 3's last level plays the cutscene first.
	[Theory]
	[InlineData(1, 30, "worlds")]
	[InlineData(1, 5, "menu")]
	[InlineData(3, 30, "cutscene2")]
	public void WinScreen_Next_FollowsTheWorld(int world, int level, string scene) {
		Play("level_" + world + "_" + level);
		EndLevelUI ui = Win();
		Assert.Equal(world == 1 && level == 30, GameManager.unlockedworlds[1]);
		Assert.Equal(world == 1 && level == 30, GameObject.Find("WorldBar(Clone)") != null);
		Click(ui.nextBar.transform.Find("Next").gameObject);
		Assert.Equal(scene, Application.loadedLevelName);
		NoErrors();
	}

	// --- trial character -------------------------------------------------------------------------

	// A level from 1-7 on, started at a time whose seed draws the 1-in-50 chance, lends a locked
	// smashy; the win screen's trial bar gives back the one chosen before.
	[Fact]
	public void Trial_LendsALockedSmashyAndTheWinGivesItBack() {
		Host.Run(35, 1);                                 // Random.seed = (int)Time.time = 35
		Play("level_1_7");
		Assert.False(LM.active);
		Host.Run(2);
		Assert.NotNull(Window());
		int lent = GameManager.trialSmashy;
		Assert.True(lent > 0 && !GameManager.unlockedsmashies[lent]);
		Assert.Equal(lent, GameManager.currentSmashy);
		Assert.Equal(0, GameManager.previousSmashy);
		Assert.StartsWith("Smashy_" + GameManager.smashies[lent], Find<Ball>().transform.root.name);

		Click(Window().transform.Find("Close").gameObject, 0.1f);
		Assert.True(LM.active);
		Win();
		// Buying the lent one: billing answers unpaid, the video is counted, the smashy stays.
		Click(GameObject.Find("TrialBar(Clone)").transform.Find("Button").gameObject, 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("zjzskinvideotimes"));
		Assert.Equal(0, GameManager.currentSmashy);
		GameManager.Load();
		Assert.Equal(0, GameManager.trialSmashy);
		Assert.Equal(0, GameManager.currentSmashy);
		NoErrors();
	}

	// The lending chance is 1 in 50, 1 in 15 after a lost try: the same seed lends only after a loss.
	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void Trial_MoreLikelyAfterALoss(int tries, bool lent) {
		Host.Run(14, 1);                                 // seed 14: 1-in-15 hits, 1-in-50 misses
		EndLevelUI.tries = tries;
		Play("level_1_7");
		Host.Run(2);
		Assert.Equal(lent, GameManager.trialSmashy > 0);
		Assert.Equal(lent, Window() != null);
		Assert.Equal(!lent, LM.active);
		NoErrors();
	}

	// --- tutorials -------------------------------------------------------------------------------

	// Levels 1-1 to 1-3 and the pachinko machine show their window the first time only; closing it
	// is saved and lets the level start.
	[Theory]
	[InlineData("level_1_1", 0, "欢迎!")]
	[InlineData("level_1_3", 2, "省着用!")]
	[InlineData("pachinko", 8, "弹珠机")]
	public void Tutorial_WindowShowsOnceAndClosingIsSaved(string scene, int tutorial, string header) {
		Play(scene, false);
		Host.Run(2.5f);
		TutorialWindow w = Window();
		Assert.Equal(header, w.header.text);
		Assert.True(GUIManager.smashymenu);
		if (LM != null)
			Assert.False(LM.active);
		Click(w.transform.Find("Close").gameObject, 0.1f);
		Assert.Null(Window());
		if (LM != null)
			Assert.True(LM.active);
		GameManager.Load();
		Assert.True(GameManager.tutorials[tutorial]);
		Load(scene, 3.5f);
		Assert.Null(Window());
		NoErrors();
	}

	// Level 1-2's centre-bounce hint follows the trampoline and ticks a centre bounce, crosses an
	// off-centre one.
	[Theory]
	[InlineData(-1.5f, 1.5f, "check", "good")]
	[InlineData(-2.5f, 0.5f, "x", "bad")]
	public void Tutorial_CentreBounce_CheckOrCross(float x0, float x1, string sprite, string sound) {
		Play("level_1_2");
		MiddleBounceTutorial hint = Find<MiddleBounceTutorial>();
		Draw(x0, -3, x1, -3);
		Assert.Equal("arrow", hint.sprite.sprite.name);
		Bounce();
		Host.Step();
		Assert.Equal(sprite, hint.sprite.sprite.name);
		Assert.True(Played(sound));
		NoErrors();
	}

	// A smashy with a tap shot shows the tap hint on its first bounce ever; a tap removes it.
	[Fact]
	public void Tutorial_FirstTapHintOncePerSmashy() {
		GameManager.unlockedsmashies[3] = true;
		GameManager.currentSmashy = 3;
		Play("level_1_2");
		Draw(-1.5f, -3, 1.5f, -3);
		Bounce();
		Host.Step();
		Assert.NotNull(GameObject.Find("TutorialTap(Clone)"));
		Assert.True(GameManager.tutorials[3]);
		Host.Touch(TouchPhase.Began, new Vector2(360, 1000));
		Host.Touch(TouchPhase.Ended, new Vector2(360, 1000));
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("TutorialTap(Clone)"));
		NoErrors();
	}

	// From the character menu: choosing the smashy just won shows its window; Dunkey's button
	// shows Dunkey's.
	[Theory]
	[InlineData(false, "新伙伴!")]
	[InlineData(true, "驴")]
	public void Tutorial_NewSmashyAndDunkeyWindows(bool dunkey, string header) {
		GameManager.unlockedsmashies[2] = true;
		GameManager.currentSmashy = 2;
		GUIManager.newSmashy = 2;
		Play("level_1_2");
		Assert.Contains("flash", GUIManager.instance.chooseSmashyButton.GetComponent<Animator>().triggers);
		Press("GUI/ChangeSmashyButton");
		ChooseSmashy cs = Find<ChooseSmashy>();
		Click(dunkey ? cs.sharebutton : cs.button, 2);
		TutorialWindow w = Window();
		Assert.Equal(header, w.header.text);
		if (!dunkey) {
			Assert.Contains("Puffy", w.body.text);
			Assert.Equal(0, GUIManager.newSmashy);
		}
		NoErrors();
	}
}
