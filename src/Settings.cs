/*
 * Drives the settings and achievements panels of a Unity scene, keeping the toggle widgets in step
 * with the persisted GameManager.settings flags (index 0 graphics, 1 sfx, 2 music, 3 combo). Awake
 * copies saved flags into the UI; each toggle handler writes its flag back and pushes it into
 * LevelStyle or AudioManager. Opening either panel clears the static ChooseWorld.able flag, and
 * both panels are only reachable while it is set, so only one can be open at a time. Achievement
 * nodes are built lazily by a coroutine the first time that panel opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


public class Settings : MonoBehaviour {
	
	
	public GameObject okbutton;
	
	public GameObject achievements;
	public GameObject achievementNode;
	public GameObject everything;
	public GameObject twoseventy;
	
	public Transform slider;
	private float prevpoint;
	
	public Toggle graphics;
	public Text text;
	public Toggle sfx;
	public Toggle music;
	public Toggle combo;
	public Transform gear;
	
	public Text restoretext;
	private bool restored;
	public Transform trophy;
	
	public GameObject nebula;
	
	/// <summary>
	/// Guards the achievements coroutine so nodes are built only once per scene load.
	/// </summary>
	private bool spawnedAchievements;
	
	public static Settings instance;
	
	/// <summary>
	/// Counts combo toggle changes; it resets whenever the scene reloads because it is an instance
	/// field.
	/// </summary>
	private int combocount;

	private float distanceBetween = 0.8f;
	
	void Awake ()
	{
		// Simple graphics equals the saved flag being true, so the graphics toggle on means "low".
		LevelStyle.simple = GameManager.settings[0];
		graphics.isOn = GameManager.settings[0];
		
		sfx.isOn = GameManager.settings[1];
		music.isOn = GameManager.settings[2];
		combo.isOn = GameManager.settings[3];

		instance = this;
		Debug.Log ("====>Settings.Awake==Settings=="+gameObject.transform.position);
	}
	
	// Use this for initialization
	void Start () {
		Achievements.Begin();
		
		if (LevelStyle.simple)
		{
			text.text = "图形: 低";
		}
		else
		{
			text.text = "图形: 高";
		}
		
		nebula.SetActive(!GameManager.settings[0]);
		
		// The FLAGS[5] check plus the immediate Save make the 270-star screen appear a single
		// time.
		if (GameManager.totalStars() >= 270 && !GameManager.FLAGS[5] && !GameManager.update) {
			GameManager.FLAGS[5] = true;
			GameManager.Save ();
			toggle270 ();
		}
		
		// Hides the Restore, Feedback and Credits buttons and replaces the labels of three
		// toggles.
		if (true)
		{
			GameObject temp = gameObject.transform.FindChild ("SettingsHolder/Restore").gameObject;
			temp.active = false;
			
			GameObject temp2 = gameObject.transform.FindChild ("SettingsHolder/Feedback").gameObject;
			temp2.active = false;
			
			GameObject temp3 = gameObject.transform.FindChild ("SettingsHolder/Credits").gameObject;
			temp3.active = false;
			
			GameObject temp4 = gameObject.transform.FindChild ("SettingsHolder/Music Toggle/Label").gameObject;
			temp4.transform.GetComponent<Text> ().text = "音乐";
			
			GameObject temp5 = gameObject.transform.FindChild ("SettingsHolder/ComboSFX Toggle/Label").gameObject;
			temp5.transform.GetComponent<Text> ().text = "连击特效";
			
			GameObject temp6 = gameObject.transform.FindChild ("SettingsHolder/SFX Toggle/Label").gameObject;
			temp6.transform.GetComponent<Text> ().text = "特效";
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		gear.Rotate (0, 0, 1);
		
		// Reset every frame so the trophy snaps back to rest whenever the achievements panel is
		// hidden; otherwise it wobbles ±15 degrees about Y.
		trophy.rotation = Quaternion.Euler (0, 0, 0);
		
		if (achievements.activeSelf) {
			trophy.rotation = Quaternion.Euler (0, Mathf.Cos(Time.time*5)*15, 0);
		}
		
	}
	
	public IEnumerator spawnAchievements ()
	{
		Debug.Log ("====>Settings.spawnAchievements====");
		// Sized for groups 0 to 4; a larger group index would throw.
		bool[] seriesSpawned = new bool[5];
		int indexx = 0;
		int seriesCounter = 0;
		
		foreach(Cheevo entry in Achievements.achievements.Values)
		{
			int cheevo = entry.index;
			
			int earned = GameManager.achievements[cheevo];
			int group = entry.group;
			
			// Group 0 entries always spawn; in another group, completed entries spawn and then the
			// first unearned one spawns and marks the group, hiding later members of that series.
			if (group == 0  || !seriesSpawned[group])
			{
				
				// Entry 25 is left off the list.
				if (Achievements.achievements[cheevo].index != 25) {
					
					GameObject temp = Instantiate(achievementNode);
					temp.transform.parent = slider;
					// With indexx fixed at 0, y is 2.5 − 0.8 × seriesCounter: the third shown node
					// (counter 2) sits at y 0.9.
					temp.transform.localPosition = new Vector3 (0, -distanceBetween*seriesCounter+2.5f+indexx*distanceBetween, -3);
					if (earned == -1)
					{
						temp.GetComponent<AchievementNode>().SpawnComplete(cheevo);
					}
					else
					{
						temp.GetComponent<AchievementNode>().Spawn(cheevo);
						seriesSpawned[group] = true;
					}
					seriesCounter++;
				}
			}
			
			// Yields once per dictionary entry, skipped ones included, spreading creation over
			// frames.
			yield return null;
			
		}
		yield break;
	}
	
	public void toggle270 () 
	{
		everything.SetActive(false);
		twoseventy.SetActive(true);
	}
	
	public void toggleSettings (bool toggle)
	{
		Debug.Log ("====>Settings.toggleSettings===="+toggle);
		
		// Closing is always allowed; opening requires ChooseWorld.able, which the other panel
		// clears.
		if(transform.GetChild(0).gameObject.activeSelf || ChooseWorld.able)
		{
			transform.GetChild(0).gameObject.SetActive(toggle);
			
			if (!toggle)
			{
				GameManager.Save();
			}
			
			// The OK button is restored on close only when the current world is unlocked.
			if(GameManager.unlockedworlds[GameManager.currentworld])
				okbutton.SetActive(!toggle);
			
			ChooseWorld.able = !toggle;
			
			if (AudioManager.instance != null)
			{
				AudioManager.instance.playSound (2);
			}
		}
	}

	public void toggleAchievements (bool toggle)
	{
		Debug.Log ("====>Settings.toggleAchievements===="+toggle);
		
		if(achievements.activeSelf || ChooseWorld.able)
		{
			if (!spawnedAchievements) {
				spawnedAchievements = true;
				StartCoroutine (spawnAchievements());
			}
			achievements.SetActive(toggle);
			
			if(GameManager.unlockedworlds[GameManager.currentworld])
				okbutton.SetActive(!toggle);
			
			ChooseWorld.able = !toggle;
			
			if (AudioManager.instance != null)
			{
				AudioManager.instance.playSound (2);
			}
		}
	}
	
	private void OnEnable()
	{
		graphics.isOn = GameManager.settings[0];
	}
	
	public void unlockButton ()
	{
		Debug.Log ("====>Settings.unlockButton====");
		GameManager.unlockAll();
		GameManager.Save ();
		// ChooseWorld.able is static, so setting it after the reload call leaves the reloaded
		// scene accepting panel input.
		Application.LoadLevel(Application.loadedLevel); 
		ChooseWorld.able = true;
	}
	
	public void clearButton ()
	{
		Debug.Log ("====>Settings.clearButton====");
		GameManager.Clear();
		GameManager.Save ();
		Application.LoadLevel(Application.loadedLevel); 
		ChooseWorld.able = true;
	}
	
	public void toggleGraphics (bool toggle)
	{
		GameManager.settings[0] = toggle;
		LevelStyle.simple = toggle;
		if (LevelStyle.simple)
		{
			text.text = "图形: 低";
		}
		else
		{
			text.text = "图形: 高";
		}
		
		if (LevelStyle.instance != null)
		{
			LevelStyle.instance.swapStyle();
		}
		// The nebula is shown only with high graphics.
		nebula.SetActive(!GameManager.settings[0]);
		
		if (AudioManager.instance != null)
		{
			AudioManager.instance.playSound (2);
		}
	}
	public void toggleSFX (bool toggle)
	{
		GameManager.settings[1] = toggle;
		AudioManager.settingenabled = toggle;
		
		if (AudioManager.instance != null)
		{
			AudioManager.instance.playSound (2);
		}
	}
	
	public void toggleCombo (bool toggle)
	{
		GameManager.settings[3] = toggle;
		AudioManager.comboenabled = toggle;
		
		
		if (AudioManager.instance != null)
		{
			AudioManager.instance.playSound (2);
		}
		
		// The fourteenth change within one scene load unlocks world 3, saves and reloads the
		// scene.
		combocount++;
		if (combocount >= 14)
		{
			GameManager.unlockedworlds[3] = true;
			ChooseWorld.unlock = 3;
			GameManager.Save ();
			Application.LoadLevel(Application.loadedLevel); 
		}
	}
	
	public void toggleMusic (bool toggle)
	{
		GameManager.settings[2] = toggle;
		
		// Music volume is switched between 0 and 1 rather than stopping playback, so the track
		// keeps its position.
		GameObject t = GameObject.Find ("Music");
		if (t != null)
		{
			if (toggle)
			{
				t.GetComponent<AudioSource>().volume = 1;
			}
			else
			{
				t.GetComponent<AudioSource>().volume = 0;
			}
		}
		
		if (AudioManager.instance != null)
		{
			AudioManager.instance.playSound (2);
		}
	}


	
	public void watchCredits ()
	{
		ChooseWorld.able = true;
		Application.LoadLevel("credits");
	}
	
	
	//Restore Purchases
	public void restorePurchases ()
	{
		// Once restoredTransaction has run, further restore requests are ignored.
		if(!restored)
		{
			Soomla.Store.SoomlaStore.RestoreTransactions();
			restoretext.text = "";
		}
	}
	public void restoredTransaction ()
	{
		restoretext.text = "";
		restored = true;
	}
	
	//Feedback
	public void SendEmail()
	{
	}
	private string MyEscapeURL (string url)
	{
	    return WWW.EscapeURL(url).Replace("+","%20");
	}
}
