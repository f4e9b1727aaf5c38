/*
 * Once the player starts, steps every 0.8 s: 0.17 units sideways, or down 0.17 and reverse when it
 * passes x 1.5 moving right or x 0 moving left.
 */
using UnityEngine;

public class SpaceInvaders : MonoBehaviour {

	private float x;
	private int dir = 1;

	// Use this for initialization
	private void Start () {
		GameplayManager.instance.playerStart += Begin;
	}

	private void move () {
		if (transform.position.x > 1.5f && dir > 0){
			transform.position -= new Vector3(0,0.17f,0);
			dir = -1;
		}else if (transform.position.x < 0 && dir < 0){
			transform.position -= new Vector3(0,0.17f,0);
			dir = 1;
		}else{
			transform.position += new Vector3(0.17f*dir,0,0);
		}
	}

	 private void Begin () {
		InvokeRepeating("move" , 0 , 0.8f);
	}
}
