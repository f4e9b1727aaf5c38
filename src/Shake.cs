/*
 * Camera shake singleton: Awake records the resting position, each shake moves x and y randomly
 * within strength/8 of it while keeping z, and at the end it returns to rest.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour {
	
	
	public static Shake instance;
	public Vector3 startTransform;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		startTransform = transform.position;
	}
	
	public void shake(float t, float strength){
		StartCoroutine(screenshake(t, strength));
	}
	
	IEnumerator screenshake (float t, float strength){
		float z = transform.position.z;
		while(t > 0){
			// Time counts down ten times faster than real time, so t = 0.5 lasts about 0.05 s.
			t -= Time.deltaTime*10;
			transform.position = new Vector2(startTransform.x, startTransform.y) + strength/8*Random.insideUnitCircle;
			transform.position += new Vector3(0,0,z);
			yield return null;
		}
		transform.position = startTransform;
	}
	
}
