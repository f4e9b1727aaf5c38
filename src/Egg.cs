/*
 * Egg ability used by the bunny. Its super defers to the SmashyBunny in the scene, and lite
 * enlarges the egg, turns it red and sets its Ball's special to 2. While lit, hitting a brick or
 * metal explodes it through GameplayManager using the Ball passed to lite, and each destroyed egg
 * lowers SmashyBunny.bunnies.
 */
using UnityEngine;

public class Egg : MonoBehaviour , IAbility {

	int sol, exp;
	bool lit;
	[HideInInspector] public Ball ball;

	public MeshRenderer m;
	public Material red;

	public void Activate()
	{
	}

	public void SuperActivate()
	{
        SmashyBunny bunny = FindObjectOfType<SmashyBunny>();

        if(bunny != null)
        {
            bunny.SuperActivate();
        }
	}

	public bool Shoot()
	{
		return false;
	}

	public void lite(Ball b)
	{
		lit = true;
		ball = b;
		transform.localScale *= 1.5f;//not a constant
		GetComponent<Ball>().special = 2;
		
		// Three red slots replace all of the egg's materials, whatever its previous slot count.
		Material[] mats = new Material[3];
		
		for( int i = 0; i < 3; ++i )
		{
			mats[i] = red;
		}
		
		m.materials = mats;
		
		Invoke( "explodeLit", 2f + Random.value);
	}

	void explodeLit() { explode(ball); }

	public void explode(Ball b) {
		lit = false;
		GameplayManager.instance.spawnExplosionQuick (transform.position, b);
		Destroy (gameObject);
	}
	
	/// <summary>
	/// For Pinnylope, a.k.a. Trouble Trousers. I don't know why.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnCollisionEnter2D (Collision2D other)
	{
		if(lit)
		{
			if(other.collider.gameObject.CompareTag("brick") || other.collider.gameObject.CompareTag("metal"))
			{
				explode(ball);
			}
		}
	}

	void OnDestroy()
	{
		SmashyBunny.bunnies--;
	}
}
