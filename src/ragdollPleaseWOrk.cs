/*
 * Makes every DestroyBrick that has a Rigidbody2D kinematic at scene start, then, when
 * GameplayManager raises levelStart, releases all of them except OneSidedBrick ones, which stay
 * kinematic. Only bricks found in Start are affected.
 */
using UnityEngine;

public class ragdollPleaseWOrk : MonoBehaviour {

	DestroyBrick[] bricks;
	// Use this for initialization
	void Start () {
		bricks = FindObjectsOfType<DestroyBrick>();
		foreach(DestroyBrick i in bricks) {
			if(i.GetComponent<Rigidbody2D>() != null) {
				i.GetComponent<Rigidbody2D>().isKinematic = true;
			}
		}
		
		GameplayManager.instance.levelStart += turnOnStuff;
	}

	void turnOnStuff() {
		foreach(DestroyBrick i in bricks) {
			if(i.GetComponent<Rigidbody2D>() != null) {
				if(i.GetComponent<OneSidedBrick>() == null) {
					i.GetComponent<Rigidbody2D>().isKinematic = false;
				}
			}
		}
	}
}
