/*
 * Starts this object's Animation and/or Animator waitExtraTime seconds after levelStart and passes
 * offset to the Animator. It then removes this component so it fires only once.
 */
using UnityEngine;

public class DelayAnimation : MonoBehaviour {

	public float waitExtraTime;
	public float offset;

	private void Start () {
		GameplayManager.instance.levelStart += play;
	}

	private void play () {
		Invoke("Delay" , waitExtraTime);
	}

	public void Delay () {

		Animation anim = GetComponent<Animation>();
		Animator me = GetComponent<Animator>();
		if (anim != null){
			anim.Play();
		}
		if (me != null){
			me.SetFloat("offset" , offset);
			me.SetTrigger("start");
		}
		Destroy(this);
	}
}
