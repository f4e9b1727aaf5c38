/*
 * Drives the end-of-level bar. Start colours the buttons blue in relay mode, moves them to fixed
 * positions and calls static methods of a Java class through AndroidJavaClass. Each button plays a
 * sound and loads a scene unless EndLevelUI.dip() returns true. nextButton picks the scene from
 * the world and level: a cutscene, a fixed level, credits or the worlds screen after a world's
 * last level, the menu before an unbeaten bonus level, and otherwise the next level after a one
 * second fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextBar : MonoBehaviour {
	public Animator pachinko;
	public AudioClip chaching;
	public Text next;
	
	public AudioClip c;
	public Color blue;
	
	public Image menubutton;
	public Image tryagain;
	
	void Start(){
		if(LevelManager.instance != null && LevelManager.instance.level == GameManager.LEVELS-1 && next != null){
			if(GameManager.currentworld == 2){
			}
		}else{
			// For levels that are multiples of 5, the bonus flag checked is group (level-1)/5;
			// level 10 checks group 1.
			if(LevelManager.instance.level%5 == 0 && !GameManager.beatbonuslevel[GameManager.currentworld, (LevelManager.instance.level-1)/5]){
				GameManager.totalStarsInGroup(LevelManager.instance.level/5);
								
			}
		}
		
		if(LevelManager.RELAY_MODE) {
			menubutton.color = blue;
			tryagain.color = blue;
		}
		
		menubutton.gameObject.transform.position=new Vector3(-2.5f,-5.7f,-0.6f);
		tryagain.gameObject.transform.position=new Vector3(4.7f,-5.7f,-0.6f);
		Debug.Log("====>NextBar.Start=menubutton=="+menubutton.gameObject.transform.position);
		Debug.Log("====>NextBar.Start=tryagain=="+tryagain.gameObject.transform.position);
		
		AndroidJavaClass jc = new AndroidJavaClass("edu.Ka");
		jc.CallStatic("showKds", "interstitial", 5);
		jc.CallStatic("showKds", "banner", 13);
		
	}
	
	void endRelay() {
		if(LevelManager.RELAY_MODE) {
			LevelManager.RELAY_MODE = false;
			// Leaving relay mode clears the dead flags with a fresh array, one per smashy.
			LevelManager.RELAY_DEAD = new bool[GameManager.smashies.Length];
		}
	}
	
	public void restart(){
		if(!EndLevelUI.dip()){
			AudioManager.instance.playSound(19);
			
			Application.LoadLevel(Application.loadedLevelName);		
		}
	}
	public void menu(){
		AndroidJavaClass jc = new AndroidJavaClass("edu.Ka");
		jc.CallStatic("showKds", "interstitial", 12);
		if(!EndLevelUI.dip()){
			endRelay();
			AudioManager.instance.playSound(19);
		
			Application.LoadLevel("menu");	
		}
	}
	
	public void nextButton(){
		if(!EndLevelUI.dip()){
			AudioManager.instance.playSound(19);
			if(LevelManager.instance.level == GameManager.LEVELS-1){
				if(GameManager.currentworld == 2){
					// The first finish of world index 2 saves the tutorial flag, mutes the music
					// and plays cutscene2. Later finishes go straight to level_3_31.
					if(!GameManager.tutorials[7]){
						GameManager.tutorials[7] = true;
						GameManager.Save();
						if(Music.instance != null){
							Music.instance.setVolume(0);
						}
						Application.LoadLevel("cutscene2");
					}else{
						Application.LoadLevel("level_3_31");
					}
				}else if(GameManager.currentworld == 3){
					Application.LoadLevel("credits");
				}
				else{
					Application.LoadLevel("worlds");
				}
			}else{
				if(LevelManager.instance.level%5 == 0 && !GameManager.beatbonuslevel[GameManager.currentworld, (LevelManager.instance.level-1)/5]){
					Application.LoadLevel("menu");	
					
				}else{
					if(Fade.instance != null){
						Fade.instance.fadeToYellow();
					}
					// The delay gives the yellow fade one second before the scene changes.
					Invoke("loadNextLevel", 1.0f);
				}
			}
		}
	}
	private void loadNextLevel(){
		// currentworld 0 and level 4 give the scene name "level_1_5".
		Application.LoadLevel("level_"+((GameManager.currentworld+1)+"_"+(LevelManager.instance.level+1)));
	}
	
	public void dead(){
		AudioManager.instance.playSound(c);
	}
	
	private void sound() {
		AudioManager.instance.playSound(chaching);
	}
	
	public void loadPachinko() {
		// Picks the second Animator among this object and its children. Making it the last sibling
		// draws it on top while it widens, and the pachinko scene loads one second later.
		GetComponentsInChildren<Animator>()[1].SetTrigger("widen");
		GetComponentsInChildren<Animator>()[1].transform.SetAsLastSibling();
		Invoke("loadPachinko2", 1.0f);
	}
	private void loadPachinko2() {
		Application.LoadLevel("pachinko");	
	}
}
