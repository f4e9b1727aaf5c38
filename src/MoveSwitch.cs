/*
 * After levelStart, moves the object diagonally and bounces it inside a rectangle of
 * ±horizontalBoundary by ±verticalBoundary.
 */
using UnityEngine;

public class MoveSwitch : MonoBehaviour {

	private bool time;
	public float horizontalBoundary;
	public float verticalBoundary;
	public float horizontalSpeed;
	public float verticalSpeed;

	// Use this for initialization
	private void Start () {
		GameplayManager.instance.levelStart += startTime;
	}
	
	// Update is called once per frame
	private void Update () {
		if (time){
			// Speeds are set by sign with Abs rather than negated, so a frame still outside a
			// bound cannot flip them back outward.
			if (transform.position.x > horizontalBoundary){
				horizontalSpeed = -Mathf.Abs(horizontalSpeed);
			}
			if (transform.position.x < -horizontalBoundary){
				horizontalSpeed = Mathf.Abs(horizontalSpeed);
			}
			if (transform.position.y > verticalBoundary){
				verticalSpeed = -Mathf.Abs(verticalSpeed);
			}
			if (transform.position.y < -verticalBoundary){
				verticalSpeed = Mathf.Abs(verticalSpeed);
			}
			transform.position += new Vector3(Time.deltaTime * horizontalSpeed , Time.deltaTime * verticalSpeed , 0);
		}
	}
	private void startTime () {
		time = true;
	}
}
