/*
 * A pachinko ball that reports the slot it lands in to its PachinkoManager once, guarded by used;
 * falling below y = -5 reports an empty slot name instead.
 */
using UnityEngine;

public class PachinkoBall : MonoBehaviour {

	private int combo;
	public PachinkoManager pm;
	public bool used;

	private bool got;
	private int pocketlayer;

	void Start () {
		pocketlayer = LayerMask.NameToLayer("brick");
	}
	
	void Update () {
		if(transform.position.y < -5 && !used){
			pm.slot("");
			used = true;
			got = false;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.CompareTag("line")){
			AudioManager.instance.playSound(0);
		} else if(other.gameObject.CompareTag("dampen") && GetComponent<Rigidbody2D>().velocity.magnitude > 5){
			AudioManager.instance.playSound(0);
			ParticleManager.instance.normalCollide(other.contacts[0].point);
			// Hard hits on dampen surfaces cut the speed to a fifth, for example 10 down to 2.
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity/5;
		} else if(other.gameObject.layer == pocketlayer){
			// got lets the pocket sound play only once until Update resets it.
			if(!got){
				got = true;
				AudioManager.instance.playSound(8);
			}
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity/5;
		}
		combo++;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(!used){
			pm.slot(other.gameObject.name);
			used = true;
		}
	}
}
