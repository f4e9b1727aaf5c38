/*
 * On start, mutes the music and silences the blizzard sound when settings[2] is off; the music
 * comes back on in OnDestroy. When the player starts, it sets the area effector's force to -6, or
 * to -2 when currentSmashy is 12.
 */
using UnityEngine;

public class Blizzard : MonoBehaviour {

	public AudioSource blizzard;
	private AreaEffector2D box;

	private void Start () {
		box = GetComponent<AreaEffector2D>();
		GameManager.Load();
		if (Music.instance != null){
			Music.instance.setVolume(0);
		}
		if (!GameManager.settings[2]){
			blizzard.volume = 0;
		}
		if (GameplayManager.instance != null){
			GameplayManager.instance.playerStart += Activate;
		}
	}

	private void Activate () {
		box.forceMagnitude = -6;		
		if (GameManager.currentSmashy == 12){
			box.forceMagnitude = -2;
		}
	}

   private void OnDestroy () {
		if (Music.instance != null){
			Music.instance.setVolume(1);		
		}
	}
}
