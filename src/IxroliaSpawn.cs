/*
 * Turns a single-touch drag into a trampoline. A touch that begins at or below the dotted line
 * spawns one and slows time. Each move stretches, centres and rotates it between the start point
 * and the finger, and release restores time and either destroys a short one or arms it. The fields
 * linestart, lineend, currentTram and tramComponent carry the drag state between the three touch
 * handlers.
 */
using UnityEngine;


public class IxroliaSpawn : MonoBehaviour {

	public static IxroliaSpawn instance;
	public GameObject trampoline;
	public GameObject tap;
	public AudioSource source;
	private GameObject currentLine;
	public float slow;
	private LineRenderer currentLineRenderer;
	[HideInInspector]
	public GameObject currentTram;
	[HideInInspector]
	public Trampoline tramComponent;
	private Transform fire;
	[HideInInspector]
	public Vector2 linestart;
	[HideInInspector]
	public Vector2 lineend;
	[HideInInspector]
	public Transform dottedline;
	[HideInInspector]
	public Ball firstball;
	private Vector3 v3;
		
	private void Awake () {
		instance = this;
		dottedline = GameObject.Find("dottedline").transform;
	}
	
	// Update is called once per frame
	private void Update () {
		if (Input.touchCount > 0){
			if (Input.GetTouch(0).phase == TouchPhase.Began && GameplayManager.instance.trampolinesLeft > 0 && LevelManager.instance.active){
				// A z of 12 makes ScreenToWorldPoint return a point 12 units in front of the
				// camera rather than at the camera itself.
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x , Input.GetTouch(0).position.y ,12));
				if (v3.y <= dottedline.position.y){
					touchDown();
				}
			}
			// Moves and ends are handled even when no trampoline was started; touchOn skips the
			// object updates while currentTram is null.
			if (Input.GetTouch(0).phase == TouchPhase.Moved){
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x , Input.GetTouch(0).position.y ,12));
				touchOn();
			}else if (Input.GetTouch(0).phase == TouchPhase.Ended){
				touchUp();
			}
		}
	}
	private void touchDown () {
		
		source.Play();
		firstball = LineSpawn.instance.firstball;
		linestart = v3;
		lineend = v3;
		Vector3 middle = Vector3.Lerp(linestart,lineend,0.5f);
		float angle = Mathf.Atan2(lineend.y-linestart.y,lineend.x-linestart.x);
		Time.timeScale = slow;
		
		//spawns a tramp/controller, sets it's direction, sets the trampoline component
		currentTram = Instantiate (trampoline,new Vector3(0, -3,0),Quaternion.identity) as GameObject;
		tramComponent = currentTram.GetComponent<Trampoline>();
		fire = currentTram.transform.GetChild(0).GetChild(0);
		touchOn ();
	}
	private void touchOn() {
		float dist = Vector3.Distance(linestart, v3);
		lineend = v3;
		// The end point is clamped to the dotted line's height, so the trampoline never reaches
		// above it.
		if (lineend.y > dottedline.position.y){
			lineend = new Vector2(lineend.x , dottedline.position.y);
		}
		Vector3 middle = Vector3.Lerp(linestart,lineend,0.5f);
		float angle = Mathf.Atan2(lineend.y-linestart.y,lineend.x-linestart.x);
		dist = Vector3.Distance(linestart, lineend);

		// Pitch rises with length, so a 2-unit line plays at 0.7.
		source.pitch = 0.3f + dist/5;
		
		if (currentTram != null){
			currentTram.transform.localScale = new Vector3(dist * 0.8f , 1, 1);
			// The fire child shrinks as the line grows: 0.7/(2+0.5) = 0.28 for a 2-unit line.
			fire.localScale = new Vector3(.7f/(dist+0.5f),0.2f,0.2f);
			currentTram.transform.position = middle;
			currentTram.transform.rotation = Quaternion.Euler(0 , 0 , angle*(180/Mathf.PI));

			tramComponent.linestart = linestart;
			tramComponent.lineend = lineend;
		}
	}
	private void touchUp() {
		Time.timeScale = 1;
		lineend = v3;
		source.Stop();
		
		float dist = Vector3.Distance(linestart, lineend);
		
		// This uses the raw finger position, not the clamped end, so the 0.7 minimum is measured
		// to where the finger lifted.
		if (dist < 0.7f){
			Destroy(currentTram);
		}else if (tramComponent != null){

			
			tramComponent.timerKill();
			if (!LevelManager.instance.start && firstball != null){
				firstball.firstBall();
				GameObject changeSmashy = GameObject.Find("ChangeSmashyButton");
				if (changeSmashy != null){
					Destroy(changeSmashy);
				}
			}
		}

		currentTram = null;
		tramComponent = null;
	}
}
