/*
 * Reads the first touch each frame while the game runs and the level is active, converting it to
 * world points at depth 12: v follows the finger, v1 is the press and v2 the release. A release
 * within 0.7 units of the press counts as a tap and calls the ability's Shoot; a true result
 * places a reticule at the release point. The static loaded flag is the arming state the abilities
 * share.
 */
using UnityEngine;

public class SmashyTouchEvent : MonoBehaviour {

	Vector3 v1;
    public Vector3 v2;
    public Vector3 v;
    IAbility ability;


    public GameObject tap;

    GameObject tapper;
    public bool tapped;

    GameObject myreticule;

    public static bool loaded;
	// Use this for initialization
	void Start () 
    {
        // Takes the first component on the object that implements IAbility; Update needs one to
        // exist.
        ability = (IAbility)gameObject.GetComponent(typeof(IAbility));
	}

    public void spawn()
    {
        // The tutorial tap shows at most once per currentSmashy value, because the flag is set
        // when it appears; it is skipped for objects with a CactusBrick.
        if (!tapped && gameObject.GetComponent<CactusBrick>()==null && !GameManager.tutorials[GameManager.currentSmashy])

        {
            tapper = Instantiate(Resources.Load("TutorialTap")) as GameObject;
            GameManager.tutorials[GameManager.currentSmashy] = true;
            tapped = true;
        }
    }
	
	void Update () 
    {
        if (Time.timeScale > 0 && LevelManager.instance.active)
        {


            if (Input.touchCount > 0)
            {

                v = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    v1 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));

                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    v2 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));

                    if (Vector3.Distance(v1, v2) < 0.7f)
                    {

                        if (tapper != null)
                        {
                            Destroy(tapper);
                            
                        }

                        if (ability.Shoot())
                        {
                            if (myreticule == null)
                            {
                                // Created on first use and then reused.
                                myreticule = Instantiate(Resources.Load("Reticule")) as GameObject;
                            }
                            myreticule.transform.position = (v2 - new Vector3(0, 0, 0.4f));
                            myreticule.GetComponent<Animation>().Play();
                        }
                        
                    }
                }

            }
        }
	}
    
}
