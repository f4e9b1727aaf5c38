/*
 * A brick that is open on one side only, the side its up axis points to. An ordinary hit does not
 * break it; checkSide breaks it when the hit comes from the open side, and a hit of strength 2
 * breaks it from anywhere. Its body stays kinematic (ragdollPleaseWOrk).
 */
using UnityEngine;

public class OneSidedBrick : MonoBehaviour, IBrick
{
	public void Collide(Ball b, int special)
	{
		if(special >= 2)
		{
			GetComponent<DestroyBrick>().die(b);
		}
	}

	/// <summary>
	/// Breaks the brick if position is on its open side.
	/// </summary>
	public void checkSide(Vector3 position)
	{
		if(Vector3.Dot(position - transform.position, transform.up) > 0)
		{
			GetComponent<DestroyBrick>().die(Ball.instance);
		}
	}
}
