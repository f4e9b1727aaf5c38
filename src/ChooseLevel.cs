/*
 * Builds the level-select screen for the current world from the saved progress in GameManager.
 * Start picks the music, background and name list for the world, then spawns level buttons five at
 * a time and stops after the first group that is not yet fully open. It then places a bonus
 * progress bar under the last group shown, and adds a boss button in world 2 only. Selecting a
 * button records the level in GameManager.currentlevel and grows that button. pressButton loads
 * the recorded level's scene, and BackToWorld or Escape returns to the world map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChooseLevel : MonoBehaviour {
	public Transform slider;
	public Rigidbody2D sliderrigid;
	float prevpoint;
	public Text text;
	public Material greyout;
	public string[] names= new string[GameManager.LEVELS];
	public string[] names2 = new string[GameManager.LEVELS];
	public string[] names3 = new string[GameManager.LEVELS];
	public string[] names4 = new string[GameManager.LEVELS];
	public Color[] color;
	public GameObject[] worlds;
	public Transform worldSpot;
	public GameObject item;
	public GameObject longitem;
	public GameObject bossitem;
	GameObject centerObject;
	public float distanceBetween;
	public SpriteRenderer left;
	public AudioClip menuScrollSFX;
	public AudioClip buttonFX;
	public SpriteRenderer right;
	public Sprite[] backgrounds;
	public SpriteRenderer bg;
	public static Color yellow;
	public AudioClip[] music;
	public float friction;
	public GameObject coinbar;
	public AudioClip barup;
	/// <summary>
	/// Star count of the current bar group as left by the last visit, so the bar can start there
	/// and animate to the new total.
	/// </summary>
	public static int StarsForBonus;
	/// <summary>
	/// When set, buttons and the bar in groups whose bonus is not beaten get LevelButtonFall; Start
	/// clears it at the end so this happens once.
	/// </summary>
	public static bool newLevels;

	void Awake() {

		// Runs in Awake so saved data is loaded before Start reads GameManager arrays.
		GameManager.Load ();
		GameManager.configureChallenges ();
	}

	// Use this for initialization
	void Start () {
		Debug.Log ("====>ChooseLevel.Start====" + this.name);
		try
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.ralvelio.addwatchvideo.AddMoreGame");
			jc.CallStatic("GetUserInfoRemove");
		}
		catch
		{
			Debug.Log ("====> btnBackGetUserInfoAdd==catch" );  
		}

		//change music
		if(Music.instance != null){
			// The clip is replaced only when it differs, so music keeps playing without restarting
			// when the world is unchanged.
			if (!Music.instance.source.clip.Equals (music[GameManager.currentworld]))
			{
				Music.instance.source.clip = music[GameManager.currentworld];
				Music.instance.source.Play ();
				Music.instance.source.pitch = 1;
			}
		}


		// World 0 keeps the names array; worlds 1 to 3 swap in their own list.
		if (GameManager.currentworld == 1) {
			names = names2;
		}else if(GameManager.currentworld == 2) {
			names = names3;
		}else if(GameManager.currentworld == 3) {
			names = names4;
		}

		yellow = new Color (1, 1, 0, 0.6f);
		bg.sprite = backgrounds [GameManager.currentworld];

		int group = 0;
		// for all levels
		for (int j = 0; j < 30; j++) {
			// Five levels form a group, so j of 0 to 29 gives groups 0 to 5.
			group = j / 5;
			
			if (GameManager.totalStarsInGroup (group) >= 12) {
				spawnButton (j);
				continue;
			}
			if (group < 6 && GameManager.highscores [GameManager.currentworld, (group + 1) * 5] > 0) {
				spawnButton (j);
				continue;
			}
			// A group that passes neither test above is the last one shown, and the loop breaks at
			// its fifth level. Its buttons appear only when the previous bonus is beaten, or it is
			// group 0. Example: group 0 has 8 stars and nothing in group 1 is played, so levels 0
			// to 4 spawn and the loop ends with group 0.
			if (group > 0) {
				if (GameManager.beatbonuslevel [GameManager.currentworld, group - 1]) {
					spawnButton (j);
					if ((j + 1) % 5 == 0)
						break;
					//break if new column
				} else {
					if ((j + 1) % 5 == 0)
						break;
				}
			} else {
				spawnButton (j);
				if ((j + 1) % 5 == 0)
					break;
			}
		}
		// If the last group was reached but its previous bonus is unbeaten, its buttons were not
		// spawned, so the bar and slider size use the group before it.
		if (group > 0)
			if (!GameManager.beatbonuslevel [GameManager.currentworld,group - 1])
				group--;


		// The slider grows 4.6 units per shown group; with group 0 the height is 7.
		slider.GetComponent<RectTransform> ().sizeDelta = new Vector2 (5.9f, group * 4.6f + 7f);

		if (group == 5 || GameManager.highscores [GameManager.currentworld, 29] > 0) {
			//unlocked bonus world, so do not need the coin bar anymore


			slider.GetComponent<RectTransform> ().localPosition = new Vector3 (0, -100f, 0);	
			Destroy (coinbar);
		}else {
			if (newLevels && !GameManager.beatbonuslevel[GameManager.currentworld,group]) {
				coinbar.AddComponent<LevelButtonFall> ();
			}

			coinbar.transform.position = new Vector3 (0, group * 2 * distanceBetween - 14.6f + group * 0.3f, 0);
			coinbar.GetComponentInChildren<BonusBar> ().index = group;
			coinbar.transform.parent = slider;
			//stars added in different level
			Transform subbar = coinbar.transform.GetChild (0).FindChild("Bar");
			// The old count has reached 12 while this group's bonus is still unbeaten, so the bar
			// is shown as already full.
			if(StarsForBonus >= 12 && !GameManager.beatbonuslevel[GameManager.currentworld,group]) {
				//just unlocked
				coinbar.GetComponentInChildren<Animator> ().SetBool ("already", true);

			} else if (StarsForBonus != GameManager.totalStarsInGroup (group)) {
				StartCoroutine(LerpBonusBar (subbar));
			}
			if (GameManager.totalStarsInGroup (group) == 0) {
				subbar.GetComponentInChildren<ParticleSystem> ().emissionRate = 0;
			}
			slider.GetComponent<RectTransform> ().localPosition = new Vector3 (0, -100f, 0);
			// The bar starts at the old count: x = -5.32 + 5.32 * min(1, stars/12), so 6 stars
			// gives -2.66 and 12 or more gives 0.
			subbar.localPosition = new Vector3 (-5.32f + 5.32f * Mathf.Min (1, StarsForBonus / 12f), 0, 0);

			// LerpBonusBar waits a second before reading this, so it animates toward the new total
			// set here.
			StarsForBonus = GameManager.totalStarsInGroup (group);
			coinbar.transform.GetChild (0).FindChild ("Stars").GetComponent<Text> ().text = string.Empty+Mathf.Min(StarsForBonus,12)+ "/12";
		}

		if (GameManager.currentworld == 2){
			slider.GetComponent<RectTransform> ().sizeDelta = new Vector2 (5.9f, group * 4.6f + 10f);
			//boss stuff
			//put boss button in
			//where 30th button is would be
			int j = 30;
			// The spawn position is replaced below by a fixed local position above the grid.
			GameObject bossbutton = (GameObject)Instantiate(bossitem, new Vector3(0-0, j/5*2*distanceBetween-18 + j/5*0.3f+0, 0), Quaternion.identity);
			print(j/5*2*distanceBetween-18 + j/5*0.3f);
			bossbutton.name = string.Empty+(j+1);
			bossbutton.transform.parent = slider;
			bossbutton.transform.localPosition = new Vector3(0,28.9f,0);
			LevelButton levelButton = bossbutton.GetComponent<LevelButton>();
			// The boss stays locked until level 30 of world 2 has a highscore above 1.
			if (GameManager.highscores [2, 29]<=1) {
				levelButton.locked = true;
				levelButton.text2.text = "未解锁";
				levelButton.stars[0].enabled = false;
				levelButton.stars[1].enabled = false;
				levelButton.stars[2].enabled = false;
			}
		}
		newLevels = false;
	}


	IEnumerator LerpBonusBar(Transform tf){
		yield return new WaitForSeconds (1f);
		if (AudioManager.instance != null)
		{
			AudioManager.instance.playSound(barup);
		}


		float count = 0;
		//for shake
		Vector3 old = tf.localPosition;
		// Same formula as the starting position, now with the updated star count.
		Vector3 newps = new Vector3(-5.32f + 5.32f * Mathf.Min (1, StarsForBonus/12f),0,0);
		Shake.instance.shake (3f, 1f);
		while (count < 1) {
			// Count reaches 1 after about one second of frames, which ends the lerp.
			count += Time.deltaTime;//rate
			tf.localPosition = Vector3.Lerp (old, newps, count);
			yield return null;
		}
		tf.localPosition = newps;
		if (StarsForBonus >= 12) {
			print("ok");
			// A full bar sends "play" up the hierarchy.
			tf.SendMessageUpwards ("play");
		}
	}

	void spawnButton(int j) {
		GameObject button;
		//possible positions
		if (j%5 <= 2) {
			// Levels 0 to 2 of a group sit in one row at x of -1.8, 0 and 1.8. Levels 3 and 4 use
			// the long prefab at x of -1.34 and 1.34, one distanceBetween higher.
			button = (GameObject)Instantiate (item, new Vector3 ((j % 5 - 1) * 1.8f, j / 5 * 2 * distanceBetween - 18 + j / 5 * 0.3f + 0, 0), Quaternion.identity);
		} else {
			button = (GameObject)Instantiate (longitem, new Vector3 ((j % 5 - 3.5f)*2.68f,(j / 5 * 2+1)*distanceBetween - 18 + j / 5 * 0.3f + 0, 0), Quaternion.identity);
		}
		// The object name is the 1-based level number.
		button.name = string.Empty+(j+1);
		button.transform.parent = slider;
		button.transform.SetAsFirstSibling ();

		if (newLevels && !GameManager.beatbonuslevel[GameManager.currentworld,j/5]) {
			button.AddComponent<LevelButtonFall> ();
		}
		LevelButton levelButton = button.GetComponent<LevelButton>();
		// Level 0 always counts as unlocked. An unlocked level with no name entry is still shown
		// as locked.
		if (j ==0 || GameManager.unlockedlevels [GameManager.currentworld, j]) {
			if (this.names [j+1] != null){
				Debug.Log ("====>ChooseLevel.names====" + this.names [j+1]);
				levelButton.text2.text = this.names [j+1];
				// Random.Range over ints gives 0 to 2, so the world color is scaled by 0.93, 1.08
				// or 1.23; adding alpha 1 keeps the color opaque.
				levelButton.image.color = color [GameManager.currentworld] * (0.93f + Random.Range (0, 3) * 0.15f) + new Color (0, 0, 0, 1);
				levelButton.image.GetComponent<Shadow> ().effectColor = levelButton.image.color*0.6f;

			}
			else{
				levelButton.locked = true;
				levelButton.text2.text = "未解锁";
				levelButton.image.color = Color.gray*(0.75f+Random.Range(0, 3)*0.12f)+new Color(0,0,0,1);
				levelButton.stars[0].enabled = false;
				levelButton.stars[1].enabled = false;
				levelButton.stars[2].enabled = false;
			}
		} else {
			levelButton.locked = true;
			levelButton.text2.text = "未解锁";
			levelButton.image.color = Color.gray*(0.75f+Random.Range(0, 3)*0.12f)+new Color(0,0,0,1);
			levelButton.stars[0].enabled = false;
			levelButton.stars[1].enabled = false;
			levelButton.stars[2].enabled = false;
		}

	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			BackToWorld();
		}
	}

	/// <summary>
	/// Restores the previous selection to normal size, then stores i as the world's current level,
	/// which grow and pressButton read.
	/// </summary>
	void changeCenterObject (GameObject newCO, int i) {
		if (centerObject != null) {
			centerObject.transform.localScale = new Vector3 (1, 1, 1);
		}
		if (AudioManager.instance != null) 
		{
			AudioManager.instance.playSound(menuScrollSFX);
		}


		centerObject = newCO;

		GameManager.currentlevel [GameManager.currentworld] = i;
		if (i != 0) {
			int current = GameManager.stars [GameManager.currentworld, i-1];
		}
		StartCoroutine (grow (centerObject.transform, i));

	}

	IEnumerator grow(Transform t, int i) {
		// Grows 5% per frame; from scale 1 it passes 1.4 after 7 frames. It stops early if another
		// level is selected.
		while (t.localScale.x < 1.4f && GameManager.currentlevel [GameManager.currentworld] == i) {
			t.localScale *= 1.05f;
			yield return null;
		}
		if (GameManager.currentlevel [GameManager.currentworld] == i)
			t.localScale=new Vector3(1.4f,1.4f,1.4f);
		else
			t.localScale=new Vector3(1,1,1);
	}

	public void pressButton() {
		if (AudioManager.instance != null) {
			AudioManager.instance.playSound (buttonFX);
		}

		// The scene name is 1-based, so world 0 and level 4 load "level_1_5".
		Application.LoadLevel ("level_" + (GameManager.currentworld + 1) + "_" + (GameManager.currentlevel [GameManager.currentworld] + 1));
	}

	public void BackToWorld() {
		if (AudioManager.instance != null) 
		{
			AudioManager.instance.playSound(buttonFX);
		}
			Application.LoadLevel ("worlds");
	}
}
