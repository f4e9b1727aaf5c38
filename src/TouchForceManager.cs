/*
 * A touch-drawn trampoline. A touch that begins at or below the dotted line, while trampolines
 * remain and the level is active, moves it to the finger; dragging grows it up to a size ceiling
 * and records the drag length and angle. Releasing arms it for 0.1 s, and a ball inside it in that
 * window is launched with a velocity built from the drag and the ball's offset.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class TouchForceManager : MonoBehaviour {

	public float touchForce;
    public float strength; //stregngth of collision
	public Transform dottedline;

	float maxForce;
	bool active;
	Vector3 v3;
	float currentForce;
	bool released;
	float increment;
	Vector2 startPos;
	float fingerPow;
	float fingerAngle;
	float ceiling = 5;

	// Use this for initialization
	void Start () {
		active = false;
		currentForce = 0;
		// For example, a touchForce of 0.2 gives a maxForce of 20.
		maxForce = touchForce*100;
		released = false;
		increment = 0;
		startPos = gameObject.transform.position;
		fingerPow = 0;
		fingerAngle = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase == TouchPhase.Began && GameplayManager.instance.trampolinesLeft > 0 && LevelManager.instance.active){
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,12));
				if(v3.y <= dottedline.position.y){
					touchDown();
				}

			} if(Input.GetTouch(0).phase == TouchPhase.Moved && active){
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,12));
				touchOn();
			} else if(Input.GetTouch(0).phase == TouchPhase.Ended && active){
				touchUp();
			}
		}
	}

	void touchDown(){
		active = true;
		transform.position = new Vector3(v3.x,v3.y,transform.position.z);
		startPos = gameObject.transform.position;

	}

	void touchOn(){
		Vector2 fingerEndPos =  new Vector2(v3.x,v3.y);
		fingerPow = Vector2.Distance(startPos,fingerEndPos);
		Vector2 flickVector = fingerEndPos - startPos;
		fingerAngle = Vector2.Angle(flickVector, (new Vector2(1,0)));

		// Growth stops once the x scale reaches the ceiling of 5.
		if(transform.localScale.x < ceiling){
			// The added term is multiplied by zero, so currentForce stays 0 and increment equals
			// touchForce on every moved frame.
			currentForce += 0*(maxForce - currentForce);
			increment = (touchForce - (currentForce/ maxForce));
			transform.localScale += new Vector3( increment, 0 , increment);	//increase trampoline size
		}
	}

	void touchUp(){
		active = false;
		currentForce = 0;
		released = true;
		Invoke("ReleaseTime", .1f);
	}

	void OnTriggerStay2D(Collider2D other){
		if(other.gameObject.CompareTag("circle") && released){
			Ball theBall = other.gameObject.GetComponent<Ball>();

			float dist = Vector2.Distance(theBall.transform.position, transform.position);
			Vector2 playerToCenter = theBall.transform.position - gameObject.transform.position;
			float angle = Vector2.Angle(playerToCenter, (new Vector2(1,0)));

			//Calculate output strength
			float strength_out = this.strength - dist;

			// Drag length is capped at the ceiling, so the angle boost below is at most 5 × 5 = 25
			// degrees.
			if(fingerPow > ceiling ){
				fingerPow = ceiling;
			}

			Debug.Log(fingerPow, gameObject);
			Debug.Log(ceiling, gameObject);

			Debug.Log(angle, gameObject);
			angle += fingerPow * ceiling;
			Debug.Log(angle, gameObject);

			//Convert angle to radian for trig functions
			angle = angle * Mathf.Deg2Rad;

			//Calculate the direction of the force
			Vector2 force_out = new Vector2(Mathf.Cos(angle) * (strength_out), Mathf.Abs(Mathf.Sin(angle) * (strength_out)));
			
			LineSpawn.instance.start();
			theBall.rigid.velocity = force_out;
			ReleaseTime();
		}
	}

	/// <summary>
	/// Called both on launch and 0.1 s after release; the released guard makes the later call do
	/// nothing, and the scale resets to (1, -0.1, 1).
	/// </summary>
	void ReleaseTime(){
		if(released){
			 released = false;
			transform.localScale = new Vector3(1f, -.1f, 1f);
		}
	}

}
