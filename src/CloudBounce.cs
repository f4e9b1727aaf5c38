/*
 * When a "circle" collides, plays a sound and snow particles at the first contact point. When a
 * "circle" enters its trigger while trampolines remain, plays its own animation.
 */
using UnityEngine;

public class CloudBounce : MonoBehaviour {

	
	private Animation anim;

	private void Start () {
		anim = GetComponent<Animation>();
	}

	private void OnCollisionEnter2D (Collision2D other){
		
		if (other.gameObject.CompareTag("circle")){
			AudioManager.instance.playSound(0);
			ParticleManager.instance.breakSnow(other.contacts[0].point);
		}
	}

	private void OnTriggerEnter2D (Collider2D other) {
	 	if (other.CompareTag("circle") && GameplayManager.instance.trampolinesLeft > 0){
			anim.Play();
		}
	}

}
