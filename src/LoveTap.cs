/*
 * Adds 1 to achievement 25 when destroyed while the level is active but has not yet started.
 */
using UnityEngine;

public class LoveTap : MonoBehaviour {



	private void OnDestroy () {
		if (LevelManager.instance != null && LevelManager.instance.active && !LevelManager.instance.start){
			Achievements.addToAchievement(25,1);
		}
	}
}
