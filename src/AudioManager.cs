/*
 * Plays game sounds through two sources: the one on this object, whose pitch is randomized per
 * sound, and the first child's, used at its set pitch. Awake publishes the singleton and reads the
 * sound and combo toggles from GameManager.settings, so those settings must be loaded first. Combo
 * sounds arriving within 0.01 seconds are gathered and played together.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

	public static AudioManager instance;


	public const float tylers_global_variable = .05f;

	public AudioClip[] sfx;
	
	#region Clips
	#region Stars
	[Header("Stars")]
	public AudioClip[] stars;
	#endregion
	#region Combos
	[Header("Combos")]
	public AudioClip[] combos;
	#endregion

	#region Components
	AudioSource asource,asource2;
	#endregion

	public bool stop;

	public float currentpitch;
	
	public static bool settingenabled = true;
	public static bool comboenabled = true;
	bool buffer;
	public List<int> comboList;
	#endregion
	
	void Awake () {
		instance = this;
		asource = GetComponent<AudioSource>();
		asource2 = transform.GetChild(0).GetComponent<AudioSource>();
		settingenabled = GameManager.settings[1];
		comboenabled = GameManager.settings[3];
	}

	#region Play
	public void playSound(int s){
		if(settingenabled){
			// Pitch changes even when stop blocks the sound.
			randomizePitch();
			if(!stop)
				asource.PlayOneShot(sfx[s]);
		}

	}

	public void playSound(AudioClip c){
		if(settingenabled&&!stop)
			asource2.PlayOneShot(c);
	}
	
	public void playSoundPitched(AudioClip c){
		if(settingenabled){
			randomizePitch();
			if(!stop)
				asource.PlayOneShot(c);
		}
	}

	public void playSoundNoPitch(int s){
        if (settingenabled&&!stop)
            asource2.PlayOneShot(sfx[s]);
	}
	#region Combos
	public void playCombo(int combo){
		if(comboenabled){

			combo = Mathf.Min(combo, 7);

			// Combo 7 and above plays at most once per 0.05 seconds, guarded by buffer.
			if(combo==7){
				if(!buffer){
					buffer = true;
					Invoke("endbuffer", tylers_global_variable);
					comboGroup(combo);
				}
			}
			else{
				comboGroup(combo);
			}
		}
		
	}

	void comboGroup(int c){

		comboList.Add(c);
		// Only the first combo of a batch schedules endGroup.
		if(comboList.Count == 1){
			Invoke("endGroup",.01f);
		}
	}

	void endGroup(){
		// Plays every other entry, ending with the last: 3 entries start at 0 (playing 0 and 2),
		// while 2 entries start at 1.
		for(int i = (comboList.Count+1) % 2; i < comboList.Count; i += 2){

            print("WORK");
			asource2.PlayOneShot(combos[comboList[i]]);
		}
		comboList.Clear();
	}

	public void endbuffer(){
		buffer = false;
	}
	#endregion
	#region Stars
	public void playStars(int combo){
		if(settingenabled){

				asource2.PlayOneShot(stars[combo]);
		}
	}
	#endregion
	#endregion

	public void randomizePitch(){
		asource.pitch = Mathf.Pow(1.05946f,Random.Range(-3,4));//pitch shifts based on 2 raised to (-3,-2,-1,0,1,2,3)/12
	}
}
