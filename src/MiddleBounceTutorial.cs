/*
 * Shows a tutorial marker on the current trampoline unless highscores[0,1] is already above zero.
 * Update attaches to LineSpawn's current trampoline and follows it with a bobbing child. Once
 * getRatio turns positive, it shows a check and good sound above 0.65, or a red cross and bad
 * sound otherwise, then fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiddleBounceTutorial : MonoBehaviour {

	public SpriteRenderer sprite;
	public Sprite arrow;
	public Sprite check;
	public Sprite x;
	public AudioClip good;
	public AudioClip bad;

	private bool result;
	private Trampoline trampoline;

	private void Start () {
		if (GameManager.highscores[0,1] > 0){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	private void Update () {
		// A new trampoline is picked up only after the previous reference becomes null, which
		// resets the arrow, the colour and result.
		if (trampoline == null && LineSpawn.instance.currentTram != null){
			trampoline = LineSpawn.instance.currentTram.GetComponent<Trampoline>();
			sprite.sprite = arrow;
			sprite.color = Color.green;
			result = false;
		}
		if (trampoline != null){
			transform.position = trampoline.transform.position;
			transform.rotation = trampoline.transform.rotation;
			transform.GetChild(0).Translate(0 , Mathf.Sin(Time.time*10)/400 , 0);
			if (trampoline.getRatio() > 0 && !result){
				if (trampoline.getRatio() > 0.65f){
					sprite.sprite = check;
					AudioManager.instance.playSound(good);
					StartCoroutine(fadeO());
					result = true;
				}else{
					sprite.sprite = x;
					sprite.color = Color.red;
					StartCoroutine (fadeO());
					result = true;
					AudioManager.instance.playSound(bad);
				}
			}
		}
	}
	
	private IEnumerator fadeO () {
		float t = 0;
		float r = sprite.color.r;
		float gr = sprite.color.g;
		while (t < 1){
			t += Time.deltaTime * 2;
			sprite.color = new Color(r , gr , 0, 1-t);
			yield return null;
		}
		sprite.color = new Color (r,gr,0,0);
	}
}
