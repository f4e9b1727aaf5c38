/*
 * Runs a timed bonus level. Start hides the score UI and grants 100 trampolines, and the
 * playerStart event starts the countdown and tick sounds. Update lowers the timer until it reaches
 * zero, then ends the level and shows the coins earned since Start. BackToMenu marks this bonus
 * level beaten for the current world and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class BonusLevel : MonoBehaviour {
        		
	public static int level = 0;
	public static BonusLevel instance;
	public GameObject trampolineCount;
	public Text timertext;
	public Text cointext;
	public float timer;
	public AudioClip tickFX;
	private bool start;
	private bool end;
	private bool tick;
	private int coins;

	public void Awake () {
        instance = this;        
    }

	// Use this for initialization
	public void Start () {
		ChooseLevel.StarsForBonus = 0;
		ChooseLevel.newLevels = true;
		// The coin count at start is the baseline for the "+N" total shown in play.
		coins = GameManager.coins;
		GUIManager.instance.trampolines.enabled = false;
		LevelManager.instance.trampolines = 100;
		GUIManager.instance.trampolines.transform.parent.FindChild("LevelNum").GetComponent<Text>().text = "奖励";

		GUIManager.instance.trampolines.transform.parent.FindChild("ScoreMultiplier").gameObject.SetActive(false);
		GUIManager.instance.trampolines.transform.parent.FindChild("Score").gameObject.SetActive(false);
		

		timertext.text = "" + timer;
		if (GameplayManager.instance != null){
			GameplayManager.instance.playerStart += startTimer;
		}
	}	

	private void startTimer () {
		start = true;
		GameplayManager.instance.trampolinesLeft = 100;
		StartCoroutine(ticktock());
	}

	IEnumerator ticktock () {
		float wait = 1;
		while (timer > 0){
			// Ticks speed up as time runs out: once a second, then every 0.5 s below 4, then every
			// 0.25 s below 2.
			if (timer < 4){
				wait = 0.5f;
			}
			if (timer < 2){
				wait = 0.25f;
			}
			AudioManager.instance.playSound(tickFX);
			yield return new WaitForSeconds (wait);
		}
	}
	
	// Update is called once per frame
	private void Update () {
		if (start){
			// end makes play run only once, even though start stays true.
			if (timer <= 0 && !end){
				play();
				end = true;
				timertext.text = "0:00";
			}else{
				timer -= Time.deltaTime;
				// Truncates to one decimal, so 3.47 shows "3.4", and Max stops a last frame that
				// goes negative from showing a value below zero.
				timertext.text = "" + Mathf.Max(0, ((int)(timer*10))/10.0f );
			}
		}
	}

	public void play () {
		GetComponent<Animation>().Play();
		LevelManager.instance.EndLevel();
		cointext.text = "+"+(GameManager.coins - coins) + " 金币";
	}
	public void BackToMenu(){
		GameManager.beatbonuslevel[GameManager.currentworld, level] = true; 
		GameManager.Save();
		AudioManager.instance.playSound(19);
		Application.LoadLevel("menu");
	}
}
