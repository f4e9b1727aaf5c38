/*
 * Provides an alternative touch control in which a press at or below the dotted line spawns a
 * trampoline at the finger. While the finger moves, the trampoline widens over time up to
 * trampSize and tilts by how far the finger has moved vertically. Its Start sets LineSpawn's
 * breakout so LineSpawn ignores touches, so LineSpawn.instance must already exist. Releasing after
 * a spawn launches the first balls through start, and v3 carries the latest touch point from
 * Update to the handlers.
 */
using UnityEngine;

public class LineSpawnAlt : MonoBehaviour    {
	public static LineSpawnAlt instance;
	
	public GameObject trampoline;
	public GameObject tap;
	public AudioSource source;
	public float trampSize;
	public float minTrampSize;
	public float rSensitivity;
	public float power;
	
	public float chargeTime;

	private GameObject currentLine;

	public float slow;

	private LineRenderer currentLineRenderer;
	
	//----------------
	//variables
	//----------------
	[HideInInspector]
	public GameObject currentTram;
	
	[HideInInspector]
	public Trampoline tramComponent;
	
	private Transform fire;

	public Transform dottedline;
	[HideInInspector]
	public Ball firstball;
	[HideInInspector]
	public Ball firstball2;
	
	[HideInInspector]
	public bool breakout;
	
	[HideInInspector]
	public Vector2 fingerStart;
	
	[HideInInspector]
	public Vector2 fingerEnd;
	
	//----------------
	//initialize components
	//----------------
	void Awake(){
		instance = this;
	}
	
	//----------------
	//Input checking
	//----------------
	void Update (){
		// Only a new press checks that the level is active; moves and releases are handled in any
		// state.
		if(Input.touchCount>0){
			//if a new user touch occurs...
			if(Input.GetTouch(0).phase == TouchPhase.Began && GameplayManager.instance.trampolinesLeft>0 && LevelManager.instance.active){
				v3 = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));
				if(v3.y<=dottedline.position.y){
					touchDown();
				}
			}
			
			//if the user's finger continues...
			if(Input.GetTouch(0).phase==TouchPhase.Moved){
				v3 = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));
				touchOn();
			}
			
			//if the user's finger is lifted up...
			else if(Input.GetTouch(0).phase==TouchPhase.Ended){
				touchUp();
			}
		}
	}
	Vector3 v3;
	
	private void touchDown() {
		currentTram = Instantiate (trampoline, new Vector3(v3.x,v3.y,0), Quaternion.identity) as GameObject;
		currentTram.transform.localScale = new Vector3(minTrampSize,1,1);
		fingerStart = new Vector2(v3.x,v3.y);
		fingerEnd = fingerStart;
		tramComponent = currentTram.GetComponent<Trampoline> ();
		tSize=minTrampSize;
	}
	float tSize;
	float rotationAmount;
	
	private void touchOn() {
		//--------------------
		//Update the size of the trampoline relative to the touch position
		//--------------------
		if(tSize<trampSize){
			// Width grows by 1/chargeTime per second, and only on frames where the finger moved.
			// With chargeTime 2 it grows 0.5 per second, and it can overshoot trampSize by one
			// frame's step.
			tSize+=(1/chargeTime)*Time.deltaTime;
		}

		fingerEnd = new Vector2(v3.x,v3.y);
		// Dragging down 1 unit with rSensitivity 30 tilts the trampoline 30 degrees
		// counterclockwise.
		rotationAmount = (fingerStart.y-fingerEnd.y)*rSensitivity;
		if(currentTram != null){
			currentTram.transform.rotation = Quaternion.Euler(0,0,rotationAmount);
			
			currentTram.transform.localScale = new Vector3(tSize,1,1);
			
			// The endpoints are fixed at ±power/2 on x and do not depend on the finger.
			tramComponent.linestart = new Vector2(power/2,0);
			tramComponent.lineend = new Vector2(-power/2,0);
		}
		
	}
	
	void Start(){
		LineSpawn.instance.breakout=true;
	}
	
	//---------------
	//when release finger
	//---------------
	void touchUp(){
		// Only a press that actually spawned a trampoline starts the balls.
		if(currentTram != null){
			start();
		}
		currentTram = null;
	}
	
	/// <summary>
	/// Launches LineSpawn's firstball, plus firstball2 if set, before the level starts. It also
	/// removes the object named ChangeSmashyButton if one exists.
	/// </summary>
	public void start(){
		if(!LevelManager.instance.start){
			if(LineSpawn.instance.firstball!=null){
				LineSpawn.instance.firstball.firstBall();
				if(firstball2 != null){
					firstball2.firstBall();
				}
				GameObject c = GameObject.Find("ChangeSmashyButton");
				if(c != null){
					GameObject.Destroy(c);
				}
			}
		}
		
	}
}
