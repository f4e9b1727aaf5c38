/*
 * On every brick. A ball touching it (a collision, or a trigger while the ball's power lets it
 * pass through) hits it with the ball's special; explosions, shots and lightning hit it through
 * explode. A brick with its own IBrick decides what a hit does, a plain one dies. Metal bricks
 * only give way to strength 2. die breaks the brick once: the ball's combo scores it, it is
 * counted, a destroyMe brick brings the level nearer its end, and kind picks the particles
 * (3 is gold, which also drops a coin). Without a GameplayManager (the title screen) it only
 * breaks.
 */
using UnityEngine;

public class DestroyBrick : MonoBehaviour
{
	private const int GOLD = 3;

	public bool destroyMe = true;//counts toward the win
	public int kind;//particles for ParticleManager.breakBrick, 3 is gold

	[HideInInspector] public bool dead;
	[HideInInspector] public IBrick brick;//the brick's own rule, if it has one

	void Awake()
	{
		brick = (IBrick)GetComponent(typeof(IBrick));
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		Ball b = other.transform.GetComponentInParent<Ball>();

		if(b != null)
		{
			explode(b, b.special);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Ball b = other.transform.GetComponentInParent<Ball>();

		// Only a ball whose power passes through bricks breaks them by touch.
		if(b != null && b.special > 0)
		{
			explode(b, b.special);
		}
	}

	/// <summary>
	/// Hits the brick with the given strength.
	/// </summary>
	public void explode(Ball b, int strength)
	{
		if(dead || (CompareTag("metal") && strength < 2))
		{
			return;
		}

		if(brick != null)
		{
			brick.Collide(b, strength);
		}
		else
		{
			die(b);
		}
	}

	public void die()
	{
		die(null);
	}

	/// <summary>
	/// Breaks the brick, once. The ball, when there is one, scores it.
	/// </summary>
	public void die(Ball b)
	{
		if(dead)
		{
			return;
		}

		dead = true;

		if(GameplayManager.instance != null)
		{
			if(b != null)
			{
				b.comboCount(transform.position);
			}

			GameplayManager.instance.bricksDestroyed++;

			if(kind == GOLD)
			{
				if(b != null)
				{
					GameplayManager.instance.spawnCoin(transform.position, b.transform.position);
				}
				else
				{
					GameplayManager.instance.spawnCoin(transform.position);
				}
			}

			if(destroyMe)
			{
				GameplayManager.instance.killBrick();
			}
		}

		if(ParticleManager.instance != null)
		{
			ParticleManager.instance.breakBrick(transform.position, kind);
		}

		Destroy(gameObject);
	}
}
