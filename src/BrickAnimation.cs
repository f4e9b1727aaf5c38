/*
 * Brings a brick in at the start of a level (or the title screen): Lerp grows it from nothing to
 * its own scale over half a second, then tells the GameplayManager, when there is one, that this
 * brick is done.
 */
using UnityEngine;
using System.Collections;

public class BrickAnimation : MonoBehaviour
{
	private const float TIME = 0.5f;

	public void Lerp()
	{
		StartCoroutine(lerpIn());
	}

	private IEnumerator lerpIn()
	{
		Vector3 scale = transform.localScale;
		float t = 0f;

		transform.localScale = Vector3.zero;

		while(t < 1f)
		{
			transform.localScale = scale * Mathf.Sin(t * Mathf.PI / 2);
			t += Time.deltaTime / TIME;
			yield return null;
		}

		transform.localScale = scale;

		if(GameplayManager.instance != null)
		{
			GameplayManager.instance.brickDoneLerping();
		}
	}
}
