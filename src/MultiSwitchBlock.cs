/*
 * Receives switch signals and counts how many are active, easing its rotation toward rotation ×
 * that count, so each press adds one step and each SwitchDone removes one.
 */
using UnityEngine;
using System.Collections;

public class MultiSwitchBlock : MonoBehaviour, ISwitch {

	private int switchesHit = 0;

	public float speed = 0.001f;

	public float rotation = 90;
	
	public void SwitchPressed()
	{
		switchesHit++;
	
		StopAllCoroutines();
		StartCoroutine(lerp(transform.position, rotation*switchesHit));	
	}

	public void SwitchWarning()
	{


	}
	
	public void SwitchDone() 
	{
		switchesHit--;

		StopAllCoroutines();
		StartCoroutine(lerp(transform.position, rotation*switchesHit));
	}

	/// <summary>
	/// Eases toward the target for 3 seconds, then snaps to it; the position target is the position
	/// at the start, so in effect only rotation changes.
	/// </summary>
	IEnumerator lerp(Vector3 pos, float rot)
	{
		float t=0;
		
		while (t<3)
		{
			t+=Time.deltaTime;
		
			transform.position = Vector3.Lerp(transform.position, pos, speed);
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,0,rot), .05f);


			yield return null;	
		}
		
		transform.position = pos;
		transform.rotation = Quaternion.Euler(0, 0, rot);
	}
}
