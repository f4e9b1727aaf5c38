/*
 * Glass bricks that share one static list: when a ball hits any mirage, or one is destroyed, every
 * mirage in the list runs a flash that starts later the farther it is from the source. The flashes
 * spread outward as a ripple, and each one drives the alpha of a fixed color along a sine curve
 * through a MaterialPropertyBlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mirage: MonoBehaviour, IBrick {
	/// <summary>
	/// Filled in Start and never pruned; destroyed entries compare equal to null, and the loops
	/// skip them.
	/// </summary>
	public static List<Mirage> mirages;
	private float t;
	private MeshRenderer m;

	// Use this for initialization
	void Start () {
		m = GetComponentInChildren<MeshRenderer>();
		// At phase 0 the alpha is sin(0) - 0.3 = -0.3, so the brick starts invisible.
		setMPB(0);
		if(mirages == null){
			mirages = new List<Mirage>();
		}
		mirages.Add(this);
	}

	public void Collide (Ball b, int special){
		AudioManager.instance.playSound(15);
		ParticleManager.instance.breakGlass(transform.position);
		Shake.instance.shake (0.5f,1f);
		
		GetComponent<DestroyBrick>().die(b);
	}
	private void flash(Vector3 pos){
		if(gameObject.activeInHierarchy){
			StopAllCoroutines();
			StartCoroutine(flashC(pos));
		}
	}
	private void setMPB(float t){
		MaterialPropertyBlock mpb = new MaterialPropertyBlock();
		mpb.SetColor("_Color", new Color(0.14901961f, 0.26666668f, 0.23529412f, Mathf.Sin(t)-0.3f));
		m.SetPropertyBlock(mpb);
	}
	
	IEnumerator flashC(Vector3 pos){
		// A mirage already past its peak jumps straight back to the peak; otherwise it waits 0.1 s
		// per world unit, so one 5 units away waits 0.5 s.
		if(t > Mathf.PI/2){
			t = Mathf.PI/2;
			setMPB(t);
		} else {
			yield return new WaitForSeconds(Vector3.Distance(pos, transform.position)/10);
		}
		// Rises at 30 per second to π/2, where alpha peaks at 0.7, then fades at 2 per second
		// until t reaches π.
		while(t < Mathf.PI){
			setMPB(t);
			if(t < Mathf.PI/2){
				t += Time.deltaTime*30;
			} else {
				t += Time.deltaTime*2;
			}
			yield return null;
		}
		t = 0;
	}

	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.GetComponent<Ball>()!= null){
			for(int i = 0; i < mirages.Count; i++){
				if(mirages[i] != null){
					mirages[i].flash(transform.position);
				}
			}
		}
	}
	void OnDestroy(){
		for(int i = 0; i < mirages.Count; i++){
			if(mirages[i] != null){
				mirages[i].flash(transform.position);
			}
		}
	}
	
}
