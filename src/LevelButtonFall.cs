/*
 * Drops the object into place from 20 units above its resting local position after a staggered
 * delay, then shakes the screen and plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelButtonFall : MonoBehaviour {


	// Use this for initialization
	private void Start () {
		StartCoroutine(fall());
	}
	
    private IEnumerator fall () {
		Vector3 finalpos = transform.localPosition;
		transform.localPosition = transform.localPosition + new Vector3 (0, 20, 0);
		yield return new WaitForSeconds (1);
		if (GetComponent<LevelButton>() != null){
			// For a LevelButton, the stagger repeats every five levels: levelnum 7 waits (6%5)/8 =
			// 0.125 s.
			yield return new WaitForSeconds ((GetComponent<LevelButton>().levelnum-1)%5/8.0f);
		}
		yield return new WaitForSeconds (Random.Range(0,.3f));
		float l = 0.01f;
		// l grows by 5% each frame, so the approach speeds up until the gap is within 0.01 and the
		// object snaps into place.
		while (transform.localPosition.y-finalpos.y > 0.01f){
			l += l/20;
			transform.localPosition = Vector3.Lerp (transform.localPosition , finalpos , l);
			yield return null;
		}
		transform.localPosition = finalpos;
		Shake.instance.shake(1,1);
		AudioManager.instance.playSound(2);
	}

}
