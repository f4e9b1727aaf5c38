/*
 * Runs the pachinko screen, where the player pays coins to drop balls toward a pocket that holds a
 * prize Smashy. Start loads saved state, makes sure the shared audio and particle managers exist,
 * and calls setSlots to pick and show the prize. Update then handles each ball: a press spawns it
 * in a frozen state, dragging moves it, and releasing lets physics take over. slot is the entry
 * point for a ball's result, and a Smashy win unlocks the prize and moves its model into the
 * trophy. The active, got_the_smashy and GUIManager.smashymenu flags decide whether input is
 * accepted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class PachinkoManager : MonoBehaviour
{

    /// <summary>
    /// Cost of one ball, charged in spawnBall and checked against the balance before each spawn and
    /// in the out-of-coins checks.
    /// </summary>
    private static int coinsNeeded = 75;
    public GameObject ball;
    /// <summary>
    /// The ball the player is currently holding. It is cleared on release, so it is only non-null
    /// while a press is held.
    /// </summary>
    private GameObject myBall;
    private PachinkoBall myPachinkoBall;
    public GameObject audioManager;

    public GameObject particleManager;
    public Animation moneyslot;
    public Animation window;
    public Text coins;
    bool active;
    public GameObject winbar;
    public GameObject losebar;
    public Text flavor;

    public GameObject pocket;
    public float[] velocity;

    public GameObject empty;
    public Transform dottedline;
    public Transform trophy;
    public GameObject lastTrophy;

    public bool testMode;

    /// <summary>
    /// Index into GameManager.smashies of the prize for this visit. setSlots overwrites it, so any
    /// inspector value is not kept.
    /// </summary>
    public int smashyChoice = 0;
    /// <summary>
    /// Prize model made by setSlots; getSlot later reparents it into the trophy, so setSlots must
    /// run first.
    /// </summary>
    private GameObject mesh;
    public AudioClip pachinkoMusic;
    public AudioClip normalMusic;
    AudioSource music;
    public AudioClip chaching;
    public AudioClip winFX;
    int choice = 0;

    public GameObject[] pegs;
    public AudioClip notifySFX;
    public GameObject tutorialWindow;
    public AudioClip[] smashyCries;
    public Animator button;

    bool menu = false;
    /// <summary>
    /// Set by the first Smashy win; it blocks further ball spawns and repeat wins for the rest of
    /// this visit.
    /// </summary>
    bool got_the_smashy = false;
    private int coinsUsed;

    // Use this for initialization
    void Start()
    {
        // Clears the modal flag left by another screen, so clicks are not ignored here unless the
        // tutorial sets it again.
        GUIManager.smashymenu = false;
        GameManager.Load();
        // Tutorial slot 8 belongs to this screen. Marking it straight after means it is shown only
        // once, after the next save.
        if (!GameManager.tutorials[8])
        {
            showTutorialWindow();
            window.Play();
        }
        GameManager.tutorials[8] = true;
        // Creates the shared managers only when no object with that name exists, so returning to
        // this scene adds no duplicates.
        if (GameObject.Find("AudioManager") == null)
        {
            GameObject am = Instantiate(audioManager);
            am.name = "AudioManager";
        }
        if (GameObject.Find("ParticleManager") == null)
        {
            GameObject pm = Instantiate(particleManager);
            pm.name = "ParticleManager";
        }

        GameObject m = GameObject.Find("Music");
        if (m != null)
        {
            music = m.GetComponent<AudioSource>();
        }
        if (music != null)
        {
            music.clip = pachinkoMusic;
            music.Play();
        }

        if (testMode)
        {
            GameManager.addCoins(999);
        }


        // Shown after the test-mode bonus so the label matches the real balance.
        coins.text = "" + GameManager.coins;
        setSlots();

        active = true;
        Debug.Log("====>PachinkoManager.Start");
        new AndroidJavaClass("edu.Ka").CallStatic("showKds", "interstitial", 10);
    }

    public void showTutorialWindow()
    {
            // Raising the modal flag right away makes Update ignore clicks during the two-second
            // wait before the window appears.
            GUIManager.smashymenu = true;
            Invoke("showTutorialWindow2", 2.0f);
        }

     void showTutorialWindow2()
    {
        AudioManager.instance.playSound(notifySFX);
        GameObject tutorial = Instantiate(tutorialWindow);
        tutorial.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        tutorial.GetComponent<TutorialWindow>().pachinko();
    }

    // Update is called once per frame
    void Update()
    {

        var mp = Input.mousePosition;
        // Sets the depth used to project the screen point into the world plane of the board.
        mp.z = 17.08f;
        mp = Camera.main.ScreenToWorldPoint(mp);
        // Clamps the pointer to the play area: x between -2.8 and 2.8, y between 0.3 above the
        // dotted line and 4.3.
        mp = new Vector3(Mathf.Max(mp.x, -2.8f), Mathf.Max(mp.y, dottedline.position.y + .3f), mp.z);
        mp = new Vector3(Mathf.Min(mp.x, 2.8f), Mathf.Min(mp.y, 4.3f), mp.z);

        if (active)
        {
            if (Input.GetMouseButtonDown(0) && !GUIManager.smashymenu)
            {

                // The strict comparisons reject points held at a clamp edge. A click below the
                // line is clamped to exactly line+0.3 and fails the check, so balls only spawn
                // above it.
                if (mp.y > dottedline.position.y + .3f && mp.y < 4.3f && GameManager.coins >= coinsNeeded && !got_the_smashy)
                {
                    spawnBall(mp);
                    // Kinematic keeps gravity off the ball while it is dragged. Returning skips
                    // the drag branch for this frame.
                    myBall.GetComponent<Rigidbody2D>().isKinematic = true;
                    return;
                }
            }
            // The ball follows the clamped pointer while the button is held and its used flag is
            // false.
            if (myBall != null && !myPachinkoBall.used && Input.GetMouseButton(0))
            {
                myBall.transform.position = mp;

            }
            else if (myBall != null && !myPachinkoBall.used && Input.GetMouseButtonUp(0))
            {
                // Release hands the ball to physics and forgets it, so it cannot be grabbed again.
                // retryButton then checks whether another ball is affordable.
                myBall.GetComponent<Rigidbody2D>().isKinematic = false;
                myBall = null;
                Shake.instance.shake(1, 1f);
                retryButton();
            }

        }


    }

    void spawnBall(Vector3 v3)
    {
        moneyslot.Play();
        AudioManager.instance.playSound(chaching);
        myBall = Instantiate(ball, v3, Quaternion.identity) as GameObject;
        myPachinkoBall = myBall.GetComponent<PachinkoBall>();
        myPachinkoBall.pm = this;
        myPachinkoBall.used = false;

        // Charges the ball and adds it to the running total that the win analytics report, and
        // that a win resets.
        GameManager.addCoins(-coinsNeeded);
        GameManager.coinsSpentOnPachinko += coinsNeeded;
        coinsUsed+=coinsNeeded;

        coins.text = string.Empty + GameManager.coins;
    }

    public void slot(string s)
    {

        // got_the_smashy guards against a second Smashy result paying out twice.
        if (s.Equals("Smashy") && !got_the_smashy)
        {
            // The event name carries the unlocked count at the time of the win, so each unlock
            // step is logged as a separate event.
            string analytic = "PachinkoWin" + GameManager.howManySmashiesUnlocked();
            var options = new Dictionary<string, object>();
            options.Add("Coins it took", GameManager.coinsSpentOnPachinko);
            Analytics.CustomEvent(analytic, options);
            AudioManager.instance.playSound(smashyCries[smashyChoice]);

            GameManager.unlockedsmashies[smashyChoice] = true;
            string smashyname = "";
            // Maps the prize's name to its localized display name. A name not listed leaves the
            // empty string.
            if (GameManager.smashies[smashyChoice].Equals("Flamey"))
            {
                smashyname = "火焰";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Bomby"))
            {
                smashyname = "炸弹";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Puffy"))
            {
                smashyname = "小飞猪";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Shotty"))
            {
                smashyname = "菠萝";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Zip Zappy"))
            {
                smashyname = "两兄弟";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Cacty"))
            {
                smashyname = "多刺";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Spidey"))
            {
                smashyname = "蜘蛛侠";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Steve"))
            {
                smashyname = "发财猪";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Bunny"))
            {
                smashyname = "兔子";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Greedy"))
            {
                smashyname = "黑锅";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Spooky"))
            {
                smashyname = "面具";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Bully"))
            {
                smashyname = "莽撞牛";
            }
            else if (GameManager.smashies[smashyChoice].Equals("Dunkey"))
            {
                smashyname = "驴";
            }
            flavor.text = "你已解锁 "+ smashyname + "!!!";
            got_the_smashy = true;

            GUIManager.newSmashy = smashyChoice;
            getSlot(true);
            AudioManager.instance.playSound(winFX);

            // Zero tells setSlots on the next visit not to reuse a saved prize, so a new one is
            // picked.
            GameManager.pachinkoSmashy = 0;
            GameManager.coinsSpentOnPachinko = 0;
            GameManager.Save();
        }
        else
        {
            // Any other result only matters when the player can't pay for another ball; then the
            // button flashes.
            if (GameManager.coins < coinsNeeded)
            {
                button.GetComponent<Animator>().SetTrigger("flash");
                AudioManager.instance.playSound(notifySFX);
            }
        }
    }

    /// <summary>
    /// Only the win path does anything. It shows the win bar and moves the prize model into the
    /// trophy at four times its current scale.
    /// </summary>
    void getSlot(bool win)
    {
        if (win)
        {
            winbar.SetActive(true);

            trophy.GetComponent<Animation>().Play();

            mesh.transform.SetParent(trophy);
            mesh.transform.localScale *= 4;
            mesh.transform.localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// Picks the prize, builds the peg board if needed, and places the prize model in the pocket.
    /// The result is saved so leaving and returning keeps the same prize.
    /// </summary>
    public void setSlots()
    {
        List<int> lockedSmashies = new List<int>();
        int pIndex = 1;
        // Default prize is index 1. It stays chosen while index 1 is still locked or no candidate
        // remains.
        smashyChoice = 1;

        if (GameManager.unlockedsmashies[1])
        {
            for (int i = 1; i < GameManager.smashies.Length; i++)
            {
                // Candidates are locked indexes from 1 up, leaving out the three names given here.
                if (!GameManager.unlockedsmashies[i] && !GameManager.smashies[i].Equals("Steve") && !GameManager.smashies[i].Equals("Greedy") && !GameManager.smashies[i].Equals("Dunkey"))
                    lockedSmashies.Add(i);
            }

            bool canChoose = false;
            while (lockedSmashies.Count > 0 && !canChoose)
            {
                pIndex = Random.Range(0, lockedSmashies.Count);
                smashyChoice = lockedSmashies.ToArray()[pIndex];

                // Indexes 11, 4 and 6 are redrawn unless more than four Smashies are unlocked. For
                // example, with three unlocked, a draw of 4 loops for another pick.
                if ((smashyChoice != 11 && smashyChoice != 4 && smashyChoice != 6) || GameManager.howManySmashiesUnlocked() > 4)
                {
                    canChoose = true;
                }
            }
        }
        pocket = GameObject.Find("SmashyPocket");

        if (pocket == null)
        {
            // The peg layout follows progress: with three Smashies unlocked, pegs[2] is used.
            // Until index 1 is unlocked, or when that slot is empty, pegs[0] is used.
            if (pegs[GameManager.howManySmashiesUnlocked() - 1] != null && GameManager.unlockedsmashies[1])
            {
                GameObject peg = Instantiate(pegs[GameManager.howManySmashiesUnlocked() - 1]);

            }
            else
            {
                GameObject peg = Instantiate(pegs[0]);
            }
            // The layout prefab must contain an object named SmashyPocket, since the model is
            // parented to it below.
            pocket = GameObject.Find("SmashyPocket");
        }
        // A saved prize from an earlier visit wins over the random pick, except the values 0 and
        // 12.
        if (GameManager.pachinkoSmashy > 0 && GameManager.pachinkoSmashy != 12)
            smashyChoice = GameManager.pachinkoSmashy;

        mesh = Instantiate(GameManager.smashyResourceLoader(smashyChoice));

        if (pocket.transform.childCount > 0)
        {
            // The model goes under the pocket's first child when there is one, offset 0.3 upward
            // and scaled to 0.85.
            mesh.transform.parent = pocket.transform.GetChild(0);
        }
        else
        {
            mesh.transform.parent = pocket.transform;
        }
        mesh.transform.localPosition = new Vector3(0, .3f, 0);
        mesh.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

        GameManager.pachinkoSmashy = smashyChoice;
        GameManager.Save();
    }

    public void retryButton()
    {
        // Clearing active means this message shows once and Update stops taking input.
        if (active && GameManager.coins < coinsNeeded)
        {
            active = false;
            window.GetComponentInChildren<Text>().text = "金币不足";
            window.Play("windowSwitch");
        }
    }

    /// <summary>
    /// true plays the "windowClose" clip and false plays "windowOpen".
    /// </summary>
    public void windowAnimate(bool open)
    {
        if (open)
        {
            window.Play("windowClose");
        }
        else
        {
            window.Play("windowOpen");
        }
    }

    public void backToMenu()
    {
        // Leaving is blocked while the tutorial or another modal is up. The menu track is restored
        // before the "menu" scene loads.
        if (!GUIManager.smashymenu)
        {
            if (music != null)
            {
                music.clip = normalMusic;
                music.Play();
            }
            Application.LoadLevel("menu");
        }
    }
}
