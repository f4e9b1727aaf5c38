/*
 * Controls a level's state and how it ends. Awake reads the world and level from the scene name,
 * stores them in GameManager, creates the audio and particle managers if none are found, and loads
 * the level's trampoline and star data. On a win, EndLevel slows the balls, freezes them, turns
 * their cubes upright and shows the win UI. loseBall and forceLose end the run and send level 90
 * and above to BonusLevel instead of the lose UI. The active flag makes each ending report only
 * once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;
public class LevelManager : MonoBehaviour 
{
	public   static LevelManager instance;
	[HideInInspector]
	public          bool active;
	[HideInInspector]
	public          bool start;
	[HideInInspector]
	public          bool end;
	[HideInInspector]
	public          int   world;
	[HideInInspector]
	public          int   level;
	public          int   trampolines;
	[HideInInspector]
	public          int   stars;
	[HideInInspector]
	public 			int   balls = 1;
	public          int	  oneStars;
	[HideInInspector]
	public          int   brickMin;
	public          int   threeStars = 8;
	public          int   twoStars = 4;
	public          float brickMultiplier =2;

	public          GameObject winlui;
	public          GameObject loselui;
	public          GameObject audioManager;
	public          GameObject particleManager;
	public static   bool RELAY_MODE;
	/// <summary>
	/// One slot per smashy, set in LoseLevelUI when RELAY_MODE is on.
	/// </summary>
	public static bool[] RELAY_DEAD = new bool[GameManager.smashies.Length];

	/// <summary>
	/// The death cause sent with LvlLoss: "Fall" by default, "Reset" from forceLose, and "NoTramps"
	/// when no trampolines are left.
	/// </summary>
	private string  reason;

	void Awake () 
	{
		instance = this;
		GameManager.Load();
		// The scene name is split on '_'. A name such as "X_2_7" gives world 2 and level 7, stored
		// zero-based as currentworld 1 and currentlevel[1] = 6. int.Parse throws if either part is
		// missing or not a number.
		string[] levelInfo =(Application.loadedLevelName).Split('_');
		world = int.Parse(levelInfo[1]);
		level = int.Parse(levelInfo[2]);
		GameManager.currentworld = world -1;
		GameManager.currentlevel[GameManager.currentworld] = level-1;
		GameManager.Save ();
		// The copy is renamed so that this lookup by name finds it next time.
		if(GameObject.Find("AudioManager") == null)
		{
			GameObject am =Instantiate(audioManager);
			am.name = "AudioManager";
		}
		AudioManager.comboenabled = GameManager.settings[3];
		if(GameObject.Find("ParticleManager") == null)
		{
			GameObject pm =Instantiate(particleManager);
			pm.name = "ParticleManager";
		}
		reason = "Fall";
		loadTrampolineData();	
		transform.localScale = new Vector3 (0.85f, 1, 1);
	}

	public void loadTrampolineData()
	{
		LevelData datafinder = FindObjectOfType<LevelData>();
		if(datafinder != null)
		{
		trampolines=datafinder.trampolines;
			threeStars=datafinder.three;
			twoStars=datafinder.two;
				// The multiplier is stored with one subtracted from LevelData's value.
				brickMultiplier=datafinder.multiplier -1;
		}
	}
	public void finishLevelEitherWay()
	{
		// Each smashy gets 0 if locked, 1 if unlocked, or 2 if currently selected, which takes
		// precedence over 1.
		Dictionary<string,object> smashies = new Dictionary<string, object>();
		for(int i =0; i < GameManager.smashies.Length ;i++)
		{
			int s= 0;
			if(GameManager.unlockedsmashies[i])
			{
				s= 1;
			}
				if(i ==GameManager.currentSmashy)
			{
				s = 2;
			}
			smashies .Add(GameManager.smashies[i] ,s);
		}
		Analytics.CustomEvent("SmashyChoice", smashies);
	}
	public void EndLevel()
	{
		// active is cleared straight away, so a repeated killBrick or a later LoseLevelUI call
		// does nothing.
		if(active)
		{
			Achievements.addToAchievementGroup (2, GameplayManager.instance.bricksDestroyed);
			if(GameManager.currentSmashy == 0)
			{
				Achievements.addToAchievement(5, GameplayManager.instance.bricksDestroyed);
			}
			active = false;
			end = true;	
			Ball[] spawnBall = GameObject.FindObjectsOfType<Ball>();
			
			for(int i=0; i < spawnBall.Length; i++)
			{
				Rigidbody2D rigid = spawnBall[i].GetComponent<Rigidbody2D>();
				if(rigid != null)
				{
					// Cuts each ball's velocity to 40% for the slow-motion finish.
					rigid.velocity = rigid.velocity *.4f;
				}
				if(spawnBall[i] is DunkeyBall)
				{
					Destroy(FindObjectOfType<DunkeyDick>());
					((DunkeyBall)spawnBall[i]).playGotcha();
				}
				
			}
			AudioManager.instance.playSoundNoPitch(24);
			if(Music.instance != null)
			{
				Music.instance.setVolume(0);
				if(GameManager.settings[2])
				{
					// sideChain waits 0.5 s, then raises the volume with each frame's delta time
					// until it reaches 1.
					StartCoroutine(sideChain());
				}
			}

			StartCoroutine(EndLevel2(spawnBall));
		}
	}
	private IEnumerator sideChain()
	{
		
		yield return new WaitForSeconds(0.5f);
		float time = 0;
		while(time < 1)
		{
			time+=Time.deltaTime;
			Music.instance.setVolume(time);
			yield return null;
		}
		Music.instance.setVolume(1);
	}
	private IEnumerator EndLevel2(Ball[] ballGO)
	{
		// At time scale 0.2, the 0.3 s wait lasts about 1.5 real seconds before the balls are
		// frozen.
		Time.timeScale = 0.2f;
		yield return new WaitForSeconds(0.3f);
		for(int i=0; i < ballGO.Length; i++)
		{
			if(ballGO[i] != null)
			{
				Rigidbody2D rigid = ballGO[i].GetComponent<Rigidbody2D>();
				if(rigid != null)
				{
					rigid.isKinematic = true;
				}
			}
		}
		Time.timeScale = 1.0f;
		for(int i=0; i < ballGO.Length; i++)
		{
			if(ballGO[i] != null)
			{
				ballGO[i].aim = false;
				ballGO[i].cube.isKinematic=true;
				float lerp = 0;
			
				Vector3 start = ballGO[i].transform.position;
				Quaternion startR = ballGO[i].cube.transform.rotation;
				// lerp grows by ten times the delta time, so each cube turns for about 0.1 s, one
				// ball after another. It gets only about 80% of the way to upright.
				while(lerp < 1)
				{
					ballGO[i].cube.transform.rotation = Quaternion.Lerp(startR, Quaternion.identity,lerp * 0.8f);		
					lerp +=Time.deltaTime *10;
					yield return null;
				}
			}
		}

		GUIManager.instance.killPointQueue();
		// The win UI is scheduled only while the stored level index is below 50.
		if(GameManager.currentlevel[GameManager.currentworld] < 50)
		{
			Invoke("WinLevelUI",0.2f);
		}
	}
	
	public void loseBall()
	{
		balls--;
		if(balls <= 0)
		{
			Trampoline[] find = FindObjectsOfType<Trampoline>();
			for(int i =0; i< find.Length;i++)
			{
				find[i].publicKill();
			}
			// Level 90 and above ends by playing BonusLevel with its timer reset, and no lose UI
			// is shown.
			if(instance.level >= 90)
			{
				if(BonusLevel.instance != null)
				{
				BonusLevel.instance.play();
					BonusLevel.instance.timer= 0;
				}
			}
			else
			{
				LoseLevelUI();
			}
		}
	}
	public void forceLose()
	{
		Trampoline[] find = FindObjectsOfType<Trampoline>();
		for(int i =0; i< find.Length;i++)
		{
			find[i].publicKill();
		}
		reason = "Reset";
		if(instance.level >= 90)
		{
			if(BonusLevel.instance != null)
			{
				BonusLevel.instance.play();
				BonusLevel.instance.timer= 0;
			}
		}
		else
		{
			LoseLevelUI();
		}
	}
	void WinLevelUI()
	{
		finishLevelEitherWay();
		GameplayManager.instance.multiplierText.enabled = false;
		active = false;
		GameObject go =Instantiate(winlui);
		go.transform.FindChild("Canvas").FindChild("Main").GetComponent<Animator>().SetTrigger("endlevel");
	}
	void LoseLevelUI()
	{
		Ball[] spawnBall = GameObject.FindObjectsOfType<Ball>();
		
		for(int i=0; i < spawnBall.Length; i++)
		{
			if(spawnBall[i] != null)
			{
			Rigidbody2D rigid = spawnBall[i].GetComponent<Rigidbody2D>();
				if(rigid != null)
				{
					rigid.isKinematic = true;
				}
			}
		}
		finishLevelEitherWay();
		// finishLevelEitherWay has already run above. This guard keeps achievements, analytics and
		// the lose UI to a single call.
		if(active == true)
		{
			Achievements.addToAchievement(6, GameplayManager.instance.bricksDestroyed);
			if(GameManager.currentSmashy == 0)
			{
				Achievements.addToAchievement(5, GameplayManager.instance.bricksDestroyed);
			}
			GameplayManager.instance.multiplierText.enabled = false;
			active = false;
			// A try is counted only for an unlocked level that has no stars yet.
			if(GameManager.unlockedlevels[GameManager.currentworld,GameManager.currentlevel[GameManager.currentworld]] && GameManager.stars[GameManager.currentworld,GameManager.currentlevel[GameManager.currentworld]] < 1)
			{
			
				EndLevelUI.tries ++;
				print ("tried");
			}
			if(!reason.Equals("Reset")&& GameplayManager.instance.trampolinesLeft <=0 )
			{
				reason = "NoTramps";
			}
			string levelname = "" + (GameManager.currentlevel [GameManager.currentworld]+1);
			// Single-digit levels are zero-padded, so world 2, level 7 becomes "Lv 2_07".
			if(GameManager.currentlevel [GameManager.currentworld]+1 < 10)
			{
				levelname = "0"+levelname;
			}
			Analytics.CustomEvent("LvlLoss", new Dictionary<string, object>
			                      {
				{ "DeathCause", reason },
				{ "Level", "Lv "+(GameManager.currentworld+1)+"_" + levelname}
			});
			if(RELAY_MODE)
			{
				RELAY_DEAD[GameManager.currentSmashy] = true;
			}
			GameObject go =Instantiate(loselui);
			go.GetComponent<Animator>().SetTrigger("endlevel");
			Everyplay.StopRecording ();
					Achievements.Initialize();
			GameManager.Save();
		}
	}
	public void restart()
	{
		
		// Reloads the current scene by name.
		Application.LoadLevel(Application.loadedLevelName);
	}
}
