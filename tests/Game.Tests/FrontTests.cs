using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Boot, title, world select, settings, achievements and level select, and the save and progress
// rules of GameManager they rest on.
public class FrontTests : GameTest {

	// --- helpers ---------------------------------------------------------------------------------

	// The worlds screen; it reads the save in Awake.
	static void Worlds(float seconds = 1) {
		GameManager.Save();
		Load("worlds", seconds);
	}

	// The level select of a world, with the bonus bar's count as the title screen sets it.
	static void Menu(int world) {
		GameManager.currentworld = world;
		GameManager.Save();
		ChooseLevel.StarsForBonus = GameManager.totalStarsInLatestGroup();
		ChooseLevel.newLevels = false;
		Load("menu");
	}

	static Transform Planet(int world) {
		return GameObject.Find("ChooseWorld/Objects").transform.GetChild(world);
	}

	static void Flip(string path) {
		Toggle t = GameObject.Find(path).GetComponent<Toggle>();
		t.isOn = !t.isOn;
		Host.Step();
	}

	// A finger dragged across the screen from x0 to x1 at mid height, then lifted.
	static void Swipe(float x0, float x1) {
		Drag(new Vector2(x0, 640), new Vector2(x1, 640), 8);
		Host.Run(10 / 60f);
	}

	// Everything GameManager saves, one line a field (arrays flattened), for comparing whole games.
	static readonly string[] NotSaved = { "smashies", "smashysort", "reversesort", "update", "loaded", "recentAd" };

	static IEnumerable<FieldInfo> SavedFields() {
		return typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => !f.IsLiteral && !NotSaved.Contains(f.Name));
	}

	static string[] State() {
		return SavedFields().Select(f => {
			object v = f.GetValue(null);
			string s = v is DateTime d ? "" + d.Ticks : v is IEnumerable e ? string.Join(",", e.Cast<object>()) : "" + v;
			return f.Name + "=" + s;
		}).ToArray();
	}

	// Fills every saved field with made-up values that differ from the first run's.
	static void MakeUpGame() {
		int n = 10;
		foreach (FieldInfo f in SavedFields()) {
			object v = f.GetValue(null);
			if (v is Array a) {
				int len = a.Length;
				if (a.GetType().GetElementType() == typeof(bool))
					Buffer.BlockCopy(Enumerable.Range(0, len).Select(k => (byte)(k % 2)).ToArray(), 0, a, 0, len);
				else
					Buffer.BlockCopy(Enumerable.Range(0, len).Select(k => k % 6 + 1).ToArray(), 0, a, 0, len * 4);
			} else if (v is int) {
				f.SetValue(null, n++);
			} else if (v is bool) {
				f.SetValue(null, true);
			} else if (v is DateTime) {
				f.SetValue(null, new DateTime(2021, 5, 6, 7, 8, 9));
			}
		}
	}

	// --- boot ------------------------------------------------------------------------------------

	[Theory]
	[InlineData("PC", false)]
	[InlineData("Google Nexus 5", true)]
	public void Boot_LoadsTheSaveThenTheTitle(string model, bool lightsOff) {
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", model);
		GameManager.fucked = false;
		GameManager.coins = 40;
		GameManager.Save();
		GameManager.Clear();
		GameManager.loaded = false;

		Load("pretitle");

		Assert.Equal("title", Application.loadedLevelName);
		Assert.True(GameManager.loaded);
		Assert.Equal(40, GameManager.coins);
		Assert.Equal(lightsOff, GameManager.fucked);
		Worlds();
		Assert.Equal(!lightsOff, GameObject.Find("LevelStyle/Directional Light").GetComponent<Light>().enabled);
		NoErrors();
	}

	// --- title -----------------------------------------------------------------------------------

	[Theory]
	[InlineData(true, false, false, true)]
	[InlineData(false, true, true, false)]
	public void Title_AppliesTheSettingsConfiguresAdsAndGoesOnToTheWorlds(bool simple, bool sfx, bool music, bool combo) {
		GameManager.settings = new[] { simple, sfx, music, combo };
		AdColony.Configure(null, null);

		Load("title");
		BrickAnimation brick = Find<BrickAnimation>();
		Vector3 full = CommonPrefabs.Brick.transform.localScale;
		Assert.True(brick.transform.localScale.x < full.x);
		Assert.Equal(simple, LevelStyle.simple);
		Assert.Equal(sfx, AudioManager.settingenabled);
		Assert.Equal(combo, AudioManager.comboenabled);
		Assert.Equal(music ? 1f : 0f, Music.instance.source.volume);
		Assert.True(AdColony.IsV4VCAvailable(MyV4VC.getZoneID(0)));

		Host.Run(5.3f);
		Assert.Equal(full, brick.transform.localScale);
		Assert.Equal("title", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("worlds", Application.loadedLevelName);
		NoErrors();
	}

	// --- world select ----------------------------------------------------------------------------

	[Fact]
	public void Worlds_ShowTheCentredPlanetAndSwipeToTheNext() {
		for (int l = 0; l < 30; l++)
			GameManager.highscores[0, l] = 1000;
		GameManager.stars[0, 29] = 3;
		GameManager.unlockedworlds[1] = true;
		Worlds();

		Assert.Equal("砖地", Txt("ChooseWorld/Canvas/Name"));
		Assert.Equal("世界 1", Txt("ChooseWorld/Canvas/Header"));
		Assert.Equal("30,000 分", Txt("ChooseWorld/Canvas/Points"));
		Assert.NotNull(GameObject.Find("ChooseWorld/Canvas/Relay"));
		for (int w = 0; w < GameManager.WORLDS; w++) {
			Transform planet = Planet(w);
			Assert.Equal(w >= 2, planet.Find("locked").gameObject.activeSelf);
			Assert.Equal(w >= 2 ? "greyout" : "planet", planet.GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		}

		Swipe(600, 100);
		Host.Run(3);
		Assert.Equal(1, GameManager.currentworld);
		Assert.Equal("极寒之地", Txt("ChooseWorld/Canvas/Name"));
		Assert.Equal("世界 2", Txt("ChooseWorld/Canvas/Header"));
		Assert.Equal("", Txt("ChooseWorld/Canvas/Points"));
		Assert.Null(GameObject.Find("ChooseWorld/Canvas/Relay"));

		Press("ChooseWorld/Canvas/Play");
		Host.Run(1);
		Assert.Equal("menu", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Worlds_RelayLoadsTheWorldsFirstLevelAndEscapeExits() {
		GameManager.stars[0, 29] = 3;
		Worlds();
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.True(Host.QuitRequested);

		Press("ChooseWorld/Canvas/Relay");
		Host.Run(1.1f);
		Assert.True(LevelManager.RELAY_MODE);
		Assert.Equal("level_1_1", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Worlds_ALockedWorldShowsNoPlayButton() {
		GameManager.currentworld = 2;
		Worlds();
		Assert.Equal("未解锁", Txt("ChooseWorld/Canvas/Name"));
		Assert.Null(GameObject.Find("ChooseWorld/Canvas/Play"));
		Assert.Null(GameObject.Find("ChooseWorld/Canvas/Relay"));
		NoErrors();
	}

	// Beating level 30 of world 1 earns world 2 (the win screen's world bar centres it): greyed at
	// first, after a second its new planet comes in and it whitens; the unlock is saved.
	[Fact]
	public void Worlds_ANewlyEarnedWorldIsUnlockedWithItsAnimation() {
		GameManager.highscores[0, 29] = 1000;
		GameManager.currentworld = 1;
		Worlds(0.5f);
		Assert.Equal("greyout", Planet(1).GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		Assert.Equal("世界 2", Txt("ChooseWorld/Canvas/Header"));

		Host.Run(2);
		Assert.Equal(1, Planet(1).Find("NewPlanet").childCount);
		Assert.Equal(Color.white, Planet(1).GetComponentInChildren<MeshRenderer>().sharedMaterial.color);
		Assert.Equal(0, ChooseWorld.unlock);
		Assert.True(ChooseWorld.able);
		Host.Reset();
		GameManager.Load();
		Assert.True(GameManager.unlockedworlds[1]);
		NoErrors();
	}

	// The floating trophies: with 270 stars the 270 trophy shows even where the scene leaves the
	// all-achievements or the 360 trophy unassigned.
	[Theory]
	[InlineData("allAchievments")]
	[InlineData("Trophy360")]
	public void Worlds_The270TrophyShowsWithATrophyFieldUnassigned(string field) {
		Save270Stars();
		Host.LoadScene("worlds");
		floatingObjects fo = Find<floatingObjects>();
		typeof(floatingObjects).GetField(field).SetValue(fo, null);
		Host.Run(0.5f);
		Assert.True(fo.Trophy270.activeSelf);
		NoErrors();
	}

	// --- settings --------------------------------------------------------------------------------

	[Fact]
	public void Settings_TogglesAreAppliedAndSavedOnOk() {
		Load("title", 5.6f);
		Press("ChooseWorld/Canvas/gear");
		Assert.False(ChooseWorld.able);
		Flip("Settings/SettingsHolder/Graphics Toggle");
		Flip("Settings/SettingsHolder/SFX Toggle");
		Flip("Settings/SettingsHolder/Music Toggle");
		Flip("Settings/SettingsHolder/ComboSFX Toggle");

		Assert.True(LevelStyle.simple);
		Assert.Equal("图形: 低", Txt("Settings/SettingsHolder/Graphics Toggle/Label"));
		Assert.Null(GameObject.Find("Nebula"));
		Assert.False(AudioManager.settingenabled);
		Assert.False(AudioManager.comboenabled);
		Assert.Equal(0f, Music.instance.source.volume);

		Press("Settings/SettingsHolder/OK");
		Assert.True(ChooseWorld.able);
		Host.Reset();
		GameManager.Load();
		Assert.Equal(new[] { true, false, false, false }, GameManager.settings);
		NoErrors();
	}

	// Unlock opens every world, level and smashy; Clear brings back the first run. Both are saved.
	[Fact]
	public void Settings_UnlockAllThenClear() {
		string[] firstRun = State();
		GameManager.coins = 99;
		GameManager.stars[1, 3] = 2;
		Worlds();
		Press("ChooseWorld/Canvas/gear");
		Press("Settings/SettingsHolder/Unlock");
		Host.Step();
		GameManager.Load();
		Assert.All(GameManager.unlockedworlds, Assert.True);
		Assert.All(GameManager.unlockedlevels.Cast<bool>(), Assert.True);
		Assert.All(GameManager.unlockedsmashies, Assert.True);
		Assert.Equal(99, GameManager.coins);

		Press("ChooseWorld/Canvas/gear");
		Press("Settings/SettingsHolder/Clear");
		Host.Step();
		GameManager.Load();
		Assert.Equal(firstRun, State());
		Assert.True(ChooseWorld.able);
		NoErrors();
	}

	[Fact]
	public void Settings_FourteenComboTogglesOpenWorldFour() {
		Worlds();
		Press("ChooseWorld/Canvas/gear");
		for (int i = 0; i < 13; i++)
			Flip("Settings/SettingsHolder/ComboSFX Toggle");
		Assert.False(GameManager.unlockedworlds[3]);
		Flip("Settings/SettingsHolder/ComboSFX Toggle");
		Host.Run(2);
		Assert.Equal(1, Planet(3).Find("NewPlanet").childCount);
		Host.Reset();
		GameManager.Load();
		Assert.True(GameManager.unlockedworlds[3]);
		NoErrors();
	}

	// Restoring finds no purchase (none was ever made); credits leave for their scene.
	[Fact]
	public void Settings_RestoreRestoresNothingAndCreditsLoad() {
		Worlds();
		Settings settings = Find<Settings>();
		settings.restorePurchases();
		Assert.Equal(1, GameManager.howManySmashiesUnlocked());
		Assert.DoesNotContain(true, GameManager.boughtsmashies);

		settings.watchCredits();
		Host.Step();
		Assert.Equal("credits", Application.loadedLevelName);
		Assert.True(ChooseWorld.able);
		NoErrors();
	}

	// --- achievements ----------------------------------------------------------------------------

	// The trophy opens the list: one row an entry, done ones marked, and of each series only the
	// first not yet done (with its progress).
	[Fact]
	public void Achievements_ListShowsRowsWithDoneOnesMarked() {
		GameManager.achievements[0] = -1;
		GameManager.achievements[7] = -1;
		GameManager.achievements[8] = 30;
		Worlds();
		Press("ChooseWorld/Canvas/Trophy");
		Host.Run(0.5f);

		Assert.False(ChooseWorld.able);
		AchievementNode[] rows = UnityEngine.Object.FindObjectsOfType<AchievementNode>();
		Assert.Equal(new[] { 0, 2, 3, 4, 5, 6, 7, 8, 12, 14, 15, 16, 18, 19, 20, 22, 23, 24, 27 }, rows.Select(r => r.index).OrderBy(i => i));
		Assert.Equal(new[] { 0, 7 }, rows.Where(r => r.bg.color == r.cc).Select(r => r.index).OrderBy(i => i));
		Assert.Equal("30/50", rows.Single(r => r.index == 8).requirement.text);
		Press("Settings/Achievements/Close");
		Assert.True(ChooseWorld.able);
		NoErrors();
	}

	// Winning level 3 (the end of the tutorial) is counted in play and completes "幸存者"; the win
	// screen's bar shows it, and tapping the bar pays its 75 coins.
	[Fact]
	public void Achievements_WinScreenBarPaysForOneCompletedInPlay() {
		GameManager.tutorials[2] = true;
		GameManager.Save();
		Load("level_1_3", 1.5f);
		Host.Key(KeyCode.Q);
		Host.Run(10);
		Assert.Equal(1, GameManager.achievements[0]);
		Assert.Equal(15, GameManager.achievements[6]);
		Assert.Equal(GameManager.totalStars(), GameManager.achievements[7]);

		AchievementNode bar = Find<AchievementNode>();
		Assert.Equal("幸存者", bar.name.text);
		Assert.Equal("+75", bar.value.text);
		int coins = GameManager.coins;
		bar.GetComponentInChildren<Button>().onClick.Invoke();
		Host.Run(4);
		Assert.Equal(coins + 75, GameManager.coins);
		Assert.Equal(-1, GameManager.achievements[0]);
		NoErrors();
	}

	// Counts added in play complete an entry on the next Initialize; redeeming it pays its value once.
	[Fact]
	public void Achievements_CountedProgressCompletesAndRedeemsOnce() {
		Achievements.Begin();
		Achievements.addToAchievement(12, 24);
		Achievements.addToAchievementGroup(1, 20);
		Achievements.Initialize();
		Assert.Null(Achievements.showAchievement());

		Achievements.addToAchievement(12, 1);
		Achievements.addToAchievementGroup(1, 5);
		Achievements.Initialize();
		Assert.Equal(7, Achievements.showAchievement().index);
		Assert.Equal(50, Achievements.redeemAchievement());
		Assert.Equal(100, Achievements.redeemAchievement());
		Assert.Equal(0, Achievements.redeemAchievement());
		Achievements.addToAchievement(12, 1);
		Achievements.Initialize();
		Assert.Equal(-1, GameManager.achievements[12]);
		Assert.Null(Achievements.showAchievement());
	}

	// --- level select ----------------------------------------------------------------------------

	[Fact]
	public void LevelSelect_ShowsTheLevelsAndLoadsTheTouchedOne() {
		GameManager.stars[0, 0] = 3;
		GameManager.highscores[0, 0] = 1000;
		GameManager.unlockedlevels[0, 1] = true;
		GameManager.unlockedsmashies[7] = true;
		Menu(0);

		LevelButton[] buttons = UnityEngine.Object.FindObjectsOfType<LevelButton>();
		Assert.Equal(5, buttons.Length);
		LevelButton one = buttons.Single(b => b.levelnum == 1), three = buttons.Single(b => b.levelnum == 3);
		Assert.Equal("1-1", one.text2.text);
		Assert.All(one.stars, s => Assert.Equal(ChooseLevel.yellow, s.color));
		Assert.True(three.locked);
		Assert.Equal("未解锁", three.text2.text);
		Assert.False(three.stars[0].enabled);
		Assert.Equal("3/12", Txt("ChooseLevel/Canvas/Slider/BonusBar/Holder/Stars"));
		// With Steve's skin won, open challenges show their smashy (1-1 Flamey; 1-2's Bomby is locked).
		Assert.Contains(one.transform.Cast<Transform>(), t => t.name.StartsWith("00 Flamey"));
		Assert.DoesNotContain(buttons.Single(b => b.levelnum == 2).transform.Cast<Transform>(), t => t.name.StartsWith("01 Bomby"));

		Press("ChooseLevel/Canvas/Slider/3");
		Host.Run(0.5f);
		Assert.Equal("menu", Application.loadedLevelName);
		Press("ChooseLevel/Canvas/Slider/2");
		Host.Run(0.5f);
		Assert.Equal("level_1_2", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void LevelSelect_BonusBarLoadsTheBonusLevelAndEscapeGoesBack() {
		Menu(1);
		Press("ChooseLevel/Canvas/Slider/BonusBar");
		Host.Run(0.6f);
		Assert.Equal("level_2_90", Application.loadedLevelName);
		Menu(1);
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal("worlds", Application.loadedLevelName);
		NoErrors();
	}

	// Which groups of five show and which group's stars the bonus bar counts: a group opens once
	// the one before has 12 stars and its bonus level is beaten. The title screen's count
	// (totalStarsInLatestGroup) must name the same group.
	[Theory]
	[InlineData(11, false, false, 5, "11/12")]
	[InlineData(12, false, false, 5, "12/12")]
	[InlineData(12, true, false, 10, "2/12")]
	[InlineData(3, true, true, 10, "2/12")]
	public void LevelSelect_GroupsAndBonusBarFollowTheStars(int groupOneStars, bool bonusBeaten, bool levelSixPlayed, int buttons, string bar) {
		for (int l = 0; l < 5; l++)
			GameManager.stars[0, l] = Math.Min(3, Math.Max(0, groupOneStars - 3 * l));
		GameManager.stars[0, 6] = 2;
		GameManager.beatbonuslevel[0, 0] = bonusBeaten;
		GameManager.highscores[0, 5] = levelSixPlayed ? 1 : 0;
		Menu(0);
		Assert.Equal(buttons, UnityEngine.Object.FindObjectsOfType<LevelButton>().Length);
		Assert.Equal(bar, Txt("ChooseLevel/Canvas/Slider/BonusBar/Holder/Stars"));
		Assert.Equal(bar, Math.Min(12, GameManager.totalStarsInLatestGroup()) + "/12");
		NoErrors();
	}

	// World 3 ends in the boss level, open once level 30 is beaten.
	[Theory]
	[InlineData(0, "menu")]
	[InlineData(5000, "level_3_31")]
	public void LevelSelect_World3HasTheBossButton(int level30Score, string touched) {
		GameManager.unlockedworlds[2] = true;
		GameManager.highscores[2, 29] = level30Score;
		Menu(2);
		Press("ChooseLevel/Canvas/Slider/31");
		Host.Run(0.5f);
		Assert.Equal(touched, Application.loadedLevelName);
		NoErrors();
	}

	// --- GameManager -----------------------------------------------------------------------------

	// Every saved field comes back after Save, a restart (the PlayerPrefs file read afresh) and Load.
	[Fact]
	public void Save_KeepsTheWholeGameOverARestart() {
		string[] firstRun = State();
		MakeUpGame();
		string[] made = State();
		Assert.All(made.Zip(firstRun), p => Assert.NotEqual(p.First, p.Second));
		GameManager.Save();
		GameManager.Clear();
		Host.Reset();
		GameManager.Load();
		Assert.Equal(made, State());
	}

	[Fact]
	public void Counts_FollowTheProgress() {
		GameManager.currentworld = 1;
		GameManager.stars[0, 4] = 3;
		GameManager.stars[1, 4] = 1;
		GameManager.stars[1, 5] = 2;
		GameManager.stars[1, 9] = 1;
		GameManager.stars[1, 10] = 3;
		Assert.Equal(10, GameManager.totalStars());
		Assert.Equal(1, GameManager.totalStarsInGroup(0));
		Assert.Equal(3, GameManager.totalStarsInGroup(1));
		Assert.Equal(3, GameManager.totalStarsInGroup(2));

		GameManager.unlockedsmashies[3] = GameManager.unlockedsmashies[7] = true;
		GameManager.smashyhearts[3] = 0;
		GameManager.smashyhearts[4] = 0;
		Assert.Equal(3, GameManager.howManySmashiesUnlocked());
		Assert.Equal(2, GameManager.getSmashiesAlive());
		Assert.Equal(1, GameManager.getSmashiesDead());
		Assert.False(GameManager.areAllSmashiesUnlocked());
		for (int s = 0; s < 13; s++)
			GameManager.unlockedsmashies[s] = s != 7 && s != 9 && s != 12;
		Assert.True(GameManager.areAllSmashiesUnlocked());

		for (int l = 0; l < 4; l++)
			GameManager.highscores[1, l] = 100;
		GameManager.watched_ad[1, 2] = true;
		Assert.Equal(4, GameManager.getLevelsBeat());
		Assert.Equal(25, GameManager.adPressedPct(1));
		Assert.Equal(0, GameManager.adPressedPct(0));
	}

	// A level's challenge is current only while its smashy is unlocked, has fewer than 5 done
	// (negative: done, skin switched off) and no 3 stars on the level; other worlds are untouched.
	[Theory]
	[InlineData(true, 4, 2, true)]
	[InlineData(false, 0, 0, false)]
	[InlineData(true, 5, 0, false)]
	[InlineData(true, -5, 0, false)]
	[InlineData(true, 0, 3, false)]
	public void ConfigureChallenges_MarksOnlyOpenChallenges(bool unlocked, int done, int stars, bool current) {
		GameManager.currentworld = 1;
		GameManager.configureChallenges();
		int s = GameManager.CHALLENGES[1, 6];
		GameManager.unlockedsmashies[s] = unlocked;
		GameManager.activeChallenges[s] = done;
		GameManager.smashystars[s, 1, 6] = stars;
		GameManager.configureChallenges();
		Assert.Equal(current, GameManager.currentChallenges[1, 6]);
		Assert.Equal(-1, GameManager.CHALLENGES[0, 6]);
	}
}
