/*
 * Moves the object along its forward axis at 1000 units per second, scaled by frame time.
 */
using UnityEngine;

public class ShotBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += transform.forward * Time.deltaTime * 1000;
	}
}
