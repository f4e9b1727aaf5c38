/*
 * The save and progress state every scene reads. Clear sets the first-run values, Load reads each
 * field from PlayerPrefs over them (and sets loaded), Save writes them back. Arrays keep one key
 * per element: the field's name (lower case, no "_") and its indices, e.g. "stars2_14" is world 3
 * level 15. Worlds, levels and smashies count from 0, smashies in the order of smashies. update is
 * set when the save was written by an older version and stays set until the worlds screen clears it.
 */
using System;
using UnityEngine;

public static class GameManager {

	public const int WORLDS = 4;
	public const int LEVELS = 31; // 30 a world; index 30 is the boss level level_3_31
	const int VERSION = 1;        // of the save; raise it when an update has news to show

	public static string[] smashies = { "Flamey", "Bomby", "Puffy", "Shotty", "Zip Zappy", "Cacty", "Spidey", "Steve", "Bunny", "Greedy", "Spooky", "Bully", "Dunkey" };
	// Place of each smashy in the ChooseSmashy carousel, and the smashy at each place: Steve sits at 11.
	public static int[] smashysort = { 0, 1, 2, 3, 4, 5, 6, 11, 7, 8, 9, 10, 12 };
	public static int[] reversesort = { 0, 1, 2, 3, 4, 5, 6, 8, 9, 10, 11, 7, 12 };
	// Smashies that levels are given as challenges, in turn; Steve's skin comes with 270 stars instead.
	static int[] challengers = { 0, 1, 2, 3, 4, 5, 6, 8, 9, 10, 11, 12 };

	// [world, level]
	public static int[,] highscores;
	public static int[,] stars;
	public static bool[,] unlockedlevels;
	public static bool[,] watched_ad;
	public static int[,] CHALLENGES;          // the level's challenge smashy, -1 none
	public static bool[,] currentChallenges;  // its challenge can still be done
	// [smashy, world, level]
	public static int[,,] smashystars;
	// [world, group of five levels]; group 6 is the boss level alone and has no bonus level
	public static bool[,] beatbonuslevel;
	// [world]
	public static int[] currentlevel;
	public static bool[] unlockedworlds;

	// [smashy]
	public static bool[] unlockedsmashies;
	public static bool[] boughtsmashies;
	public static int[] smashyhearts;
	public static int[] smashyMAXhearts;
	public static int[] smashylove;
	public static int[] activeChallenges;     // challenges done; negative while its skin is switched off

	public static bool[] settings;            // simple graphics, sound effects, music, combo sounds
	public static bool[] tutorials;
	public static bool[] FLAGS;
	public static int[] achievements;         // count by Cheevo index, -1 once redeemed

	public static int coins;
	public static int currentworld;
	public static int currentSmashy;
	public static int previousSmashy;
	public static int trialSmashy;
	public static int pachinkoSmashy;
	public static DateTime revive_timer;      // Convert.ToDateTime(null) while not running

	public static bool update;
	public static bool loaded;
	public static bool fucked;

	public static float recentAd;             // Time.time of the last ad; this run only, not saved
	public static int adAccumulator;
	public static int last_ad;
	public static int coinsSpentOnPachinko;

	static GameManager()
	{
		Clear();
	}

	// Back to the first run: world 1 and Flamey open, 3 hearts each, settings on but simple graphics
	// off. update, loaded, fucked (the device's) and recentAd are left as they are.
	public static void Clear()
	{
		highscores = new int[WORLDS, LEVELS];
		stars = new int[WORLDS, LEVELS];
		unlockedlevels = new bool[WORLDS, LEVELS];
		watched_ad = new bool[WORLDS, LEVELS];
		CHALLENGES = new int[WORLDS, LEVELS];
		currentChallenges = new bool[WORLDS, LEVELS];
		smashystars = new int[smashies.Length, WORLDS, LEVELS];
		beatbonuslevel = new bool[WORLDS, LEVELS / 5 + 1];
		currentlevel = new int[WORLDS];
		unlockedworlds = new bool[WORLDS];

		unlockedsmashies = new bool[smashies.Length];
		boughtsmashies = new bool[smashies.Length];
		smashyhearts = new int[smashies.Length];
		smashyMAXhearts = new int[smashies.Length];
		smashylove = new int[smashies.Length];
		activeChallenges = new int[smashies.Length];

		settings = new bool[] { false, true, true, true };
		tutorials = new bool[smashies.Length];
		FLAGS = new bool[6];
		achievements = new int[28];

		for (int w = 0; w < WORLDS; w++)
		{
			for (int l = 0; l < LEVELS; l++)
			{
				CHALLENGES[w, l] = -1;
			}
		}
		for (int s = 0; s < smashies.Length; s++)
		{
			smashyhearts[s] = 3;
			smashyMAXhearts[s] = 3;
		}
		unlockedworlds[0] = true;
		unlockedsmashies[0] = true;

		coins = 0;
		currentworld = 0;
		currentSmashy = 0;
		previousSmashy = 0;
		trialSmashy = 0;
		pachinkoSmashy = 0;
		revive_timer = Convert.ToDateTime(null);
		adAccumulator = 0;
		last_ad = 0;
		coinsSpentOnPachinko = 0;
	}

	public static void Load()
	{
		Clear();
		if (PlayerPrefs.GetInt("version", VERSION) < VERSION)
		{
			update = true;
		}
		keepAll(false);
		loaded = true;
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("version", VERSION);
		keepAll(true);
		PlayerPrefs.Save(); // to disk now: a phone may end the game without it quitting
	}

	// Every saved field under its key: written when saving, else read over its current value.
	static bool saving;

	static void keepAll(bool save)
	{
		saving = save;
		coins = keep("coins", coins);
		currentworld = keep("currentworld", currentworld);
		currentSmashy = keep("currentsmashy", currentSmashy);
		previousSmashy = keep("previoussmashy", previousSmashy);
		trialSmashy = keep("trialsmashy", trialSmashy);
		pachinkoSmashy = keep("pachinkosmashy", pachinkoSmashy);
		revive_timer = new DateTime(long.Parse(keep("revivetimer", "" + revive_timer.Ticks)));
		fucked = keep("fucked", fucked);
		adAccumulator = keep("adaccumulator", adAccumulator);
		last_ad = keep("lastad", last_ad);
		coinsSpentOnPachinko = keep("coinsspentonpachinko", coinsSpentOnPachinko);

		for (int w = 0; w < WORLDS; w++)
		{
			currentlevel[w] = keep("currentlevel" + w, currentlevel[w]);
			unlockedworlds[w] = keep("unlockedworlds" + w, unlockedworlds[w]);
			for (int l = 0; l < LEVELS; l++)
			{
				string wl = w + "_" + l;
				highscores[w, l] = keep("highscores" + wl, highscores[w, l]);
				stars[w, l] = keep("stars" + wl, stars[w, l]);
				unlockedlevels[w, l] = keep("unlockedlevels" + wl, unlockedlevels[w, l]);
				watched_ad[w, l] = keep("watchedad" + wl, watched_ad[w, l]);
				CHALLENGES[w, l] = keep("challenges" + wl, CHALLENGES[w, l]);
				currentChallenges[w, l] = keep("currentchallenges" + wl, currentChallenges[w, l]);
				for (int s = 0; s < smashies.Length; s++)
				{
					smashystars[s, w, l] = keep("smashystars" + s + "_" + wl, smashystars[s, w, l]);
				}
			}
			for (int g = 0; g < beatbonuslevel.GetLength(1); g++)
			{
				beatbonuslevel[w, g] = keep("beatbonuslevel" + w + "_" + g, beatbonuslevel[w, g]);
			}
		}
		for (int s = 0; s < smashies.Length; s++)
		{
			unlockedsmashies[s] = keep("unlockedsmashies" + s, unlockedsmashies[s]);
			boughtsmashies[s] = keep("boughtsmashies" + s, boughtsmashies[s]);
			smashyhearts[s] = keep("smashyhearts" + s, smashyhearts[s]);
			smashyMAXhearts[s] = keep("smashymaxhearts" + s, smashyMAXhearts[s]);
			smashylove[s] = keep("smashylove" + s, smashylove[s]);
			activeChallenges[s] = keep("activechallenges" + s, activeChallenges[s]);
		}
		for (int i = 0; i < settings.Length; i++)
		{
			settings[i] = keep("settings" + i, settings[i]);
		}
		for (int i = 0; i < tutorials.Length; i++)
		{
			tutorials[i] = keep("tutorials" + i, tutorials[i]);
		}
		for (int i = 0; i < FLAGS.Length; i++)
		{
			FLAGS[i] = keep("flags" + i, FLAGS[i]);
		}
		for (int i = 0; i < achievements.Length; i++)
		{
			achievements[i] = keep("achievements" + i, achievements[i]);
		}
	}

	static int keep(string key, int value)
	{
		if (saving)
		{
			PlayerPrefs.SetInt(key, value);
			return value;
		}
		return PlayerPrefs.GetInt(key, value);
	}

	static bool keep(string key, bool value)
	{
		return keep(key, value ? 1 : 0) == 1;
	}

	static string keep(string key, string value)
	{
		if (saving)
		{
			PlayerPrefs.SetString(key, value);
			return value;
		}
		return PlayerPrefs.GetString(key, value);
	}

	public static void unlockAll()
	{
		for (int w = 0; w < WORLDS; w++)
		{
			unlockedworlds[w] = true;
			for (int l = 0; l < LEVELS; l++)
			{
				unlockedlevels[w, l] = true;
			}
		}
		for (int s = 0; s < smashies.Length; s++)
		{
			unlockedsmashies[s] = true;
		}
	}

	// Gives every level of the current world its challenge smashy, and marks the challenge current
	// while that smashy is unlocked, has fewer than 5 done and has no 3 stars on the level yet.
	public static void configureChallenges()
	{
		for (int l = 0; l < LEVELS - 1; l++)
		{
			int smashy = challengers[(currentworld * (LEVELS - 1) + l) % challengers.Length];
			CHALLENGES[currentworld, l] = smashy;
			currentChallenges[currentworld, l] = unlockedsmashies[smashy] && Mathf.Abs(activeChallenges[smashy]) < 5 && smashystars[smashy, currentworld, l] < 3;
		}
		Save();
	}

	public static int totalStars()
	{
		int total = 0;
		for (int w = 0; w < WORLDS; w++)
		{
			for (int l = 0; l < LEVELS; l++)
			{
				total += stars[w, l];
			}
		}
		return total;
	}

	// Levels group*5 to group*5+4 of the current world (group 6 holds only the boss level).
	public static int totalStarsInGroup(int group)
	{
		int total = 0;
		for (int l = group * 5; l < group * 5 + 5 && l < LEVELS; l++)
		{
			total += stars[currentworld, l];
		}
		return total;
	}

	// The group whose bonus bar the level select fills, found as ChooseLevel finds it: the first
	// group with fewer than 12 stars and the next group not yet played, or the one before it while
	// that one's bonus level is unbeaten.
	public static int totalStarsInLatestGroup()
	{
		int group = 0;
		while (group < 5 && (totalStarsInGroup(group) >= 12 || highscores[currentworld, (group + 1) * 5] > 0))
		{
			group++;
		}
		if (group > 0 && !beatbonuslevel[currentworld, group - 1])
		{
			group--;
		}
		return totalStarsInGroup(group);
	}

	public static int howManySmashiesUnlocked()
	{
		int count = 0;
		for (int s = 0; s < smashies.Length; s++)
		{
			if (unlockedsmashies[s])
			{
				count++;
			}
		}
		return count;
	}

	public static int totalSmashies()
	{
		return howManySmashiesUnlocked();
	}

	// All that the pachinko and the trial offers can give are unlocked (they never give Steve,
	// Greedy or Dunkey).
	public static bool areAllSmashiesUnlocked()
	{
		for (int s = 1; s < smashies.Length; s++)
		{
			if (!unlockedsmashies[s] && !smashies[s].Equals("Steve") && !smashies[s].Equals("Greedy") && !smashies[s].Equals("Dunkey"))
			{
				return false;
			}
		}
		return true;
	}

	public static int getSmashiesAlive()
	{
		int count = 0;
		for (int s = 0; s < smashies.Length; s++)
		{
			if (unlockedsmashies[s] && smashyhearts[s] > 0)
			{
				count++;
			}
		}
		return count;
	}

	public static int getSmashiesDead()
	{
		return howManySmashiesUnlocked() - getSmashiesAlive();
	}

	public static void refreshAllHearts()
	{
		for (int s = 0; s < smashies.Length; s++)
		{
			smashyhearts[s] = smashyMAXhearts[s];
		}
	}

	public static void addLove(int love)
	{
		smashylove[currentSmashy] += love;
	}

	public static void addCoin()
	{
		coins++;
	}

	public static void addCoin(int n)
	{
		coins += n;
	}

	public static void addCoins(int n)
	{
		coins += n;
		Save();
	}

	public static void subtractCoin()
	{
		coins--;
	}

	public static int getLevelsBeat()
	{
		int count = 0;
		for (int w = 0; w < WORLDS; w++)
		{
			for (int l = 0; l < LEVELS; l++)
			{
				if (highscores[w, l] > 0)
				{
					count++;
				}
			}
		}
		return count;
	}

	public static int levelsSinceAd()
	{
		return last_ad;
	}

	// Percent of the world's beaten levels where an ad was watched.
	public static int adPressedPct(int world)
	{
		int beat = 0;
		int watched = 0;
		for (int l = 0; l < LEVELS; l++)
		{
			if (highscores[world, l] > 0)
			{
				beat++;
			}
			if (watched_ad[world, l])
			{
				watched++;
			}
		}
		if (beat == 0)
		{
			return 0;
		}
		return watched * 100 / beat;
	}

	// The smashy's mesh: the folder SmashyMeshes holds one a smashy, in smashy order by name.
	public static GameObject smashyResourceLoader(int smashy)
	{
		return Resources.LoadAll("SmashyMeshes")[smashy] as GameObject;
	}
}

public enum Challenges { NO_NOODLES = 5 }
