/*
 * Shows or hides trophy objects from GameManager and Achievements progress, once, on the first
 * Update in which Trophy270 is assigned. The star trophies exclude each other: 360 or more stars
 * shows only Trophy360, 270 to 359 only Trophy270, and fewer shows neither.
 */
using UnityEngine;

public class floatingObjects : MonoBehaviour {

	public GameObject beatTheGameTrophy;
	public GameObject Trophy270;
	public GameObject Trophy360;
	public GameObject allAchievments;
	public GameObject allChallenges; // 0 skipped challenges
	public GameObject allLevels; //  120
	public GameObject beatBoss;

	bool sloppy;

	void Update () {
		if(!sloppy && Trophy270 != null) { // ugly, dirty way to wait for scene to load.
			enableTrophies();
			sloppy = true;
		}
	}

	void enableTrophies() {
		Debug.Log("====>floatingObjects.enableTrophies===="+(allAchievments != null ? allAchievments.transform.position.ToString() : ""));
		if(allChallenges != null) {
			// Shown only when no challenges remain active.
			allChallenges.SetActive(GameManager.activeChallenges.Length == 0 ? true : false);
		}
		if(allLevels != null) {
			allLevels.SetActive(GameManager.getLevelsBeat() >= 120 ? true : false);
		}
		if(allAchievments != null) {
			allAchievments.SetActive(Achievements.inProgressAchievements.Count <= 0 ? true : false);
		}
		if(GameManager.totalStars() >= 360 && Trophy360 != null) {
			Trophy360.SetActive(true);
			Trophy270.SetActive(false);
		}
		else if(GameManager.totalStars() >= 270 && Trophy270 != null) {
			if(Trophy360 != null) Trophy360.SetActive(false);
			Trophy270.SetActive(true);
		} else {
			if(Trophy360 != null) Trophy360.SetActive(false);
			Trophy270.SetActive(false);
		}
	}

}
