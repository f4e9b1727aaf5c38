/*
 * Runs the world-selection screen. Planets sit as children of a slider that a finger drags
 * sideways through a Rigidbody2D, and the slider springs back to the current world's slot when
 * released. Start unlocks worlds from GameManager scores and unlocked smashies and greys out
 * locked planets. When a world has just been unlocked, Start schedules UnlockWorld, whose
 * WhitenPlanet coroutine fades that planet to white and then centres it. Update follows the planet
 * nearest the centre and passes it to changeCenterObject, which refreshes the points, title and
 * buttons. The static able flag blocks input and the play button during the tutorial and the
 * unlock animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChooseWorld : MonoBehaviour {

	public static bool able = true;

	public Transform slider;
	public Rigidbody2D sliderrigid;
	private float prevpoint = 0;
	public Text text, header;
	public Material greyout;

	public GameObject button, relaybutton;
	private GameObject centerObject;
	public int distanceBetween;

	public AudioClip menuScrollSFX;
	public AudioClip buttonFX;
	public SpriteRenderer title;

	public Text points;
	public AudioClip[] music;
	public GameObject tutorialWindow;
	public AudioClip unlockworldFX;
	public static int unlock = 0;
	public GameObject bgparticle;

	public GameObject audioManager;

	/// <summary>
	/// Loads saved progress before Start reads the GameManager arrays.
	/// </summary>
	void Awake () {
		GameManager.Load ();
		Debug.Log ("====>ChooseWorld.Awake====" + this.name);
	}

	void Start () {
		// Creates the audio manager only if none exists, and names it so later scene loads find it
		// and do not add a duplicate.
		if(GameObject.Find ("AudioManager") == null){
			GameObject audioManagerinstance = Instantiate (audioManager);
			audioManagerinstance.name = "AudioManager";
		}
		// Hides the title for one second. activate then shows it and may open the tutorial.
		if(GameObject.Find("Title")!=null){
		title.enabled = false;
		Invoke("activate", 1.0f);
		}

		GameManager.unlockedworlds [0] = true;
		GameManager.totalStars ();
		// Checks run in order, so the last match sets unlock. If worlds 1 and 2 both qualify,
		// unlock ends as 1 and world 2 is marked unlocked without an animation. Owning smashy 7
		// then overrides both with world 3.
		if(GameManager.highscores[1,29]>0 && !GameManager.unlockedworlds[2]){
		GameManager.unlockedworlds [2] = true;
		unlock = 2;
		}
		if(GameManager.highscores[0,29]>0 && !GameManager.unlockedworlds[1]){
			GameManager.unlockedworlds [1] = true;
			unlock = 1;
		}
		if(!GameManager.unlockedworlds[3] && GameManager.unlockedsmashies[7]){
			GameManager.unlockedworlds[3] = true;
			unlock = 3;
			GameManager.currentworld = 3;
		}
		// Each world has a slot at -index × distanceBetween; for example, world 2 with
		// distanceBetween 10 sits at x = -20.
		slider.transform.position = new Vector3 (-GameManager.currentworld * distanceBetween, 0, 0);
		changeCenterObject (slider.GetChild (GameManager.currentworld).gameObject, GameManager.currentworld);

		
		int i = 0;
		foreach (Transform child in slider) {
			if(child.CompareTag ("Planet")){
				// Planets are counted by their Planet tag. The planet being unlocked is also
				// greyed, so WhitenPlanet has something to fade from.
				if(!GameManager.unlockedworlds[i] || (unlock > 0 && unlock == i)){
				MeshRenderer[] meshRenderers = child.GetComponentsInChildren<MeshRenderer> ();
				for (int j=0; j<meshRenderers.Length; j++) {
					Material[] materials = new Material[meshRenderers [j].sharedMaterials.Length];
					for (int k=0; k<meshRenderers[j].sharedMaterials.Length; k++) {
						materials [k] = greyout;
					}
					
					meshRenderers [j].materials = materials;
				}
					child.FindChild("locked").gameObject.SetActive(true);
				}
				i++;
			}
		}

		// Every world's current level returns to 0 each time this screen starts.
		for (int w=0; w < GameManager.WORLDS; w++) {
			GameManager.currentlevel [w] = 0;
		}

		if (unlock > 0) {
						Invoke ("UnlockWorld", 1);
				}
		
		Debug.Log ("====>ChooseWorld.Start==gear==" + gameObject.transform.FindChild ("Canvas/gear").transform.position);
		Debug.Log ("====>ChooseWorld.Start==Header==" + gameObject.transform.FindChild ("Canvas/Header").transform.position);
		// Logs the gear and Header positions, then overrides them with fixed world-space
		// positions.
		gameObject.transform.FindChild ("Canvas/gear").transform.position = new Vector3 (2.3f, 5, 0);
		gameObject.transform.FindChild ("Canvas/Header").transform.position = new Vector3 (0.3f, 1.7f, -0.9f);
	}

	void activate(){
		title.enabled = true;
		// Opening the tutorial clears able, and nothing in this class sets it back except the end
		// of WhitenPlanet.
		if (GameManager.update) {
						Instantiate (tutorialWindow);
						GameManager.update = false;
						able = false;
				} 
	}

	void UnlockWorld(){
		if (Music.instance != null) {
						Music.instance.lowerVolume ();
				}
		AudioManager.instance.playSound (unlockworldFX);
		StartCoroutine (WhitenPlanet ());
		// Saves the unlock and attaches the background particles to the planet container at the
		// unlock index. It then loads prefab "Planets/(unlock+1)" into its NewPlanet child; for
		// example, unlock 2 loads "Planets/3".
		GameManager.unlockedworlds [unlock] =  true;
		GameManager.Save ();
		print ("Planets/" + (unlock-1));
		bgparticle.SetActive (true);
		bgparticle.transform.SetParent (transform.FindChild ("Objects").GetChild (unlock));
		bgparticle.transform.localPosition = Vector3.zero;
		GameObject unlockedPlanet = Instantiate (Resources.Load ("Planets/" + (unlock+1))) as GameObject;
				unlockedPlanet.transform.parent = transform.FindChild ("Objects").GetChild (unlock).FindChild ("NewPlanet");
		unlockedPlanet.transform.localPosition = Vector3.zero;
		unlockedPlanet.transform.localScale = new Vector3 (1,1,1);

		transform.FindChild ("Objects").GetChild (unlock).GetComponent<Animation> ().Play ();
	}

	IEnumerator WhitenPlanet(){
		// Blocks input while the fade runs. The fade lasts about half a second, since lerp rises
		// by twice deltaTime each frame.
		able = false;
		float lerp = 0;
		MeshRenderer[] meshRenderers = transform.FindChild ("Objects").GetChild (unlock).GetComponentsInChildren<MeshRenderer>();
		// One copy of the grey material is shared by every renderer and recoloured each frame.
		// Renderers tagged metal keep their own materials.
		Material whiten = new Material(greyout);
		Shake.instance.shake (15, 1);
		while (lerp<1) {
			lerp += Time.deltaTime * 2;
			for (int i=0; i<meshRenderers.Length; i++) {
				Material[] materials = new Material[meshRenderers [i].sharedMaterials.Length];
				for (int j=0; j<meshRenderers[i].sharedMaterials.Length; j++) {
					if(!meshRenderers[i].CompareTag("metal")){
					materials [j] = whiten;
					materials[j].color = Color.Lerp(greyout.color, Color.white, lerp);
					meshRenderers [i].materials = materials;
					}
				}
			}
			yield return null;
		}
		able = true;
		if (Music.instance != null) {
				Music.instance.raiseVolume ();
		}
		// Centres the unlocked planet and clears unlock, so later code treats no world as pending.
		changeCenterObject (transform.FindChild ("Objects").GetChild (unlock).gameObject, unlock);
		unlock = 0;
	}

	// Update is called once per frame
	void Update () {

		if (able) {
						// Back button
						if (Input.GetKeyDown (KeyCode.Escape)) {
								// The back key calls a static exit method on an Android Java
								// class.
								AndroidJavaClass activity = new AndroidJavaClass ("edu.Ka");
								activity.CallStatic ("exit");
						}
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch (0);
				// Handle finger movements based on touch phase.
				switch (touch.phase) {
				// Only finger movement pushes the slider, with a force of horizontal delta ×
				// deltaTime × 100.
				case TouchPhase.Moved:
				
					float direction = Input.GetTouch (0).deltaPosition.x;
					sliderrigid.AddForce (new Vector2 (direction * Time.deltaTime * 100, 0));
					break;
				}
			} else {
				// With no touch, the slider is nudged by 0.2 per frame toward the current slot. A
				// dead zone of ±0.05 stops it from jittering.
				if (slider.transform.position.x < -GameManager.currentworld * distanceBetween - 0.05f) {
					sliderrigid.velocity += new Vector2 (0.2f, 0);
				} else if (slider.transform.position.x > -GameManager.currentworld * distanceBetween + 0.05f) {
					sliderrigid.velocity -= new Vector2 (0.2f, 0);
				}
			}
		}
		float min = 10000.0f;
		Transform closest = centerObject.transform;
		int count = 0, ID = 0;
		foreach (Transform child in slider) {
			if(child.CompareTag ("Planet")){
				float distance = Mathf.Abs (child.position.x);
				// The chosen planet is the one with the smallest x position, not the smallest
				// absolute distance.
				if(child.position.x < min) {
					min = distance;
					closest = child;
					ID = count;
				}
				count++;
			}
		}
		
		// The scroll sound plays and the data refreshes only when the chosen planet changes.
		if (!closest.Equals (centerObject.transform)) {
			
			if (AudioManager.instance != null) {
								AudioManager.instance.playSound (menuScrollSFX);
						}
			changeCenterObject (closest.gameObject, ID);
		}
		if (centerObject != null) {
			if(GameManager.unlockedworlds[GameManager.currentworld]){
			centerObject.transform.Rotate (new Vector3 (0.1f, 0.3f, 0));
			}
		}

		// Keeps the slider within 0.5 beyond the first and last slots and bounces it back. With 4
		// planets and distanceBetween 10, the lower limit is -30.5.
		if (slider.transform.position.x > 0.5f) {
			slider.transform.position = new Vector2 (0.5f,0);
			sliderrigid.velocity = new Vector2(-3,0);
		}else if(slider.transform.position.x < -distanceBetween*(count-1)-0.5f){
			slider.transform.position = new Vector2 (-distanceBetween*(count-1)-0.5f,0);
			sliderrigid.velocity = new Vector2(3,0);
			}
		}
	
	void changeCenterObject (GameObject newCO, int i) {
		
				centerObject = newCO;
				GameManager.currentworld = i;
		// count points
		int countpoints = 0;
		// Adds up all 30 level scores of world i. Points show only if the total exceeds 30 and the
		// last level has a score; for example, 12345 is shown as "12,345 分".
		for (int j = 0; j < 30; j++) {
			countpoints = countpoints + GameManager.highscores [i, j];
				}
		if (countpoints > 30 && GameManager.highscores [i, 29] > 0) {
						points.text = string.Format ("{0:#,###,###.##}", countpoints) + " 分";
				} else {
						points.text = string.Empty;
				}

				// Known planet names map to localized titles, and any other unlocked name gets an
				// empty title. Locked worlds show the locked text and hide the play button.
				if (GameManager.unlockedworlds [GameManager.currentworld]) {
			string t = "";
			if(centerObject.name.Equals ("BRICK LAND")){
				t = "砖地";
			}else if(centerObject.name.Equals ("ICY BLOCK")){
				t = "极寒之地";
			}else if(centerObject.name.Equals ("HOT PLANET")){
				t = "炎热之星";
			}else if(centerObject.name.Equals ("BIG ZIGGURAT")){
				t = "通灵塔";
			}
						setText (t);
			header.text = "世界 " + (i+1);
						button.SetActive (true);
				} else {
						setText ("未解锁");
						button.SetActive (false);
				}

				// Relay needs stars on the world's last level.
				if (GameManager.stars[GameManager.currentworld, 29] > 0 && GameManager.unlockedworlds[GameManager.currentworld]) {
						relaybutton.SetActive (true);
				} else {
						relaybutton.SetActive (false);
				}
	}
	
	void setText (string s) {
		// Stops every coroutine on this component, not only a previous typing run.
		StopAllCoroutines ();
		StartCoroutine (typing (s));
	}
	
	/// <summary>
	/// Reveals one more character every 0.05 s after an initial wait. A 4-character title takes
	/// five waits, about 0.25 s.
	/// </summary>
	IEnumerator typing (string s) {
		float t = 0.05f;

		yield return new WaitForSeconds (t);
		for (int i=0; i < s.Length; i++) {
			text.text = s.Substring (0, i);
			yield return new WaitForSeconds (t);
		}
		text.text = s;
	}

	public void pressButton () {
		// Saves, plays the button and camera animations, fades to black, and loads the menu one
		// second later.
		if (able) {
						GameManager.Save ();

						button.GetComponent <Animation> ().Play ();
						if (AudioManager.instance != null) {
								AudioManager.instance.playSound (buttonFX);
						}
						Camera.main.GetComponent <Animation> ().Play ();
						Fade.instance.fadeToBlack ();
						Invoke ("loadMenu", 1);
				}
	}

	/// <summary>
	/// Unlike pressButton, this does not check able. It restarts the music only when the world's
	/// track is not already playing.
	/// </summary>
	public void pressRelay () {

		GameManager.Save ();
		LevelManager.RELAY_MODE = true;
		relaybutton.GetComponent <Animation> ().Play ();
		if (Music.instance != null) {
			if(!Music.instance.source.clip.Equals(music[GameManager.currentworld])){
				Music.instance.source.clip = music[GameManager.currentworld];
				Music.instance.source.Play ();
			}
		}
		if (AudioManager.instance != null) {
			AudioManager.instance.playSound (buttonFX);
		}
		Camera.main.GetComponent <Animation> ().Play ();
		Invoke ("loadRelay", 1);
	}

	void loadMenu () {
		Destroy (GameObject.Find ("Bricks"));
		Destroy (GameObject.Find ("StarryNight"));
		Application.LoadLevel ("Menu");
	}

	void loadRelay () {
		Destroy (GameObject.Find ("Bricks"));
		Destroy (GameObject.Find ("StarryNight"));
		// Loads the first level of the current world; world 0 gives "Level_1_1".
		Application.LoadLevel ("Level_" + (GameManager.currentworld + 1) + "_" + 1);
	}

	public void EvlalioBuDanSuccess(string re){
		Debug.Log("====>ChooseSmashy.EvlalioBuDanSuccess===="+re);
		// Reads the stored id, with 0 as the default. The value 100 unlocks indices 0 to 99, and
		// any other value unlocks only that index, setting its maximum hearts to 10 and its
		// PlayerPrefs flag.
		int skinId = PlayerPrefs.GetInt ("zjzplayerid",0);
		if(skinId == 100){//全部解锁
			for(int i=0;i<skinId;i++){
				GameManager.unlockedsmashies[i] = true;
				GameManager.smashyMAXhearts[i] = 10;
				GameManager.Save();
				PlayerPrefs.SetString("unlockskin"+i,"true");
			}
			
		}else{//解锁某个
			AudioManager.instance.playSound (buttonFX);
			GameManager.unlockedsmashies[skinId] = true;
			GameManager.smashyMAXhearts[skinId] = 10;
			GameManager.Save();
			PlayerPrefs.SetString("unlockskin"+skinId,"true");
		}		
	}
}
