/*
 * Button handlers that load the next level scene "level_{world+1}_{level+1}", the menu, or reload
 * the current scene.
 */
using UnityEngine;

public class LoseLevel : MonoBehaviour {

	public void next(){
		
		Application.LoadLevel("level_"+((GameManager.currentworld+1)+"_"+(LevelManager.instance.level+1)));
	}
	
	public void menu(){
		Application.LoadLevel("menu");
	}
	
	public void restart(){
		Application.LoadLevel(Application.loadedLevelName);
	}

}
