/*
 * Holds one music source whose volume can be quartered, quadrupled or set. Setting it applies only
 * when settings[2] or active is true; otherwise it mutes.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	public static Music instance;
	public AudioSource source;
	public bool active = false;
	
	void Awake() { 
		instance = this;
		
	}
	
	public void lowerVolume(){
		source.volume = source.volume/4;
	}
	public void raiseVolume(){
		source.volume = source.volume*4;
	}
	
	public void setVolume(float v){
		if(GameManager.settings[2] || active){
			source.volume = v;
		}else{
			source.volume = 0;
		}
	}
	
}
