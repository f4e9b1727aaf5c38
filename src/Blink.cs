/*
 * Gives the object a brief vertical squash now and then, from a coroutine started in Start that
 * never ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blink : MonoBehaviour {

	private Vector3 scale;

	private void Start () {
		scale = transform.localScale;
		StartCoroutine(blink());
	}
	
    private IEnumerator blink () {
		Vector3 open = new Vector3(scale.x , scale.y ,scale.z);
		Vector3 half = new Vector3(scale.x , scale.y*0.6f , scale.z);
		Vector3 closed = new Vector3(scale.x , scale.y*0.6f , scale.z);
		while (true){
			// Each cycle waits a random 3 to 6 seconds, then steps through three scales 0.05 s
			// apart before restoring the scale captured in Start.
			yield return new WaitForSeconds (Random.Range (3f , 6f));
			transform.localScale = open;
			yield return new WaitForSeconds (0.05f);
			transform.localScale = half;
			yield return new WaitForSeconds (0.05f);
			transform.localScale = closed;
			yield return new WaitForSeconds (0.05f);
			transform.localScale = scale;
		}
	}
}
