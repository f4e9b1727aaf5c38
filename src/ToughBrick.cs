/*
 * A brick that takes two hits. A hit of strength 2 (a super, a big shot) breaks it at once, and
 * so does superDie, which the smashies whose power rams through bricks call.
 */
using UnityEngine;

public class ToughBrick : MonoBehaviour, IBrick
{
	private int hits = 2;

	public void Collide(Ball b, int special)
	{
		hits--;

		if(special >= 2 || hits <= 0)
		{
			GetComponent<DestroyBrick>().die(b);
		}
		else
		{
			ParticleManager.instance.normalCollide(transform.position);
		}
	}

	/// <summary>
	/// Breaks the brick at once; the ball in play scores it.
	/// </summary>
	public void superDie()
	{
		GetComponent<DestroyBrick>().die(Ball.instance);
	}
}
