/*
 * Title intro run by timed Invoke calls: bricks animate in, a crumble shake starts at 0.5 s, and
 * an explosion with music at 3 s swaps in a new sprite while it is hidden. The sprite is revealed
 * at 3.2 s, a brick animation plays at 4.5 s, and the worlds scene loads at 5.5 s. Start also
 * loads saved data if needed and copies settings into static flags.
 */
using UnityEngine;
using System;

public class Titlepage : MonoBehaviour {

	public AudioClip crumble;
	public GameObject explosion;
	public AudioSource music;
	public Animation brickanim;
	public Sprite smashyBrick;
	private void Start() {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes"); 
        }
		 BrickAnimation[] b = GameObject.FindObjectsOfType<BrickAnimation>();
		for(int i = 0; i < b.Length; i++){
			b[i].Lerp();
		}
		Invoke("First", 0.5f);
		Invoke("boom", 3);
		Invoke("boom2", 3.2f);
		Invoke("Next", 5.5f);
		Invoke("anim", 4.5f);
		if(!GameManager.loaded){
			GameManager.Load();
			// Falls back to smashy 0 when the saved choice is not unlocked.
			if(!GameManager.unlockedsmashies[GameManager.currentSmashy]){
				GameManager.currentSmashy = 0;
			}
		}
		// Settings entries 0, 1 and 3 feed the simple style, the sound setting and combo sounds.
		LevelStyle.simple = GameManager.settings[0];
		AudioManager.settingenabled = GameManager.settings[1];
		AudioManager.comboenabled = GameManager.settings[3];

		Music.instance.setVolume(1);
		
		Fade.skip = true;


        GetComponent<MyV4VC>().Initialize();
		print(GameManager.totalStarsInLatestGroup());
		ChooseLevel.StarsForBonus = GameManager.totalStarsInLatestGroup (  );
        Debug.Log("====>Titlepage.Start==="+name);
		
	}
	private void boom() {
		GameObject g = Instantiate(explosion, transform.position, Quaternion.Euler(0,0,UnityEngine.Random.Range(0,360)))as GameObject;
		music.Play();
		AudioManager.instance.playSound(5);
		AudioManager.instance.playSound(4);
		// The sprite is swapped while alpha is 0, so it shows only when boom2 restores full alpha.
		GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		GetComponent<SpriteRenderer>().sprite = smashyBrick;
	}
	private void boom2() {
		GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
	}
	
	void OnCollisionStay2D(Collision2D other){
		// Anything resting against the title object is broken.
		other.gameObject.GetComponent<DestroyBrick>().die();
	}
	private void First() {
		// The duration counts down at 10× real time, so 15 lasts about 1.5 s.
		Shake.instance.shake(15f, 0.5f);
		GetComponent<AudioSource>().PlayOneShot(crumble);
	}
	private void Next() {

		GetComponent<Animation>().Play();
		Invoke("deeeestroy", 1);

		
		Application.LoadLevel("worlds");
	}
	private void anim() {
		brickanim.Play();
	}
	private void deeeestroy() {
		Destroy(gameObject);
	}
}
