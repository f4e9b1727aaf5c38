/*
 * Runs one level's play session. StartGame spawns the selected ball, counts the bricks that must
 * be destroyed, and waits until brickDoneLerping has been called once per BrickAnimation, or until
 * the three-second finishLerping fallback fires. It then activates LevelManager and raises
 * levelStart. During play, other scripts reach the static instance to add score and combo
 * multipliers, count bricks down through killBrick, track trampolines, and spawn balls, coins and
 * explosions. combo ends a hit chain and resets the multiplier.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameplayManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, and every other script reaches this manager through it, so a scene should hold
	/// one GameplayManager.
	/// </summary>
	public static GameplayManager instance;

	public delegate void startLevel();
	/// <summary>
	/// levelStart is raised from brickDoneLerping once the bricks are in place. playerStart is
	/// raised from startplay.
	/// </summary>
	public event startLevel levelStart;

	public delegate void startPlay();
	public event startPlay playerStart;

	public GameObject explosion;
	public GameObject explosionQ;
	public GameObject coin;
	public GameObject coinmesh;

	public Text scoreText;
	public Text multiplierText;
	public Color multiplierColor;

	[HideInInspector]
	public int score;

	[HideInInspector]
	public GameObject lastBrick;

	[HideInInspector]
	public int bricks;
	[HideInInspector]
	public int totalbricks;

	[HideInInspector]
	public int trampolinesLeft;

	[HideInInspector]
	public System.Random rand;

	/// <summary>
	/// Rises by 0.25 per combo hit, from 1 up to a cap of 3, and combo puts it back to 1.
	/// </summary>
	[HideInInspector]
	public float   scoreMultiplier= 1.0f;
	private bool   coinCombo;

	/// <summary>
	/// brickLerps is the number of brick animations still pending. Once the level has started it is
	/// set to -1, which blocks a second start.
	/// </summary>
	private int brickLerps;

	/// <summary>
	/// ace starts true in StartGame and turns false when a chain ends with no hits after at least
	/// one brick has been destroyed.
	/// </summary>
	public static bool ace;
	private bool everyOther;
	private int bricksHit;

	/// <summary>
	/// Layer indices filled in StartGame. smashyPenetrate needs them, so it only works correctly
	/// after StartGame has run.
	/// </summary>
	private int sol;
	private int thru;
	private int def;
	private int wall;
	public Collider2D topcollider;
	
	[HideInInspector]
	public bool  disableTouch = true;
	[HideInInspector]
	public int bricksDestroyed;

	public GameObject cloud;
	void Awake()
	{
		instance = this;

		// mirages is static and outlives scene loads, so it is emptied for the new level.
		if(Mirage.mirages != null)
		{
			Mirage.mirages.Clear();
		}

		// Seeding Unity's Random with the scene index makes Random.value and Random.Range give the
		// same sequence each time a level is played. rand is seeded separately, by System.Random's
		// default constructor.
		Random.seed = Application.loadedLevel;
		rand = new System.Random();

	}
	void Start () 
	{
		StartGame();
	}

	public void StartGame()
	{
		Achievements.Begin();
		if(Music.instance != null)
		{
			Music.instance.setVolume(1);
		}
		GUIManager.instance.checkTutorialWindow();
		spawnBall();
		if(GameManager.currentworld == 0 && GameManager.currentlevel[0] < 9)
		{
			Instantiate(cloud);
		}
		coinCombo = false;
		ace = true;
		trampolinesLeft = LevelManager.instance.trampolines;
		SmashyTouchEvent.loaded = false;
		// brickLerps is set to the number of BrickAnimation objects, and each call to
		// brickDoneLerping counts it down. With zero bricks the level starts at once instead of
		// waiting.
		BrickAnimation[] bricks = FindObjectsOfType<BrickAnimation>();
		brickLerps = bricks.Length;
		if(brickLerps == 0)
		{
			brickDoneLerping();
		}
		else
		{

			Invoke("startSound",0.8f);
		}
		for(int i = 0; i < bricks.Length; i++)
		{
			bricks[i].Lerp();
		}

		// Only bricks with destroyMe set count toward the total that killBrick counts down to
		// zero.
		DestroyBrick[] dbricks = FindObjectsOfType<DestroyBrick>();

		for(int i = 0; i < dbricks.Length; i++)
		{
			if(dbricks[i].destroyMe)
			{
				this.bricks++;
			}
		}

		totalbricks = this.bricks;

		if(GameManager.smashyhearts[GameManager.currentSmashy] <= 0)
		{
			GUIManager.instance.changeSmashy();
		}

		sol = LayerMask.NameToLayer("solid");
		thru = LayerMask.NameToLayer("trampolineTHRU");
		def = LayerMask.NameToLayer("Default");
		wall = LayerMask.NameToLayer("wallcollide");
		smashyPenetrate(false);
		
		// Fallback: after 3 seconds finishLerping forces the start, even if some brick never
		// reported back.
		Invoke("finishLerping",3);
	}

	private void finishLerping()
	{
		// Setting the count to 1 lets the next call drop it to 0 and start the level. At -1 the
		// level has already started and nothing happens.
		if(brickLerps > 0)
		{
			brickLerps = 1;
			brickDoneLerping();
		}
	}

	public void brickDoneLerping()
	{
		if(brickLerps > 0)
		{
			brickLerps --;
		}
		if(brickLerps == 0)
		{
			// -1 means started, so a late call from an animation or from finishLerping neither
			// counts down nor starts the level again.
			brickLerps = -1;
			// The level stays inactive while the tutorial window, the try-smashy window or the
			// smashy menu is up. In all four branches the top collider, the trampoline UI and
			// levelStart still fire.
			if(GUIManager.instance.showTutorialWindow())
			{
				LevelManager.instance.active = false;
			}
			else if(GUIManager.instance.showTrySmashyWindow())
			{
				LevelManager.instance.active = false;
			}
			else if(GUIManager.smashymenu)
			{
				LevelManager.instance.active = false;
			}
			else
			{
				LevelManager.instance.active = true;
			}
			topcollider.enabled = true;
			GUIManager.instance.trampolines.SetAllDirty();
			GUIManager.instance.tramanim.SetTrigger("spawn");
			startlevel();
		}
	}

	private void   startlevel()
	{
		if(levelStart != null)
			levelStart();
	}

	public void startplay()
	{
		// Stops the love particles that spawnBall may have turned on, then notifies playerStart
		// listeners.
		GUIManager.instance.loveParticle.emissionRate = 0;
		
		if(playerStart != null)
			playerStart();
	}
	public void spawnBall()
	{
		LineSpawn.instance.firstball = null;
		LineSpawn.instance.firstballz = null;
		// The prefab path is built from the selected smashy's name, and the ball is placed at a
		// fixed point just below the origin.
		GameObject spawnball = GameObject.Instantiate(Resources.Load("Smashies/Smashy_"+GameManager.smashies[GameManager.currentSmashy]),new Vector3(0,-.75f,0),Quaternion.identity) as GameObject;
  
		Ball spawnLogic = spawnball.GetComponent<Ball>();
		// A selected smashy with index above 0 that has not been bought shows love particles at
		// smashylove/25. For example, 50 love gives an emission rate of 2.
		if(!GameManager.boughtsmashies[GameManager.currentSmashy] && GameManager.currentSmashy > 0)
		{

			GUIManager.instance.loveParticle.emissionRate = (GameManager.smashylove[GameManager.currentSmashy] /25.0f)  ;
			GUIManager.instance.loveParticle.Play();
      
			
		}
		else
		{
			GUIManager.instance.loveParticle.Clear();
			GUIManager.instance.loveParticle.emissionRate = 0;
		}
		// Some prefabs have no Ball on the root but one or more in their children. In that case
		// every child ball that has a cube is held in place, the first is set as firstball, and
		// the whole array goes to LineSpawn.
		if(spawnLogic == null)
		{
			Ball[] spawnballs = spawnball.GetComponentsInChildren<Ball>();
			LineSpawn.instance.firstball = spawnballs[0];
			for(int i=0; i < spawnballs.Length; i++)
			{
				if(spawnballs[i].cube != null)
				{
					spawnballs[i].cube.GetComponent<Animator>().enabled=true;
					// Zero gravity and a disabled first child keep the freshly spawned ball from
					// falling.
					spawnballs[i].rigid.gravityScale=0;
					spawnballs[i].transform.GetChild(0).gameObject.SetActive(false);
				}
			}
			LineSpawn.instance.firstballz = spawnballs;
		}
		else
		{
			spawnLogic.cube.GetComponent<Animator>().enabled=true;
			spawnLogic.rigid.gravityScale=0;
			spawnLogic.transform.GetChild(0).gameObject.SetActive(false);
			LineSpawn.instance.firstball=spawnLogic;
		}

	}

	public void addTrampolines(int i)
	{
		trampolinesLeft += i;
		GUIManager.instance.updateTrampolines(false);
	}
	

	private void startSound()
	{
		AudioManager.instance.playSound(14);
		Shake.instance.shake(12,.5f);
	}
	/// <summary>
	/// With penetrate true, the solid layer passes through wallcollide and trampolineTHRU but
	/// collides with Default. With false, all three settings are reversed.
	/// </summary>
	public void smashyPenetrate(bool penetrate)
	{
		Physics2D.IgnoreLayerCollision(sol,wall,penetrate);
		Physics2D.IgnoreLayerCollision(sol,thru,penetrate);
		Physics2D.IgnoreLayerCollision(sol,def,!penetrate);

	}
	public void combo(Ball b)
	{
		// A chain that ends with no hits after the brick count has already dropped loses the ace.
		if(bricks < totalbricks && bricksHit == 0)
		{
			print (" no ace");
			ace=false;
		}
		Ball.runningcombo = false;
		multiplierText.color = Color.white;
		scoreMultiplier = 1;
		everyOther = false;
		multiplierText.text = string.Empty;
		if(bricksHit >= 20)
		{
			Achievements.addToAchievement(4,1);
		}
		bricksHit = 0;
	}
	/// <summary>
	/// Worked example: at 1.0 the hit scores 100 and the multiplier becomes 1.25. At 1.25 the text
	/// shows "1.5x", playCombo gets RoundToInt(0.25*4)-1 = 0, and the hit scores 125. At 2.75 it
	/// shows "3x", gets index 6, and scores 275. At 3 the text is left alone, playCombo(7) plays,
	/// and each hit scores 300.
	/// </summary>
	public void addComboScore(int combocount, Vector3 pos)
	{
		bricksHit++;
		// The label shows the multiplier the next hit will use, and only from 1.25 upward.
		if(scoreMultiplier < 2.751f)
		{
			if(scoreMultiplier > 1.1f)
			{
				multiplierText.text =(scoreMultiplier +.25f)+"x";
	
					AudioManager.instance.playCombo(Mathf.RoundToInt((scoreMultiplier-1) * 4) -1) ;
			
			}
		}
		int comboPoints =Mathf.RoundToInt(100 * scoreMultiplier);
		score +=comboPoints; 
		if(scoreMultiplier >= 2.999f)
		{
			AudioManager.instance.playCombo(7) ;
		}
		if(scoreMultiplier < 2.751f)
		{
			scoreMultiplier+=.25f;
		}
		GUIManager.instance.spawnPoints(pos,comboPoints);
		everyOther = !everyOther;
		scoreText.text = string.Empty + score;
	}
	public void addScore(int s, Vector3 pos)
	{
		score +=s; 
		GUIManager.instance.spawnPoints(pos,s);
		scoreText.text = string.Empty + score;
	}
	/// <summary>
	/// When the count reaches zero the level ends, except on level 90 and above, which LevelManager
	/// hands to BonusLevel instead.
	/// </summary>
	public void killBrick()
	{
		bricks--;
		if(bricks <= 0 && LevelManager.instance.level < 90)
		{
			LevelManager.instance.EndLevel();
		}
	}
	public void addBrick()
	{
		bricks++;
	}
	public void decreaseTrampolines(bool bad)
	{
		// The count never goes below zero, but the UI is refreshed either way, along with the bad
		// flag.
		if(trampolinesLeft > 0)
		{
			trampolinesLeft --;
		}
		GUIManager.instance.updateTrampolines(bad);
	}

	/// <summary>
	/// Loads the named prefab under the ball's second child at local origin, then instantiates that
	/// prefab's flame object with no parent.
	/// </summary>
	public void SetSmashy(GameObject ball, string mySmashy)
	{
		Transform smashy = ball.transform.GetChild(1);
		Ball b = ball.GetComponent<Ball>();
		GameObject cube = GameObject.Instantiate(Resources.Load(mySmashy)) as GameObject;
		cube.transform.SetParent(smashy);
		cube.transform.localPosition = new Vector3(0,0,0);
		GameObject go = Instantiate(cube.GetComponent<SmashyBall>().flame);

	}
	/// <summary>
	/// Unlike the parameterless overload, this one adds to LevelManager.balls, so loseBall counts
	/// this ball before the run is lost.
	/// </summary>
	public GameObject spawnBall(Vector3 pos)
	{
		GameObject spawnball = GameObject.Instantiate(Resources.Load("Smashies/Smashy_"+GameManager.smashies[GameManager.currentSmashy])) as GameObject;
		spawnball.transform.position = pos;
		LevelManager.instance.balls++;
		Ball spawnLogic = spawnball.GetComponent<Ball>();
		spawnLogic.spinCube();
		return spawnball;
	}
	public void spawnCoin(Vector3 pos, Vector3 ballpos)
	{
		GameObject go = GameObject.Instantiate(coin);
		go.transform.position = pos + new Vector3(0,0,-.1f);
		// The coin is pushed with force 500 along the direction from the ball to the coin.
		go.GetComponent<Rigidbody2D>().AddForce((pos - ballpos).normalized * 500);
	}
	public void spawnCoin(Vector3 pos)
	{
		GameObject go = GameObject.Instantiate(coin);
		go.transform.position = pos + new Vector3(0,.2f,-.1f);
		// Picks a random direction with x between -0.5 and 0.5 and y between 0 and 1, so the coin
		// never moves downward.
		go.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.value-.5f,Random.value).normalized * 500);
	}
	public void spawnNewBall(Vector3 pos)
	{

		GameObject go= spawnBall(pos);
		// The new ball is launched straight up at 10 units per second.
		go.GetComponent<Rigidbody2D>().velocity = new Vector3(0,10);
	}
	/// <summary>
	/// The explosion is offset 0.4 on z, given a random rotation, and destroyed after 1.5 s.
	/// spawnExplosionQuick differs only in its prefab and a weaker camera shake.
	/// </summary>
	public void spawnExplosion(Vector3 pos, Ball b)
	{
		GameObject go = Instantiate(explosion, pos + new Vector3(0,0,.4f), Quaternion.Euler(0,0,Random.Range(0,360))) as GameObject;
		GameObject.Find("Camera").GetComponent<Shake>().shake(4,1);
		go.GetComponent<Animation>().Play();
		go.GetComponent<Explosion>().ball = b;
		AudioManager.instance.playSound(4);
		Shake.instance.shake(1,2);
		Destroy(go,1.5f);
	}
	public void spawnExplosionQuick(Vector3 pos, Ball b)
	{

		GameObject go = Instantiate(explosionQ, pos + new Vector3(0,0,.4f), Quaternion.Euler(0,0,Random.Range(0,360))) as GameObject;
		GameObject.Find("Camera").GetComponent<Shake>().shake(2,1);
		go.GetComponent<Animation>().Play();
		go.GetComponent<Explosion>().ball = b;
		AudioManager.instance.playSound(4);
		Shake.instance.shake(1,2);
		Destroy(go,1.5f);
	}
}
