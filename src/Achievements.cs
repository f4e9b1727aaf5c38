/*
 * Tracks achievement progress kept in GameManager.achievements, where each entry is a count and -1
 * marks one already redeemed. Begin builds the catalog once, and Initialize sorts every entry into
 * an in-progress list or a queue of completed ones. Counters raised by the add methods only change
 * those lists on the next Initialize. Completed entries are shown and redeemed one at a time in
 * queue order, and each redemption pays out the entry's value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Achievements : MonoBehaviour
{
	public enum achievementTitles { OFFERPAIN = 12 } // "watch 25 ads"
	public static Dictionary<int,Cheevo> achievements;
	public static List<Cheevo> inProgressAchievements;
	public static Queue<Cheevo> completeAchievements;

	public static void Begin(){
		Debug.Log("====>Achievements.Begin===");
		// The null check makes Begin run once; List uses Dictionary.Add, which throws on a
		// repeated key.
		if (inProgressAchievements == null) {
			print("Begin!");
			achievements = new Dictionary<int,Cheevo>();
			inProgressAchievements = new List<Cheevo> ();
			completeAchievements = new Queue<Cheevo> ();
			List();
			Initialize ();
		}
	}

	static void List(){
		// Keys match each entry's own first argument, which Initialize and addToAchievement use to
		// index GameManager.achievements; ids 1, 13, 17 and 21 are unused.
		achievements.Add (0, new Cheevo (0, "幸存者", "完成教学", 75, 1));
		achievements.Add (2, new Cheevo (2, "破坏者", "胜利并且一直连击", 50, 1));
		achievements.Add (3, new Cheevo (3, "生存挑战者", "最后一次跳跃的时候胜利", 50, 1));
		achievements.Add (4, new Cheevo (4, "转变", "一次跳跃击碎20块转", 50, 1));
		achievements.Add (5, new Cheevo (5, "'", "用火焰击碎420块转", 50, 420));
		achievements.Add (6, new Cheevo (6, 2, "砖匠", "击碎1017块砖", 50, 1017));
		achievements.Add (7, new Cheevo (7, 1, "ore-nate", "赚取25颗星星", 50, 25));
		achievements.Add (8, new Cheevo (8, 1, "给我更多", "赚取50颗星星", 75, 50));
		achievements.Add (9, new Cheevo (9, 1, "金属", "赚取100颗星星", 100, 100));
		achievements.Add (10, new Cheevo (10, 1, "THE HOARDER", "赚取200颗星星", 150, 200));
		achievements.Add (11, new Cheevo (11, 1, "100%", "赚取270颗星星", 200, 270));
		achievements.Add (12, new Cheevo (12, "告诉他我送你的", "看25个广告", 100, 25));
		achievements.Add (14, new Cheevo (14, "一枪", "在2-21 使用火焰获得30000分", 50, 1));
		achievements.Add (15, new Cheevo (15, "sideways", "使用蜘蛛侠一次弹跳通过1-13", 50, 1));
		achievements.Add (16, new Cheevo (16, "apex inspector", "使用活力四射在1-8获得20000分", 50, 1));
		achievements.Add (18, new Cheevo (18, "义务论者", "一次爆破就打碎了8块砖", 50, 1));
		achievements.Add (19, new Cheevo (19, "手持现金", "在不花钱的情况下用霸王击败2-5", 50, 1));
		achievements.Add (20, new Cheevo (20, "还原论者", "在不损失鸡蛋的情况下用兔子击败1-25", 50, 1));
		achievements.Add (22, new Cheevo (22, "近视", "用煤渣块打破20条蹦床", 50, 20));
		achievements.Add (23, new Cheevo (23, "储藏室", "存有500金币", 50, 1));
		achievements.Add (24, new Cheevo (24, "Accountant", "留有50金币", 50, 50));
		achievements.Add (25, new Cheevo (25, "抱着我", "夹住机翼", 25, 1));
		achievements.Add (26, new Cheevo (26, 2, "快乐的撮箕", "打碎5000块转", 100, 5000));
		achievements.Add (27, new Cheevo (27, "自由主义者", "每次弹跳击碎一块砖通过3-31关", 500, 11));

	}

	//creates lists
	public static void Initialize()
	{
		inProgressAchievements.Clear ();
		completeAchievements.Clear ();
		foreach (Cheevo ach in achievements.Values) {
		
			int count = GameManager.achievements [ach.index];
			// Redeemed entries land in neither collection. E.g. requirement 50 with count 30 stays
			// in progress, while 55 is queued as complete.
			if (count == -1) {
			} else if (count < ach.requirement) {
				inProgressAchievements.Add (ach);
			} else if (count >= ach.requirement) {
				completeAchievements.Enqueue (ach);
			}
		
		}
	}

	//Lazy
	public static void checkCoinAchievement(){
		if (GameManager.achievements [23] >= 0 && GameManager.coins >= 500)
			addToAchievement (23, 1);
	}

	//For things not pertaining to the level
	public static void addToAchievement(int index,int count){
		// Counts are added to any entry not yet redeemed, but only while some achievement is still
		// in progress.
		if (GameManager.achievements [index] != -1 && inProgressAchievements.Count > 0) {
			GameManager.achievements[index] += count;
			print("Achievement "+achievements[index].name+" +"+count);
		}
	}

	public static void addToAchievementGroup(int group, int count){
		// Group 0 never matches, and only in-progress entries of the group gain count.
		if (group > 0 && inProgressAchievements.Count > 0) {
			for (int i = 0; i < inProgressAchievements.Count; i++) {
				if (inProgressAchievements[i].group == group){
					GameManager.achievements[inProgressAchievements[i].index] += count;
					print("Achievement "+inProgressAchievements[i].name+" +"+count);
				}
			}
		}
	}

	public static Cheevo showAchievement(){
		if (completeAchievements.Count > 0) {
			return completeAchievements.Peek ();
		}

			return null;
	}

	public static int redeemAchievement(){
		if (completeAchievements.Count > 0) {
			Cheevo c = completeAchievements.Dequeue ();
			// Setting -1 keeps the entry out of both lists on later Initialize calls and stops
			// addToAchievement counting it.
			GameManager.achievements[c.index] = -1;
			GameManager.Save();
			return c.value;
		}
		return 0;
	}
}
