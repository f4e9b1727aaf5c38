/*
 * Once the player starts, the platform oscillates vertically between its local position at that
 * moment and moveDist below it, moving down first. direction flips whenever the platform is past
 * either end.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour {

	public float speed;
	public float moveDist;
	public float waitDelay;
	private Vector3 startPos;
	private bool time;
	private float direction;


	// Use this for initialization
	private void Start () {
		direction = -1;
		GameplayManager.instance.playerStart += begin;
	}
	
	// Update is called once per frame
	private void Update () {
		if (time){
			transform.localPosition += new Vector3(0 ,Time.deltaTime * speed * direction,0);
			if (transform.localPosition.y < startPos.y - moveDist){
				direction = -direction;
			}
			if (transform.localPosition.y > startPos.y){
				direction = -direction;
			}
		}
	}
	private void begin () {
		time = true;
		startPos = transform.localPosition;
	}
}
