/*
 * A brick that blows up when hit: an explosion where it stands (which hits the bricks around it),
 * then it breaks.
 */
using UnityEngine;

public class ExplodeBrick : MonoBehaviour, IBrick
{
	public void Collide(Ball b, int special)
	{
		DestroyBrick db = GetComponent<DestroyBrick>();

		if(db.dead)
		{
			return;
		}

		GameplayManager.instance.spawnExplosion(transform.position, b);
		db.die(b);
	}
}
