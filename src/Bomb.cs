/*
 * Keeps a lit flag that activate sets, and tests collisions against objects tagged "brick" while
 * it is set.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	private bool lit;

	public void activate () {
		lit = true;
	}

	private void OnCollisionEnter2D (Collision2D other) {
		if (lit && other.gameObject.CompareTag("brick")){
		}
		
	}

	private void explode () {

	}
}
