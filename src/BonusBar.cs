/*
 * Handles a bonus-level entry button: play triggers its grow animation with a coin sound.
 * goToCoinLevel stores index in BonusLevel.level, starts a fade and loads the scene half a second
 * later.
 */
using UnityEngine;

public class BonusBar : MonoBehaviour {

	[HideInInspector]
	public int index;
	public AudioClip coinFX;

	public void play () {
		GetComponent<Animator>().SetTrigger("grow");
		if (AudioManager.instance != null){
			AudioManager.instance.playSound(coinFX);
		}
	}
	public void resetBarPos () {
	}

	public void goToCoinLevel(){
		GetComponent<Animator>().SetTrigger("click");
		if (AudioManager.instance != null) AudioManager.instance.playSound(19);
		BonusLevel.level = index;
		if (Fade.instance != null){
			Fade.instance.fadeToYellow();
		}
		Invoke("loadLevel" , .5f);
	}
	public void loadLevel () {
		// With currentworld 0 and index 2, this loads "level_1_92".
		Application.LoadLevel("level_" + (GameManager.currentworld+1)+ "_9" + index);
	}

}
