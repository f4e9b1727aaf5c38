/*
 * After levelStart, moves the brick horizontally at speed × direction, steering it back inside
 * ±boundary. It reverses whenever its trigger meets an object tagged "metal".
 */
using UnityEngine;

public class MoveSteelBrick : MonoBehaviour {

	private bool time;
	public float direction;
	public int speed = 2;
	public float boundary = 4.75f;

	private void Start () {
		GameplayManager.instance.levelStart += startTime;
		direction = 1;

	}
	
	// Update is called once per frame
	private void Update () {
		if (time){
			transform.position += new Vector3(Time.deltaTime * speed * direction, 0,0);
			if (transform.position.x > boundary){
				// Abs keeps the result pointing inward even if a metal trigger has just flipped
				// direction.
				direction = -Mathf.Abs(direction);
			}
			if (transform.position.x < -boundary){
				direction = Mathf.Abs(direction);
			}
		}
	}

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.CompareTag("metal")){
			direction = -direction;
			Debug.Log ("it worked");
		}
	}

	private void startTime () {
		time = true;
	}
}
