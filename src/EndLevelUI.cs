/*
 * Runs the end-of-level screen. Awake fixes the level's point thresholds, and activate starts the
 * scoreRaise coroutine. That coroutine counts up the score, adds trampoline, clutch and ace
 * bonuses, and awards stars through checkStars. It then saves highscores, stars, love and unlocks
 * through checkChallenge and evaluateStars. Next it stacks reward banners through spawnBar, which
 * keeps them in the banners dictionary keyed by BarType. Tap handlers and store or ad callbacks
 * later look up that dictionary to animate, replace or remove a banner, and the outro flag blocks
 * further taps while a payout or scene change runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine.Analytics;

public class EndLevelUI : MonoBehaviour 
{	
	public const int AD_MONEY     = 50;
	/// <summary>
	/// Minimum number of seconds of Time.time between two ad banners, compared against timeOfLastAd
	/// in scoreRaise.
	/// </summary>
	public const int ADTIMER      = 150;
	/// <summary>
	/// Coin balance at which a pachinko banner is offered, checked at the end of scoreRaise and
	/// again after an ad or achievement payout.
	/// </summary>
	public const int PACHINKO_MONEY    = 75;
	/// <summary>
	/// Static, so the values survive until dip reads them to report whether an offered ad was
	/// watched, after which dip clears both.
	/// </summary>
	public static bool showed_the_ad = false;
	public static bool watched_the_ad = false;

	public static EndLevelUI instance;
	/// <summary>
	/// Static count of attempts: scoreRaise adds one per finished run, and evaluateStars resets it
	/// to zero after analytics has reported it.
	/// </summary>
	public static int tries = 0;
	/// <summary>
	/// Stays 1 until the first spawnBar call sets it to 2. The rate banner is only considered while
	/// it is 1, and it doubles the last delay before the next banner.
	/// </summary>
	private int twobar = 1;
	/// <summary>
	/// Keys of the banners dictionary; each type can be on screen at most once, because
	/// Dictionary.Add throws on a duplicate key.
	/// </summary>
	enum BarType { Pachinko, Advert, Cheevo, Next, World, Challenge, Heart, Rate, Trial };

	public Animator[] stars;
	public Transform[] dials;
	/// <summary>
	/// Stars earned in this run, 0 to 3. checkStars raises it by at most one per call.
	/// </summary>
	public int STARS = 0;
	public GameObject replayButton;
  public GameObject nextBar;
  public GameObject worldbar;
	public GameObject pachinkoBar;
	public GameObject showAdBar;
	public GameObject cheevoBar;
	public GameObject trialBar;
	public GameObject heartBar;
	public GameObject challengeBar;
	public GameObject rateBar;
	[HideInInspector]
	public bool win = false;

	[HideInInspector]
	public Text score;
	/// <summary>
	/// Shows the part of the raw score not yet counted into the bar during the count-up; MYmath
	/// shows the counted part.
	/// </summary>
	private Text math;
  public Text MYmath;
	public Text header;
	public Text header2;
	public Text ace;
	public Text clutch;
	
	public RectTransform pointsbar;
	public string[] smash3;
	public string[] smash2;
	public string[] smash1;
	public string smash0;

	public ParticleSystem sparkle;
	public ParticleSystem loveParticle;
	public GameObject treasure;

	public AudioClip chaching;
	public AudioClip dading;
	public AudioClip heartFX;
	public AudioClip heartblurb;
	public GameObject coinConfetti;

	/// <summary>
	/// Number of hearts worked out by evaluateStars, later emitted as particles and passed to
	/// GameManager.addLove.
	/// </summary>
	private int love = 0;
	private int points = 0;
	/// <summary>
	/// One-star threshold. Two stars sit between it and three times it, and three stars need three
	/// times it.
	/// </summary>
	private int minPoints;
	private int points_per_tram;

	/// <summary>
	/// While true, taps on banners and the replay button are ignored. It is set before a scene
	/// change or coin payout and cleared when a payout ends.
	/// </summary>
	private bool outro   = false;
	/// <summary>
	/// Set by a tap during the count-up or at the end of scoreRaise; while false, the coroutine
	/// pauses between steps.
	/// </summary>
	private bool loaded  = false;
	private bool showpachinko = false;
	/// <summary>
	/// Becomes true half a second into scoreRaise, so Update only accepts a skip tap after that.
	/// </summary>
	private bool activeload = false;
	private bool firsttime = false;

	private static int world;
	private static int level;
	private Cheevo cheevo;
	private bool freemoney = false;
  /// <summary>
  /// World index unlocked in this run by evaluateStars, or 0 when none. scoreRaise shows a World
  /// banner when it is above 0.
  /// </summary>
  private int unlockworld;
	private int initialscore; 							// For tutorial.
	/// <summary>
	/// Saved copy of GameManager.trialSmashy, taken before the Trial branch of spawnBar clears it,
	/// so tapTrialPurchase still knows what to buy.
	/// </summary>
	private int trialguy; 									// For trials.

	private bool challengecomplete = false;

  /// <summary>
  /// Count of banners spawned so far; the optional trial, pachinko, achievement and rate banners
  /// are only added while it is under 3.
  /// </summary>
  private int bars;
  private Dictionary<BarType, GameObject> banners;
	/// <summary>
	/// Static and started far in the past, so the ADTIMER gap is already met at the first check
	/// after launch.
	/// </summary>
	public static float timeOfLastAd = -1000000;
	/// <summary>
	/// Reads LevelManager and GameplayManager instances, so those must already exist when this
	/// component awakes.
	/// </summary>
	void Awake () 
	{
		instance = this;
    banners = new Dictionary<BarType, GameObject> ();
		world = GameManager.currentworld;
		level = GameManager.currentlevel[world];
		score = GameObject.Find("TrampolineCount").GetComponent<Text> ();
		score.GetComponent<Canvas> ().sortingOrder = 100;
		math  = GameObject.Find("Score").GetComponent<Text> ();
		Invoke("activate", 0.5f);
		points = 0;
		// Example: brickMultiplier 1 and 20 bricks give a one-star threshold of 2000 points.
		minPoints = (int)(LevelManager.instance.brickMultiplier * 100 * GameplayManager.instance.totalbricks);
		// Integer division. With minPoints 2000 and threeStars 5, each trampoline left is worth
		// 4000 / 5 = 800 points.
		points_per_tram = minPoints * 2 / LevelManager.instance.threeStars;
		dials [0].transform.localPosition = new Vector3 (-1.75f + 0, 0.32f, 0);
		// Places the second-star dial along a 3.5-unit track from -1.75. With twoStars 3 and
		// threeStars 5, x = -1.75 + 3.5 * 0.6 = 0.35.
		dials [1].transform.localPosition = new Vector3 (-1.75f + 3.5f*((float)(LevelManager.instance.twoStars)/(float)(LevelManager.instance.threeStars)), 0.32f, 0);
	  	// The highscore index can be out of range, so a failed lookup leaves firsttime false
	  	// instead of stopping Awake.
	  	try {
	  		firsttime = (GameManager.highscores[world, level] == 0);
		} catch {
		}
		print("First time?"+firsttime);
		// Highscore of world 0, level index 2, taken before this run saves its own. The Next
		// banner test at the end of scoreRaise uses it.
		initialscore = GameManager.highscores [0, 2]; // For tutorial.

		// Clearing the event first drops every earlier subscriber, including handlers of earlier
		// screens, so only this instance reacts to a purchase.
		StoreEvents.OnMarketPurchase = null;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
	}

	void Update() 
	{
		// A tap after activeload turns on skip mode: the coroutine stops waiting between steps,
		// and the screen shakes once as feedback.
		if (!loaded && activeload && Input.GetMouseButtonDown (0)) 
		{
			loaded = true;
			Shake.instance.shake (1, 1);
		}
	}

	/// <summary>
	/// Runs half a second after Awake by Invoke. It first makes a static Android call with
	/// "interstitial" and 5, then starts the score sequence only if the score text was found.
	/// </summary>
	void activate()
	{
		Debug.Log ("====>EndLevelUI.activate===");

		AndroidJavaClass ajc = new AndroidJavaClass ("edu.Ka"); 
		ajc.CallStatic ("showKds", "interstitial", 5); 

		if (score != null)
		{
			StartCoroutine (scoreRaise ());
		}
	}

	/// <summary>
	/// Drives the whole result sequence in order: count-up, bonuses, saving, headline, replay
	/// preview, love hearts and the banner stack. Every WaitForSeconds guarded by !loaded is
	/// skipped once the player taps.
	/// </summary>
	IEnumerator scoreRaise()
	{
		Debug.Log ("====>EndLevelUI.scoreRaise===");

		score.color = Color.white;
		// Counted here and reset in evaluateStars later in this same coroutine, so analytics sees
		// this run included.
		tries += 1;
		score.gameObject.layer = LayerMask.NameToLayer ("UI");
		yield return new WaitForSeconds (0.5F); 
		activeload = true;
		int score_num = GameplayManager.instance.score;
		int trams_num_left = GameplayManager.instance.trampolinesLeft;
		float f = 0;

		// Pre-Clutchsquatch count up.
		while (f < 1) 
		{
			// f reaches 1 after about half a second of frames, not counting the star pauses, so
			// the count-up time does not depend on the score.
			f += Time.deltaTime*2;
			points = (int)(f*score_num);
      addScore(3);
			math.text = ""+Mathf.Max(0, score_num-points);
      MYmath.text = ""+points;

			// checkStars only returns true when a star is gained, so the count-up pauses half a
			// second on each new star.
			if (checkStars(points) && !loaded)
			{
				yield return new WaitForSeconds (0.5F);
			}
			yield return null;
		}
		// Snaps to the exact score, because the last step of f can stop short of or overshoot 1.
		points = score_num;
		math.text = "";
		MYmath.text = ""+points;
    

		// The clutch and ace bonus: two trampolines' worth, or fewer where the star thresholds are closer.
		int bonus = points_per_tram*Mathf.Min(2, LevelManager.instance.threeStars-LevelManager.instance.twoStars);

		// Add up score, clutch squatch
		if (trams_num_left == 0)
		{
			if (!loaded) 
			{
				yield return new WaitForSeconds (0.5F); 
			}
			AudioManager.instance.playSound (0);
      Shake.instance.shake(1,1);
			clutch.transform.parent.gameObject.SetActive (true);
			clutch.text = "CLUTCH +"+bonus;
			points = points + bonus;
			MYmath.text = ""+points;
			Achievements.addToAchievement (3, 1);
			addScore (30); // Fake above floor.
			if (checkStars (points))
			{
				checkStars(points);
				if (!loaded) 
				{
					yield return new WaitForSeconds (0.5F);
				}
			}
		}

		// Add up score, standard
		while (trams_num_left > 0) 
		{
			trams_num_left--;
			score.text = ""+trams_num_left;
			points = points + points_per_tram;
			MYmath.text = ""+points;
			addScore (30);
			if (checkStars (points) && !loaded)
			{
				yield return new WaitForSeconds (0.5F);
			}
			AudioManager.instance.playSound (0);
			if (!loaded)
			{
				yield return new WaitForSeconds (0.1F);
			}
		}

		// Add score, ace section
		if (GameplayManager.ace) 
		{
			if (!loaded) 
			{
				yield return new WaitForSeconds (0.5F); 
			}
			AudioManager.instance.playSound (0);
			ace.text = "ACE +"+(bonus+1);
			ace.transform.parent.gameObject.SetActive(true);
			points = points  + bonus + 1;
			MYmath.text = ""+points;
			Achievements.addToAchievement (2, 1);
			addScore (30); // Fake above floor.
			if (checkStars (points)) 
			{
				checkStars(points);
				if (!loaded) 
				{
					yield return new WaitForSeconds (0.5F);
				}
			}
		}

		// Newfangled star system implementation.
    GameManager.highscores [world, level] = Mathf.Max (GameManager.highscores [world, level], points);
		// Must run before evaluateStars, because both use STARS as final and evaluateStars then
		// records stars and unlocks.
		challengecomplete = checkChallenge (STARS);

		evaluateStars (STARS);
		achievementCheck ();
		GameManager.Save ();

		// Kept for the Cheevo banner and its tap handler; when it is null, no achievement banner
		// is spawned.
		cheevo = Achievements.showAchievement ();

		if (!loaded) 
		{
			yield return new WaitForSeconds (1);
		}

		score.gameObject.SetActive (false);
		// The headline is picked at random from the list for the star count. With no stars, the
		// single smash0 text is used.
		if (STARS == 3)
		{
			header.text = smash3[Random.Range(0, smash3.Length)];
		}
		else if (STARS == 2)
		{
			header.text = smash2[Random.Range(0, smash2.Length)];
		}
		else if (STARS == 1)
		{
			header.text = smash1[Random.Range(0, smash1.Length)];
		}
		else
		{
			header.text = smash0;
		}

    Debug.Log("====>EndLevelUI.scoreRaise==="+header.text);
    header2.text = header.text;
		if (!loaded) 
		{
			AudioManager.instance.playSound (5);
		}

		// Replay preview, run only where recording is supported or in the editor. It tags the
		// recording, stops it, and shows the replay button.
		if (Everyplay.IsSupported() || Application.isEditor) 
		{
			Everyplay.SetMetadata("level_name", GameManager.currentlevel[world]+1);
			Everyplay.SetMetadata("stars", STARS);
			Everyplay.SetMetadata("flavor", header.text);
			Everyplay.SetMetadata("world", world+1);
			Everyplay.SetMetadata("smashy", GameManager.smashies[GameManager.currentSmashy]);
			Everyplay.StopRecording();

			yield return new WaitForSeconds (0.3F);
			replayButton.SetActive (true);
			AudioManager.instance.playSound (0);
			// Objects tagged "circle" are destroyed so they do not cover the preview model.
			GameObject[] circles = GameObject.FindGameObjectsWithTag ("circle");
			for (int i = 0; i < circles.Length; i++)
			{
				Destroy(circles[i]);
			}
			// Spawns a copy of the current smashy, scaled 1.8 times and turned toward the camera,
			// and sets trigger "W" on each of its animators.
			GameObject clone = Instantiate (GameManager.smashyResourceLoader (GameManager.currentSmashy));
			clone.transform.position = new Vector3 (0, 4.0F, -1.5F);
			clone.transform.Rotate (-5, -15, 3);
			clone.transform.localScale = clone.transform.localScale * 1.8f;
			Animator[] anims = clone.GetComponentsInChildren<Animator>();
			for (int i = 0; i < anims.Length; i++) 
			{
				anims[i].SetTrigger("W");
			}
			if (GameManager.currentSmashy == 12) {
				AudioManager.instance.playSound(clone.GetComponent<WinSound>().sound());
			}
		}

		yield return new WaitForSeconds (0.3F);
		// Hearts show only for a smashy other than index 0 that is not bought and has at most 5
		// max hearts, the same test evaluateStars uses before adding love.
		if (GameManager.currentSmashy != 0 && 
		    !GameManager.boughtsmashies [GameManager.currentSmashy] && 
		    GameManager.smashyMAXhearts [GameManager.currentSmashy] <= 5) 
		{
			loveParticle.Emit (love);
			AudioManager.instance.playSoundPitched (heartblurb);
			// Example: 50 stored love gives an emission rate of 2 per second after the first burst
			// of love particles.
			loveParticle.emissionRate = GameManager.smashylove [GameManager.currentSmashy] / 25f;
			loveParticle.Play ();
		}

		bool adbar = false;
		if (unlockworld > 0) 
		{
			yield return new WaitForSeconds (0.5F);
			spawnBar (BarType.World);
		}
		
		if (challengecomplete) 
		{
			yield return new WaitForSeconds (0.5F);
			spawnBar (BarType.Challenge);
		}
		else if (GameManager.smashylove [GameManager.currentSmashy] - 25 * (GameManager.smashyMAXhearts [GameManager.currentSmashy] - 3) >= 25) 
		{
			yield return new WaitForSeconds (0.5F);
			spawnBar (BarType.Heart);
		}

		print ("Time since last ad: "+(Time.time-timeOfLastAd));
		// An ad is offered only if this level's ad is unwatched, a rewarded video zone reports
		// availability, the level is past world 0 levels 0 to 2, and ADTIMER seconds have passed.
		if (!GameManager.watched_ad [world, level] && AdColony.IsV4VCAvailable(MyV4VC.getZoneID(0)) 
		    && (level > 2 || world > 0) && (Time.time - timeOfLastAd > ADTIMER)) 
		{
			// Set before spawnBar, so the pachinko offer below is skipped even when spawnBar makes
			// no ad banner because no video is ready.
			adbar = true;
			yield return new WaitForSeconds (0.5F);
			spawnBar (BarType.Advert);
			timeOfLastAd = Time.time;
		}
		// A running trial takes the slot before pachinko, and pachinko also needs enough coins, a
		// smashy still locked, and no ad offer.
		if (bars<3) 
		{
			if (GameManager.trialSmashy != 0) 
			{
				yield return new WaitForSeconds (0.5F);
				spawnBar (BarType.Trial);
			}
			else if (GameManager.coins >= PACHINKO_MONEY && !GameManager.areAllSmashiesUnlocked() && !adbar)
			{
				yield return new WaitForSeconds (0.5F);
				spawnBar (BarType.Pachinko);
			}
		}
		// The achievement banner is held back on world 0 levels 0 and 1.
		if (bars<3 && cheevo!=null && !(GameManager.currentworld == 0 && GameManager.currentlevel [GameManager.currentworld] <=1)) 
		{
			yield return new WaitForSeconds (0.5F);
			spawnBar (BarType.Cheevo);
		}
		// From here on the remaining waits are not skipped, and a tap in Update no longer shakes
		// the screen.
		loaded = true;
		// Sets FLAGS[1] and saves before spawning, so this check passes at most once for a save.
		if (twobar == 1 && !GameManager.FLAGS [1] && GameManager.highscores [0, 14] > 0 && bars < 3) 
		{
			GameManager.FLAGS [1] = true;
			GameManager.Save ();
			spawnBar (BarType.Rate);
		}
		// The wait is 0.3 seconds when no banner was spawned and 0.6 seconds otherwise, since
		// spawnBar sets twobar to 2.
		yield return new WaitForSeconds (0.3F*twobar);
		// The Next banner is left out only on world 0, level index 2, while FLAGS[3] is unset and
		// that level had no highscore when the screen opened.
		if (GameManager.currentlevel [0] != 2 || GameManager.currentworld != 0 || GameManager.FLAGS [3] || initialscore > 0) 
		{
			spawnBar (BarType.Next);
		}
		yield return new WaitForSeconds (0.3F);
	}


	/// <summary>
	/// Counts a challenge only with smashy 7 unlocked, three stars, the current smashy set as this
	/// level's challenge, and the challenge flag on. Each success adds one to that smashy's
	/// challenge count.
	/// </summary>
	private bool checkChallenge(int starcount)
	{
		if (GameManager.unlockedsmashies [7] && starcount == 3 && 
		    GameManager.CHALLENGES [world, GameManager.currentlevel [world]] == GameManager.currentSmashy && 
		    GameManager.currentChallenges [world, GameManager.currentlevel [world]]) 
		{
			GameManager.activeChallenges [GameManager.currentSmashy]++;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Love example: a first clear with 3 stars gives 3 + 1 - 1 = 3, a raise from 1 to 2 stars
	/// gives 2 - 1 = 1, and a repeat 3 stars gives 3 - 2 - 1 = 0, floored at 0.
	/// </summary>
	private void evaluateStars(int starcount)
	{
		love = starcount;
		int before = GameManager.totalStars ();
		if (GameManager.stars [world, GameManager.currentlevel [world]] < starcount) 
		{
			if (GameManager.stars [world, GameManager.currentlevel [world]] == 0) 
			{
				love = love + 1;
			}
			else 
			{
				love = love + 0;
			}
			GameManager.stars[world, GameManager.currentlevel[world]] = starcount;
		}
		else
		{
			// The 2 is taken off when the run does not beat the stored stars.
			love = love - 2;
		}
		love = love - 1;
		// Keeps the stored star count at 3 or below.
		if (GameManager.stars [world, GameManager.currentlevel [world]] > 3) 
		{
			GameManager.stars [world, GameManager.currentlevel [world]] = 3;
		}
		if (GameManager.smashystars [GameManager.currentSmashy, world, GameManager.currentlevel [world]] < starcount) 
		{
			GameManager.smashystars [GameManager.currentSmashy, world, GameManager.currentlevel [world]] = starcount;
		}
		int after = GameManager.totalStars ();
		// Only newly earned stars count toward achievement group 1, found from the change in the
		// total.
		if (after > before) 
		{
			Achievements.addToAchievementGroup(1, after-before);
			// Crossing 270 total stars in this run sets challenge count 7 to 5 and saves at once.
			if (before < 270 && after >= 270)
			{
				GameManager.activeChallenges[7] = 5;
				GameManager.Save();
			}
		}
		// World 2 is checked before world 1, so if both unlock in one run, unlockworld ends as 1.
		if (GameManager.highscores [1, 29] > 0 && !GameManager.unlockedworlds [2]) 
		{
			GameManager.unlockedworlds [2] = true;
			ChooseWorld.unlock = 2;
			unlockworld = 2;
		}
		if (GameManager.highscores [0, 29] > 0 && !GameManager.unlockedworlds [1])
		{
			GameManager.unlockedworlds [1] = true;
			ChooseWorld.unlock = 1;
			unlockworld = 1;
		}
		// Unlocks this level and the next; index 29 is the last level of a world, so it has no
		// next one.
		GameManager.unlockedlevels [world, GameManager.currentlevel [world]] = true;
		if (GameManager.currentlevel [world] < 29) 
		{
			GameManager.unlockedlevels [world, GameManager.currentlevel [world] + 1] = true;
		}
		// Called before tries is reset, so the event reports this attempt count.
		analytics (starcount);

		tries = 0;
		love = Mathf.Max (love, 0);
		// Love is added only for a qualifying smashy. Otherwise it is zeroed, so no heart
		// particles are shown later.
		if (GameManager.smashyMAXhearts [GameManager.currentSmashy] <= 5 && 
			!GameManager.boughtsmashies [GameManager.currentSmashy] && 
		    GameManager.currentSmashy != 0) 
		{
			GameManager.addLove (love);
		}
		else
		{
			love = 0;
		}
	}

  /// <summary>
  /// Stacks banners downward by count: the first at y 0.48, the second at -1.17, the third at
  /// -2.82.
  /// </summary>
  private void spawnBar(BarType type)
  {
    spawnBar (type, 0.48F - 1.65f*banners.Count);
  }

  private void spawnBar(BarType type, float ypos)
  {
		// Sets max hearts to 10 for a smashy whose "unlockskin" preference is "true". It runs on
		// every spawn, before any banner is built.
		if(PlayerPrefs.GetString("unlockskin"+GameManager.currentSmashy, "false").Equals("true")){
			//解锁皮肤 
			GameManager.smashyMAXhearts [GameManager.currentSmashy]=10;
		} 
    GameObject bar = null;
    // Set even when no banner ends up created.
    twobar = 2;
		if (type == BarType.Pachinko) 
		{
			bar = Instantiate (pachinkoBar);
			bar.GetComponentInChildren<Button> ().onClick.AddListener (() => loadPachinko ());
			AudioManager.instance.playSound (chaching);
			showpachinko = true;
		}
		else if (type == BarType.Advert) 
		{
			// No banner is created when no video is ready, and nothing is then added to banners or
			// counted.
			if (MyAndroidUtility.isVideoReady () != 0) 
			{
				bar = Instantiate (showAdBar);
				bar.GetComponentInChildren<Button> ().onClick.AddListener (() => loadAdvertisement ());
				bar.GetComponentInChildren<Text> ().text = "看视频获得 " + AD_MONEY + " 金币";
				showed_the_ad = true;
				AudioManager.instance.playSoundNoPitch (25);
			}
		}
		else if (type == BarType.Cheevo) 
		{
			bar = Instantiate (cheevoBar);
			bar.GetComponentInChildren<Button> ().onClick.AddListener (() => tapAchievement ());
			bar.GetComponent<AchievementNode> ().Spawn (cheevo);
			AudioManager.instance.playSound (dading);
		}
		else if (type == BarType.Trial) 
		{
			bar = Instantiate (trialBar);
			bar.GetComponentInChildren<Button>().onClick.AddListener(() => tapTrialPurchase());
			Text[] texts = bar.GetComponentsInChildren<Text>();
			string smashystring = "";
			// Turns the smashy's name into the label shown in the trial offer; an unknown name
			// leaves it empty.
			if (GameManager.smashies[GameManager.currentSmashy].Equals("Flamey"))
			{
				smashystring = "火焰";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Bomby"))
			{
				smashystring = "炸弹";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Puffy"))
			{
				smashystring = "小飞猪";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Shotty"))
			{
				smashystring = "菠萝";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Zip Zappy"))
			{
				smashystring = "两兄弟";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Cacty"))
			{
				smashystring = "多刺";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Spidey"))
			{
				smashystring = "蜘蛛侠";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Steve"))
			{
				smashystring = "发财猪";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Bunny"))
			{
				smashystring = "兔子";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Greedy"))
			{
				smashystring = "黑锅";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Spooky"))
			{
				smashystring = "面具";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Bully"))
			{
				smashystring = "莽撞牛";
			}
			else if (GameManager.smashies[GameManager.currentSmashy].Equals("Dunkey"))
			{
				smashystring = "驴";
			}

      texts[0].text = "想要永久拥有 " + smashystring + " 吗?";
			AudioManager.instance.playSound(chaching);
			// Fixed price text used when the store has no item for this smashy or the lookup
			// throws.
			string price="6元购买";
			try 
			{
				PurchaseWithMarket pwr = ((PurchaseWithMarket)(StoreInfo.GetPurchasableItemWithProductId(SmashyAssets.product(GameManager.currentSmashy)).PurchaseType));
				MarketItem item = pwr.MarketItem;
				if (item != null) 
				{
					if (item.MarketPriceAndCurrency != null) 
					{
						texts [1].text = item.Price.ToString ("n2") + " " + item.MarketCurrencyCode;
					}
					else 
					{
						texts[1].text = item.Price.ToString ("n2");
					}
				} 
				else 
				{
					texts [1].text = price;
				}
			} 
			catch 
			{
				texts [1].text = price;
			}
			// Ends the trial: the trial smashy is kept in trialguy, the previous smashy is put
			// back as current, and this is saved right away.
			trialguy = GameManager.trialSmashy;
			GameManager.trialSmashy = 0;
			GameManager.currentSmashy = GameManager.previousSmashy;
			GameManager.Save ();
		} 
		else if (type == BarType.Next) 
		{
			// Next uses the banner already in the scene, so it is not instantiated and keeps its
			// own position.
			bar = nextBar;
		}
		else if (type == BarType.World) 
    {
			bar = Instantiate (worldbar);
			bar.GetComponent<Button>().onClick.AddListener(() => loadWorld());
			bar.GetComponentInChildren<Text>().text = "世界 "+(unlockworld+1)+" 已解锁!";

			// Loads the planet prefab named after the unlocked world's number, so unlockworld 1
			// loads "Planets/2", and places it inside the banner's second child.
			GameObject planet = Instantiate(Resources.Load("Planets/"+(unlockworld+1))) as GameObject;
			planet.transform.SetParent(bar.transform.GetChild(1));
			planet.transform.localScale = new Vector3(1, 1, 1);
			planet.transform.localPosition = Vector3.zero;
			AudioManager.instance.playSound(dading);
    } 
		else if (type == BarType.Challenge) 
		{
			bar = Instantiate(challengeBar);
			// A count of 5 is shown as a skin unlock; below that the banner shows generic text.
			// Both show the progress as count/5.
			if (GameManager.activeChallenges [GameManager.currentSmashy] == 5)
			{
				bar.transform.GetChild(0).GetComponent<Text>().text = "皮肤已解锁: " + GameManager.smashies[GameManager.currentSmashy];
			}
			else
			{
				bar.transform.GetChild(0).GetComponent<Text>().text = "挑战完成!";
			}
			bar.transform.GetChild(1).GetComponent<Text>().text = string.Empty + GameManager.activeChallenges [GameManager.currentSmashy] + "/5";
		}
		else if (type == BarType.Heart) 
		{
			AudioManager.instance.playSound(heartFX);
			bar = Instantiate (heartBar);
			bar.GetComponent<Button>().onClick.AddListener(() => tapHeart());
			string ex = "!!!";
			// The suffix on the heart text depends on how many max hearts the smashy already has:
			// 4, then 5 or more.
			if (GameManager.smashyMAXhearts [GameManager.currentSmashy] == 4) 
			{
				ex = " 很多!!";
			}
			else if(GameManager.smashyMAXhearts [GameManager.currentSmashy] >= 5)
			{
				ex = " 永远!";
			}

			bar.transform.GetChild(0).GetComponent<Text>().text = GameManager.smashies[GameManager.currentSmashy]+" 爱你"+ex;
		}

    // Every created banner plays "popup", is parented under the first child and counted, then
    // stored by type. A second banner of the same type would throw on Add.
    if (bar != null)
    {
			bar.GetComponent<Animator>().SetTrigger("popup");
      bar.transform.SetParent(transform.GetChild(0));
			if (type!=BarType.Next) 
			{
				bar.transform.localPosition = new Vector3(-12, ypos, 0);
			}
      bars++;
      banners.Add(type, bar);
		}
  }

  /// <summary>
  /// Puts a new banner at the same height as an existing one. If the old type is not in banners,
  /// nothing happens.
  /// </summary>
  private void replaceBar(BarType oldbar, BarType newbar)
  {
    bool found = false;
    float ypos = 0;
    foreach (BarType type in banners.Keys)
    {
      if (oldbar == type)
      {
        ypos = banners[type].transform.localPosition.y;
        found = true;
      }
    }
    if (found)
    {
      // Only the dictionary entry is dropped; the old banner object is not destroyed here. bars
      // grows again in spawnBar.
      banners.Remove(oldbar);
      spawnBar(newbar, ypos);
    }
  }

  /// <summary>
  /// Drops a banner from the dictionary and slides up each banner lying below it. The banner itself
  /// is left to its own animation.
  /// </summary>
  private void removeBar(BarType bar)
  {
    Transform removed = banners[bar].transform;
    banners.Remove(bar);
    foreach (BarType type in banners.Keys)
    {
      // Compares world-space y, so only banners lower on screen than the removed one move.
      if (removed != null && banners[type] != null && banners[type].transform.position.y < removed.position.y)
      {
        StartCoroutine(moveUp(banners[type].transform));
      }
    }
  }

  /// <summary>
  /// Lower banners wait longer: at world y -3 the start is delayed 0.3 s. The slide then moves 1.65
  /// units, one stack step, in about a sixth of a second.
  /// </summary>
  IEnumerator moveUp(Transform bar)
  {
    yield return new WaitForSeconds(bar.position.y*-0.1f);
    float f = 0;
    float orig = bar.transform.localPosition.y;
    while (f < 1)
    {
      f += Time.deltaTime*6;
      bar.transform.localPosition = new Vector3(0, orig+f*1.65F, 0);
      yield return null;
    }
    bar.transform.localPosition = new Vector3(0, orig+1.65F, 0);
  }
	
	/// <summary>
	/// Only logs; nothing else happens on tap.
	/// </summary>
	public void rateUs()
	{
		Debug.Log("====>EndLevelUI.rateUS===");
	}

	/// <summary>
	/// Achievement progress for this run. Level index 2 counts for achievement 0, and some smashies
	/// have level and score conditions of their own.
	/// </summary>
	private void achievementCheck()
	{
		if (GameManager.currentlevel [world] == 2) 
    {
			Achievements.addToAchievement (0, 1);
		}
		switch(GameManager.currentSmashy)
		{
			case 0: 
				if (world == 1 && GameManager.currentlevel [world] == 20 && points >= 30000)
				{
					Achievements.addToAchievement (14, 1);
				} 
				break;
			
			case 1: break;
			case 2: break;
			
			case 3:
				if (world == 0 && GameManager.currentlevel [world] == 7 && points >= 20000)
				{
					Achievements.addToAchievement (16, 1);
				}
				break;

			case 4: break;
			case 5: break;

			case 6: 
				if (world == 0 && GameManager.currentlevel [world] == 12 && GameplayManager.instance.trampolinesLeft == 4) 
				{
					Achievements.addToAchievement (15, 1);
				}
				break;

			case 7: break;

			case 8: 
				if (SmashyBunny.achievement && world == 0 && GameManager.currentlevel [world] == 24) 
				{
					Achievements.addToAchievement (20, 1);
				}
				break;

			case 11: 
				if (SmashyBully.achievement && world == 1 && GameManager.currentlevel [world] == 4) 
				{
					Achievements.addToAchievement (19, 1);
				}
				break;
		}
    Achievements.checkCoinAchievement();
		// Adds the number of objects still tagged "coin" while achievement 24 is not negative.
		if (GameManager.achievements [24] >= 0) 
		{
			Achievements.addToAchievement (24, GameObject.FindGameObjectsWithTag ("coin").GetLength(0));
		}
    // Re-initialises achievements after all progress above is added.
    Achievements.Initialize();
	}

	/// <summary>
	/// Reports a world clear when the last level, index 29, is beaten, and a level clear on every
	/// call.
	/// </summary>
	private void analytics(int starcount) 
	{
		if (GameManager.currentlevel [world] == 29) 
		{
			Analytics.CustomEvent ("BeatWorld"+world, new Dictionary<string, object> 
			{
				{ "Smashies", GameManager.totalSmashies()},
				{ "WatchedAdsPct", GameManager.adPressedPct(world)},
				{ "Stars", GameManager.totalStars()},
				{ "Coins", GameManager.coins},
				{ "AchievementsUnlocked", Achievements.achievements.Count - Achievements.inProgressAchievements.Count}
			});
		}
		string TRIES = string.Empty + tries + " 次试炼";
		// Attempts above 3 share one label, so the tries value has five possible labels.
		if (tries > 3) 
		{
			TRIES = "4+ 次试炼";
		}
		string levelNumber = string.Empty + (GameManager.currentlevel [GameManager.currentworld] + 1);
		// Pads the level number to two digits, so level index 4 in world 0 reports "Lv 1_05".
		if (GameManager.currentlevel [GameManager.currentworld] + 1 < 10) 
		{
			levelNumber =  "0" + levelNumber;
		}
		Analytics.CustomEvent ("BeatLevel", new Dictionary<string, object> 
		    	{
				{ "Tries", TRIES},
				{ "Level", "Lv " + (GameManager.currentworld + 1) + "_" + levelNumber},
				{ "Stars", starcount + " stars"},
				{ "Smashy", string.Empty + GameManager.smashies[GameManager.currentSmashy]},
				{ "FirstTime", firsttime}
			});
    
	}

	private void addScore(int spark)
	{
		// Bar width is 5.25 times points over the three-star score: at three stars it reaches
		// 5.25, and it caps at 7 from about 4/3 of that score. Once capped, each call adds a coin
		// and plays sound 12.
		if (pointsbar.sizeDelta.x < 7)
		{
			pointsbar.sizeDelta = new Vector2(5.25F*((float)points/(float)(minPoints*3)), 0.3F);
			sparkle.transform.localPosition = new Vector3(-3.5f + 5.25f*((float)points/(float)(minPoints*3)), 0.32F);
			if (pointsbar.sizeDelta.x >= 7)
			{
				pointsbar.sizeDelta = new Vector2(7, 0.3F);
				sparkle.transform.localPosition = new Vector3(3.2f, 0.32f);
			}
		}
		else 
		{
			// POINT OVER FLOW!
			GUIManager.instance.addCoin();
			AudioManager.instance.playSound(12);
			pointsbar.sizeDelta = new Vector2(7, 0.3F);
		}
		sparkle.Emit(spark);
	}

	/// <summary>
	/// Tests the highest pending star first and returns after one gain, so a score past several
	/// thresholds needs one call per star.
	/// </summary>
	private bool checkStars(int x)
	{
		if (x >= minPoints*3 && STARS == 2)
		{
			STARS++;
			trigger(stars[2]);
			AudioManager.instance.playStars(2);
			return true;
		}
		// Second-star threshold. With minPoints 2000, twoStars 3 and threeStars 5 it is 2000 +
		// 4000 * 0.6 = 4400.
		if (x >= minPoints+(float)(minPoints*2)*(float)(LevelManager.instance.twoStars)/(float)(LevelManager.instance.threeStars) && STARS == 1)
		{
			STARS++;
			trigger(stars[1]);
			AudioManager.instance.playStars(1);
			return true;
		}
		if (x >= minPoints && STARS == 0)
		{
			STARS++;
			trigger(stars[0]);
			AudioManager.instance.playStars(0);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Breaks a coin effect just in front of the star, then starts the star's animation.
	/// </summary>
	private void trigger(Animator star)
	{
		ParticleManager.instance.breakCoin(star.transform.position+new Vector3(0,0,-2));
		star.SetTrigger ("start");
	}

	/// <summary>
	/// The sharing modal opens only while no outro is running.
	/// </summary>
	public void loadReplay()
	{
		if (!outro) 
		{
			Everyplay.ShowSharingModal();
		}
	}

	/// <summary>
	/// Static so scene-change paths can call it without a reference. It adds one to
	/// GameManager.last_ad and reports the ad outcome once, then returns whether an outro is
	/// running.
	/// </summary>
	public static bool dip()
	{
		if (instance != null && !instance.outro)
		{
			// Counted before any outcome is reported. A watched ad then sets the count back to 0.
			GameManager.last_ad++;
			if (showed_the_ad) 
			{
				if (watched_the_ad) 
				{
					string thisevent = "AdWatchedWin";
          // Add key-value pairs to describe the event
          // in a dictionary.
          Dictionary<string, object> eventData = new Dictionary<string, object>();
          eventData.Add("Current Coins", GameManager.coins);
          eventData.Add("LEVELSSINCELASTADWATCH", GameManager.levelsSinceAd());
          eventData.Add("Current Smashies", GameManager.howManySmashiesUnlocked());
          // Send the event to Analytics Core.
          Analytics.CustomEvent(thisevent, eventData);
					GameManager.last_ad = 0;
				}
				else 
				{
					string thisevent = "AdPassedWin";
          // Add key-value pairs to describe the event
          // in a dictionary.
          Dictionary<string, object> eventData = new Dictionary<string, object>();
          eventData.Add("Current Coins", GameManager.coins);
          eventData.Add("LEVELSSINCELASTADWATCH", GameManager.levelsSinceAd());
          eventData.Add("Current Smashies", GameManager.howManySmashiesUnlocked());
          // Send the event to Analytics Core.
          Analytics.CustomEvent(thisevent, eventData);
				}
			}
			// Cleared even when no ad was shown, so the next screen starts fresh.
			showed_the_ad = false;
			watched_the_ad = false;
		}
		// Without an instance it returns false.
		if (instance != null) 
		{
			return instance.outro;
		}
		return false;
	}

	/// <summary>
	/// dip runs before outro is set, so it still counts the level and reports the ad result.
	/// </summary>
	public void loadPachinko()
	{
		if (!outro) 
		{
			dip ();
			AudioManager.instance.playSound (19);
			banners[BarType.Pachinko].GetComponent<Animator>().SetTrigger ("widen");
      // Making it the last sibling draws the widening banner over the others.
      banners[BarType.Pachinko].transform.SetAsLastSibling();
			outro = true;
			// The one-second delay lets the "widen" animation play before the scene loads.
			Invoke ("loadPachinko2", 1.0f);
		}
	}


	private void loadPachinko2() 
	{
		Application.LoadLevel("pachinko");
	}

	/// <summary>
	/// Unlike the pachinko path, this has no outro guard and loads the worlds scene at once, with
	/// the new world selected and saved.
	/// </summary>
	public void loadWorld()
	{
		dip ();
		AudioManager.instance.playSound (19);
		outro = true;
		GameManager.currentworld = unlockworld;
		GameManager.Save ();
		Application.LoadLevel ("worlds");
	}

	/// <summary>
	/// Buys the smashy saved in trialguy, not the current one, which spawnBar has already set back;
	/// nothing happens if it is already unlocked.
	/// </summary>
	public void tapTrialPurchase()
	{
		if (!GameManager.unlockedsmashies [trialguy]) 
		{
			IAPManager.instance.purchase (trialguy);
		}
	}

	/// <summary>
	/// Store callback for any market purchase. It reports the purchase, then waits for the unlock
	/// to close the trial banner.
	/// </summary>
	public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		// The reported amount is fixed at 0.99, or 2.99 for item "Greedy", not read from the store
		// price.
		decimal money = 0.99m;
		string nameofitem = pvi.ItemId;
		if ((pvi as VirtualItem).ItemId == "Greedy") 
		{
			money = 2.99m;
		}
		Analytics.Transaction(nameofitem, money, "USD", null, null);
		string thisevent = "SmashyPurchased";
    // Add key-value pairs to describe the event
    // in a dictionary.
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("Bought Smashy", (pvi as VirtualItem).ItemId);
    eventData.Add("Levels Beat", GameManager.getLevelsBeat());
    eventData.Add("Current Smashies", GameManager.howManySmashiesUnlocked());
    // Send the event to Analytics Core.
    Analytics.CustomEvent(thisevent, eventData);
		StartCoroutine (waitForPurchase());
	}

	/// <summary>
	/// Polls each frame until the current smashy is unlocked, then plays "cheevo" and removes the
	/// Trial banner.
	/// </summary>
	IEnumerator waitForPurchase()
	{
		while (!GameManager.unlockedsmashies [GameManager.currentSmashy])
		{
			yield return null;
		}
		if (GameManager.trialSmashy == GameManager.currentSmashy)
		{
			GameManager.trialSmashy = 0;
		}
		banners[BarType.Trial].GetComponent<Animator>().SetTrigger ("cheevo");
		removeBar (BarType.Trial);
	}

	/// <summary>
	/// The ContainsKey test lets only the first tap act, because removeBar takes the Heart entry
	/// out of banners.
	/// </summary>
	public void tapHeart()
	{
		if (!outro && banners.ContainsKey(BarType.Heart)) 
		{
			GameManager.smashyMAXhearts [GameManager.currentSmashy]++;
			GameManager.smashyhearts [GameManager.currentSmashy] = GameManager.smashyMAXhearts [GameManager.currentSmashy];
			GameManager.Save ();
			banners[BarType.Heart].GetComponent<Animator>().SetTrigger ("cheevo");
			// Event name carries the new heart count, for example "4HeartsUnlocked".
			string thisevent = GameManager.smashyMAXhearts [GameManager.currentSmashy] + "HeartsUnlocked";
      // Add key-value pairs to describe the event
      // in a dictionary.
      Dictionary<string, object> eventData = new Dictionary<string, object>();
      eventData.Add("Smashy", GameManager.smashies[GameManager.currentSmashy]);
      // Send the event to Analytics Core.
      Analytics.CustomEvent(thisevent, eventData);

			loveParticle.startSize = 1;
			loveParticle.Emit (10);
			loveParticle.Play ();
			removeBar (BarType.Heart);
			AudioManager.instance.playSound (heartFX);
		}
	}

	/// <summary>
	/// Redeems the shown achievement and starts a coin payout through addTreasure, which sets outro
	/// and so blocks other taps until the payout ends.
	/// </summary>
	public void tapAchievement()
	{
		if (!outro) 
		{
			AudioManager.instance.playSound (chaching);
			int coin = Achievements.redeemAchievement ();
			// redeem cheevo.
			addTreasure (coin);
			banners[BarType.Cheevo].GetComponent<Animator>().SetTrigger ("cheevo");

			// Removing the button stops a second redeem of the same achievement.
			Destroy (banners[BarType.Cheevo].GetComponent<Button> ());
			// A large enough reward turns the achievement banner into a pachinko banner after 3
			// seconds, unless a pachinko banner already exists.
			if (coin >= PACHINKO_MONEY && !GameManager.areAllSmashiesUnlocked () && !showpachinko) 
			{
				Invoke ("tapCheevoToPachinko", 3);
			} 
			else
			{
				removeBar (BarType.Cheevo);
			}
		}
	}

  /// <summary>
  /// Private and called by name; it spawns the Next banner on its own.
  /// </summary>
  private void spawnNextTutorial()
  {
    spawnBar(BarType.Next);
  } 

	/// <summary>
	/// Set before replaceBar so a later ad reward does not add a second pachinko banner.
	/// </summary>
	private void tapCheevoToPachinko()
	{
		showpachinko = true;
		replaceBar (BarType.Cheevo, BarType.Pachinko);
	}

  /// <summary>
  /// Only starts the video through a static Android call; the reward comes later through
  /// ZjzAddCoins.
  /// </summary>
  public void loadAdvertisement() 
	{
    Debug.Log("====>EndLevelUI.loadAdvertisement===="+freemoney);

		AndroidJavaClass ajc = new AndroidJavaClass ("edu.Ka"); 
		// The third argument carries this object's name, the method name ZjzAddCoins, and
		// "addcoins", the value ZjzAddCoins compares its argument with.
		ajc.CallStatic ("showKds", "video",2,this.name+",ZjzAddCoins,addcoins"); 
	}

	private void loadAdvertisement2()
	{
	} 
    
	// This function is called when the V4VC ad has completed.
	public void ShowResultAdColony()
	{
    // Only forwards to HandleShowResult, which pays the reward and updates the banners.
    Debug.Log("====>EndLevleUI.ShowResultAdColony====");
		HandleShowResult();
	}

	/// <summary>
	/// Amount handed from addTreasure to startCoins.
	/// </summary>
	int propercoinamount;
	
	/// <summary>
	/// Sets outro right away, even for a zero amount, but shows the treasure only when there are
	/// coins to pay.
	/// </summary>
	public void addTreasure(int coin)
  {
    outro = true;
		propercoinamount = coin;
    if (coin > 0)
      treasure.SetActive(true);
  }

	/// <summary>
	/// Pays out the amount stored by addTreasure through the given particle system, so addTreasure
	/// must run first.
	/// </summary>
	public void startCoins(ParticleSystem particles)
	{
		StartCoroutine (addTreasurePerSecond (propercoinamount, particles));
	}

	/// <summary>
	/// Pays 5 coins per tick every 0.1 s. 50 coins take 10 ticks, about one second; a remainder
	/// under 5 is not paid. It saves and clears outro at the end.
	/// </summary>
	IEnumerator addTreasurePerSecond(int coin, ParticleSystem particles)
	{

		int c = coin / 5;
		while (c > 0)
		{
			c--;
			particles.Emit(1);
			AudioManager.instance.playSound(12);
			GUIManager.instance.addCoin(5);
			yield return new WaitForSeconds(0.1F);
		}
		yield return new WaitForSeconds(0.3F);
		GameManager.Save ();
		outro = false;
	}


	/// <summary>
	/// Marks this level's ad watched and resets the ad timer, turns the ad banner into pachinko or
	/// removes it, then pays AD_MONEY.
	/// </summary>
	void HandleShowResult()
	{
		AudioManager.instance.playSound (chaching);
		treasure.SetActive (true);

		Debug.Log("The ad was successfully shown.");

		timeOfLastAd = Time.time;

		GameManager.watched_ad [world,level] = true;
		watched_the_ad = true;

		// Coins are not added yet here, so the reward is counted in ahead of the test.
		if (GameManager.coins + AD_MONEY >= PACHINKO_MONEY && !GameManager.areAllSmashiesUnlocked() && !showpachinko)
		{
			replaceBar (BarType.Advert, BarType.Pachinko);
		}
		else
		{
			removeBar(BarType.Advert);
		}
		// GUIManager coromutine.
		if (GUIManager.instance != null) {
			addTreasure (AD_MONEY);
		}
		// If no GUI.
		else 
		{
			GameManager.addCoins(AD_MONEY);
		}
		GameManager.recentAd = Time.time;

		// Counts the ad, records achievement 12 progress, and saves.
		GameManager.adAccumulator += 1;
		Achievements.addToAchievement (12, 1);
		GameManager.Save ();
	}

	/// <summary>
	/// Video result handler. On "addcoins" it marks the ad watched, disables the ad button, adds
	/// AD_MONEY, then replaces or removes the ad banner.
	/// </summary>
	public void ZjzAddCoins(string re)
	{
		if(re.Equals("addcoins"))
		{
			GameManager.watched_ad [world,level] = true;
			watched_the_ad = true;
			// Removing the button stops another tap from starting a second video for this banner.
			Destroy (banners[BarType.Advert].GetComponentInChildren<Button> ());
			if (GUIManager.instance != null) 
			{
				GUIManager.instance.addCoin(AD_MONEY);
			}
			else 
			{
				GameManager.addCoins(AD_MONEY);
			}
			// Coins were already added above, so the balance is tested without adding the reward
			// again.
			if (GameManager.coins >= PACHINKO_MONEY && !GameManager.areAllSmashiesUnlocked() && !showpachinko)
			{
				replaceBar (BarType.Advert, BarType.Pachinko);
			}
			else
			{
				removeBar (BarType.Advert);
			}
			AudioManager.instance.playSound (chaching);
			treasure.SetActive(true);
		}else if(re.Contains("adfailed")){
			AndroidJavaClass ajc = new AndroidJavaClass ("edu.Ka"); 
			ajc.CallStatic ("toast", "暂无广告"); 
		}
	}
}
