/*
 * Turns a mouse or touch swipe into one spin of the bonusWheel: on release, a drag longer than 2
 * pixels pushes the Rigidbody2D, at the world point where the press began, with the drag vector
 * times a random 12 to 16. Half a second later spinOnce blocks further swipes, and once angular
 * speed drops below 0.1 the prize is chosen once.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(bonusWheel))]
public class wheelSwipe : MonoBehaviour {

	Rigidbody2D rigid;

	Vector3 touchPosition;

	float swipeResistanceX;
	float swipeResistanceY;
	Camera cam;

	bonusWheel wheel;

	float value = 10;

	public AudioClip spinTick;

	bool activateOnce;
	bool spinOnce;

	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody2D>();
		cam = FindObjectOfType<Camera>();
		wheel= GetComponent<bonusWheel>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) { // if mouse button down, save position
			touchPosition = Input.mousePosition;
		} 
		if(Input.GetMouseButtonUp(0) && !spinOnce) { // if mouse button up, record p osition 
			// get direction travelled
			Vector2 swipeSpeedForce = -touchPosition + Input.mousePosition;
			if(swipeSpeedForce.magnitude > 2) {
				// The delay gives the physics push time to start the wheel before the rest check
				// below can see it still.
				Invoke("AlreadySpin", 0.5f);
				
				float pushDirectionX = Mathf.Sign(swipeSpeedForce.x);
				float pushDirectionY = Mathf.Sign(swipeSpeedForce.y);
				rigid.AddForceAtPosition(swipeSpeedForce*Random.Range(12,17), cam.ScreenToWorldPoint(touchPosition));
				
			}
		}
		if(Mathf.RoundToInt(transform.eulerAngles.z) % 360 > value) {
			value = transform.eulerAngles.z + 4;
			value = value % 340;
		}
		if(spinOnce && Mathf.Abs(rigid.angularVelocity) < 0.1f && !activateOnce) {
			wheel.choosePrize();
			activateOnce = true;
		}
	}

	void AlreadySpin() {
		spinOnce = true;
	}
}
