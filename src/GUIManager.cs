using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {
    
    const int CHANCE_OF_TRIAL = 50;
    const int LOSS_CHANCE_OF_TRIAL = 15;
    public static GUIManager instance;
    [HideInInspector]
    public static bool smashymenu;
    public GameObject pausewindow;
    public GameObject pauseRESTART;
    public GameObject pauseMENU;
    public static int newSmashy;
    public GameObject tutorialWindow, trySmashyWindow; 
    public GameObject points;
    public Text coin, trampolines, level, tutorial1, tutorial2;
    private float timeScale = 1;
    public Toggle pause;
    public GameObject chooseSmashy, chooseSmashyButton, menuButton;
    [HideInInspector]
    public Animator tramanim;
    [HideInInspector]
    public bool flashing = false;
    public ParticleSystem loveParticle;
    public Color def, pink;
	public AudioClip notifySFX;
    public Animation coinAnim;
    public Queue<GameObject> pointQueue;
	private bool hasTrialSmashy;
	public Image hitBottomNotifier;


	void Awake()
	{
        instance = this;
        pointQueue = new Queue<GameObject>();
        smashymenu = false;
        Debug.Log("====>GUIManager.width====" + Screen.width);
        Debug.Log("====>GUIManager.height====" + Screen.height);
        gameObject.transform.FindChild("PauseButton").gameObject.transform.position = new Vector3(-2.6f, 6,-0.7f);
        gameObject.transform.FindChild("Coin").gameObject.transform.position = new Vector3(2.5f, 6, -0.6f);
        gameObject.transform.FindChild("LevelNum").gameObject.transform.position = new Vector3(-2.3f, 6, 0);

        gameObject.transform.FindChild("MenuButton").gameObject.transform.position = new Vector3(2.6f, -5.8f, 0);        
        gameObject.transform.FindChild("ChangeSmashyButton").gameObject.transform.position = new Vector3(-2.6f, -5.8f, 0);
	}

	void Start()
	{
		if (Fade.instance != null)
		{
			Fade.instance.fadeFromYellow();
		}
        
		coin.text = "" + GameManager.coins;
		trampolines.text = "" + LevelManager.instance.trampolines;
        tramanim = trampolines.gameObject.GetComponent<Animator>();
		if (level != null) {
			level.text = "" + LevelManager.instance.world + "-" + LevelManager.instance.level;
		}

		if (LevelManager.RELAY_MODE) {
			pauseRESTART.SetActive (false);
			pauseMENU.SetActive (true);
		}

		if (newSmashy > 0) {
			chooseSmashyButton.GetComponent<Animator> ().SetTrigger ("flash");
			AudioManager.instance.playSound (notifySFX);
		}
			
#if UNITY_ANDROID
		AndroidJavaClass baru = new AndroidJavaClass("edu.Ka");
		baru.CallStatic ("showKds", "banner", 6); 
		if (LevelManager.instance.level > 3) {
			baru.CallStatic ("showKds", "interstitial", 9); 
		}

#endif

	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && LevelManager.instance.active) {
			if (LevelManager.instance.start && !LevelManager.instance.end) {
				pauseButton (true);
			} else if (!LevelManager.instance.start) {
				menu ();
			}
		}
	}

	public void checkTutorialWindow()
	{
		if (GameManager.currentworld == 0 && GameManager.currentlevel[GameManager.currentworld] < 3 && !GameManager.tutorials[GameManager.currentlevel[GameManager.currentworld]] && !smashymenu) {
			smashymenu = true;
			return;
		}
		if (GameManager.trialSmashy == 0 && (GameManager.currentlevel [GameManager.currentworld] > 5 || GameManager.currentworld > 0) && !GameManager.areAllSmashiesUnlocked () && LevelManager.instance.level <= 30) {	
			Random.seed = (int)Time.time;
			if (((EndLevelUI.tries == 0 && Random.Range(0,CHANCE_OF_TRIAL) == 0) || (EndLevelUI.tries > 0 && Random.Range(0,LOSS_CHANCE_OF_TRIAL) == 0))) {
				smashymenu = true;
				hasTrialSmashy = true;
			}
		}
	}

	public bool showTrySmashyWindow()
	{
		if (hasTrialSmashy) {
			smashymenu = true;
			Invoke ("showTrySmashyWindow2", 1.5f);
			return true;
		}

		return false;
	}

	public bool showTutorialWindow()
	{
		if (GameManager.currentworld == 0 && GameManager.currentlevel[GameManager.currentworld] < 3 && !GameManager.tutorials[GameManager.currentlevel[GameManager.currentworld]])
		{
			smashymenu = true;
			Invoke ("showTutorialWindow2", 1.5f);
			return true;
		}

		return false;
	}

	private void showTutorialWindow2()
	{
		AudioManager.instance.playSound(notifySFX);
		Instantiate(tutorialWindow).GetComponent<TutorialWindow>().BuildTutorial();
	}

	private void showTrySmashyWindow2()
	{
        print("WHYYY");
		AudioManager.instance.playSound (notifySFX);
		Instantiate (trySmashyWindow).GetComponent<TutorialWindow> ().BuildTrySmashy (pickRandomTrialSmashy ());
	}

	private int pickRandomTrialSmashy()
	{
		List<int> locked = new List<int> ();
		int unlocked = 0;
		for (int i = 1; i < GameManager.smashies.Length; i++) {
			if (!GameManager.unlockedsmashies [i] && i != GameManager.currentSmashy && !GameManager.smashies[i].Equals("Steve") && !GameManager.smashies[i].Equals("Greedy") && !GameManager.smashies[i].Equals("Dunkey")) {
				locked.Add (i);
			}
		}

		bool found = false;
		while (locked.Count > 0 && !found) {
			int index = Random.Range (0, locked.Count);
			unlocked = locked.ToArray () [index];
			found = true;
		}

		return unlocked;
	}
	public void showTutorialDunky()
	{
		smashymenu = true;
		AudioManager.instance.playSound (notifySFX);
		Instantiate (tutorialWindow).GetComponent<TutorialWindow> ().dunky ();
	}

	public void showTutorialSmashy()
	{
		smashymenu = true;
		Invoke("showTutorialSmashy2", 0.3f);
	}

	private void showTutorialSmashy2()
	{
		AudioManager.instance.playSound(notifySFX);
		Instantiate(tutorialWindow).GetComponent<TutorialWindow>().BuildSmashy();
	}

	public void spawnPoints(Vector3 pos, int score)
	{
		GameObject temp;
		if (pointQueue.Count > 0 && !pointQueue.Peek().transform.GetChild(0).gameObject.activeSelf)
		{
			temp = pointQueue.Dequeue();
			temp.transform.position = pos + new Vector3(0, 0, -1);
			temp.GetComponent<Animation>().Play();
		}
		else
		{
			temp = Instantiate(points, pos + new Vector3(0, 0, -1), Quaternion.identity) as GameObject;
			temp.transform.SetParent(transform);
		}

		Text text = temp.transform.GetChild(0).GetComponent<Text>();
        if (score == 300)
        {
            text.color = GameplayManager.instance.multiplierColor;
        }
        else
        {
            text.color = Color.white;
        }
		text.text = "" + score;
		text.fontSize = 14 + score / 12;

		pointQueue.Enqueue(temp);
	}

	public void killPointQueue()
	{
		while (pointQueue.Count > 0)
		{
			Destroy(pointQueue.Dequeue());
		}
	}

	public void updateTrampolines(bool bad)
	{
		if (bad)
        {
            if (tramanim != null)
            {
                tramanim.SetTrigger("pulse");
            }
            StartCoroutine(flash());
		}
        else
        {
            if (tramanim != null)
            {
                tramanim.SetTrigger("pulse");
            }
		}
		Invoke ("updateTrampolinesInvoke", 0.3f);
	}

	IEnumerator flash()
	{
		float timef = 0;
		while (timef < 1)
		{
			timef += Time.deltaTime * 2;
			hitBottomNotifier.color = new Color(1, 0, 0, 0.5f * Mathf.Sin (timef * Mathf.PI));
			yield return null;
		}
	}

	private void updateTrampolinesInvoke()
	{
		trampolines.text = "" + GameplayManager.instance.trampolinesLeft;
		if (GameplayManager.instance.trampolinesLeft == 1) {
			trampolines.color = new Color (1, 0.1f, 0.1f, 0.6f);
		}
	}

	public void changeSmashy()
	{
		if (!smashymenu) {
			chooseSmashyButton.GetComponent<Animator> ().SetTrigger ("stop");
			Instantiate (chooseSmashy);
			smashymenu = true;
			GameObject[] circles = GameObject.FindGameObjectsWithTag ("circle");
			for (int i = 0; i < circles.Length; i++) {
				if (circles [i].GetComponent<CactusBrick>() == null && circles[i].transform.parent == null) {
					Destroy (circles [i]);
				}
			}
			fadeOut ();
		}

	}

	public void fadeOut()
	{
		StartCoroutine(fadeout(menuButton));
		StartCoroutine(fadeout(chooseSmashyButton));
	}

	public void fadeOutAndDie()
	{
		StartCoroutine(fadeoutanddie(menuButton));
		StartCoroutine(fadeoutanddie(chooseSmashyButton));
	}

	public void fadeIn()
	{
		StartCoroutine(fadein(menuButton));
		StartCoroutine(fadein(chooseSmashyButton));
	}

	public void addCoin()
	{
		GameManager.addCoin();
		int number = GameManager.coins;
		coin.text = "" + number;
		coinAnim.Play ();
	}

	public void addCoin(int coins)
	{
		if (coins > 10) {
			GameManager.addCoins (coins);
		} else {
			GameManager.addCoin (coins);
		}
		int number = GameManager.coins;
		coin.text = "" + number;
		coinAnim.Play ();
	}

	public void subtractCoin(int coins)
	{
		GameManager.addCoin(-coins);
		int number = GameManager.coins;
		coin.text = "" + number;
		coinAnim.Play ();
	}

    public void pauseButton(bool paused)
    {
        if (LevelManager.instance.start && !LevelManager.instance.end && !SmashyTouchEvent.loaded)
        {
            if (paused)
            {
                if (LevelManager.instance.active)
                {
                    AndroidJavaClass baru;
#if UNITY_ANDROID
                    baru = new AndroidJavaClass("edu.Ka");
                    baru.CallStatic ("showKds", "interstitial", 8); 

#endif
                    timeScale = Time.timeScale;
                    Time.timeScale = 0;
                    AudioManager.instance.playSound(2);
                    LevelManager.instance.active = false; pausewindow.SetActive(true); Shake.instance.StopAllCoroutines();
                }
            }
            else
            { 
                AudioManager.instance.playSound(2); pausewindow.SetActive(false); pause.isOn = false;
                if (!LevelManager.instance.end) { LevelManager.instance.active = true; }
                Time.timeScale = timeScale;
            }
        }
    }

	public void notifyTrampoline()
	{
		StartCoroutine (notifyTrampoline2 ());
	}

	IEnumerator notifyTrampoline2()
	{
		yield return new WaitForSeconds (0.4f);
		tramanim.SetTrigger ("notice");
		tramanim.GetComponent<Canvas> ().sortingOrder = 500;
	}

	public void restart()
	{
        pausewindow.SetActive(false); pause.isOn = false;
		if (!LevelManager.instance.end) { LevelManager.instance.active = true; }
		Time.timeScale = 1;
		AudioManager.instance.playSound(19);
        LevelManager.instance.forceLose();
	}

	public void menu()
	{
		Time.timeScale = 1;
		if (!smashymenu) {
			AudioManager.instance.playSound (19);
			LevelManager.RELAY_MODE = false;
			LevelManager.RELAY_DEAD = new bool[GameManager.smashies.Length];
			GameManager.Save ();
			Application.LoadLevel ("menu");
		}
	}

	IEnumerator fadeout(GameObject button)
	{
		RectTransform rect = button.GetComponent<RectTransform>();
		float away = Mathf.Sign(rect.anchoredPosition.x);
		while (Mathf.Abs(rect.anchoredPosition.x) < 4.5f)
		{
			rect.anchoredPosition += new Vector2(Time.deltaTime * away * 10, 0);
			yield return null;
		}
	}

	IEnumerator fadeoutanddie(GameObject button)
	{
		RectTransform rect = button.GetComponent<RectTransform>();
		float away = Mathf.Sign(rect.anchoredPosition.x);
		while (Mathf.Abs(rect.anchoredPosition.x) < 4.5f)
		{
			rect.anchoredPosition += new Vector2(Time.deltaTime * away * 10, 0);
			yield return null;
		}
		Destroy(button);
	}

	IEnumerator fadein(GameObject button)
	{
		RectTransform rect = button.GetComponent<RectTransform>();
		float away = Mathf.Sign(rect.anchoredPosition.x);
		rect.anchoredPosition = new Vector2(4.5f * away, rect.anchoredPosition.y);
		while (rect != null && Mathf.Abs(rect.anchoredPosition.x) > 2.3f)
		{
			rect.anchoredPosition += new Vector2(Time.deltaTime * away * -8, 0);
			yield return null;
		}
	}

	public void toWorld()
	{
		Invoke ("toWorld2", 0.5f);
	}

	public void toWorld2()
	{
		Application.LoadLevel ("worlds");
	}
}
