/*
 * Projectile whose behavior depends on flags shared by all projectiles (explode, cactusMega), its
 * own cactusbrick flag and the current smashy index. Trigger hits damage a DestroyBrick found on
 * the object or its parent, while solid collisions handle death zones, walls, powered hits and
 * one-sided bricks. In explode mode it doubles in size and detonates after 1 s or at its first
 * brick hit.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public bool cactusbrick = false;
	public Ball b;
	public static bool explode = false;
	private int wall;
	public static bool cactusMega = false;
	

	// Use this for initialization
	void Start () {
		b = Ball.instance;
		wall = LayerMask.NameToLayer("wall");
		if(explode && !cactusbrick){
			transform.localScale = transform.localScale*2;
			Invoke("explodeF",1);
		} else if(GameManager.currentSmashy == 3 && !cactusMega && !cactusbrick){ //broken glass
			Destroy(gameObject, 0.15f);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		//collide with bricks
		ParticleManager.instance.fireBoom(transform.position);
		DestroyBrick db = other.gameObject.GetComponent<DestroyBrick>();
		// Also checks the parent, because the brick's collider may sit on a child object.
		if(db == null && other.transform.parent != null){
			db = other.transform.parent.GetComponent<DestroyBrick>();
		}
		if(db != null){
			// Metal-tagged bricks take damage only in explode or cactusMega mode; otherwise the
			// projectile just bursts.
			if(other.gameObject.tag != "metal" || explode || cactusMega){ //unbreakable
				// The dead check skips bricks that are already dying, so one brick is not hit
				// twice.
				if(!db.dead){
					Destroy (gameObject);
					int damage = 1;
					// Damage is 1 normally and 2 in any powered mode.
					if(cactusMega || explode || cactusbrick){
						damage = 2;
					}
					db.explode(b, damage);
					if(GameManager.currentSmashy == 5)
						SmashyCactus.cheevo();
					if(explode){
						explodeF();
					}
				}
			} else {
				if(GameManager.currentSmashy != 3){
					ParticleManager.instance.fireBoom(transform.position);
					Destroy (gameObject);
				}
			}
		} else {
			if(GameManager.currentSmashy != 3){ //not glass
				ParticleManager.instance.fireBoom(transform.position);
				Destroy (gameObject); //die when it hits a wall
			}
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.CompareTag("death")){
			Destroy(gameObject);
		} else {
			// In explode mode walls do not stop it, so it goes on until it hits a brick or its 1 s
			// timer runs out.
			if(other.gameObject.layer == wall && !explode){
				ParticleManager.instance.fireBoom(transform.position);
				Destroy (gameObject);//die when it hits a wall
			} else if(cactusMega || explode || cactusbrick){
				DestroyBrick db = other.gameObject.GetComponent<DestroyBrick>();
				if(db == null && other.transform.parent != null){
					db = other.transform.parent.GetComponent<DestroyBrick>();
				}
				if(db != null){
					if(!db.dead){
						ParticleManager.instance.fireBoom(transform.position);
						Destroy (gameObject);
						db.explode(b, 2);
						if(explode){
							explodeF();
						}
					}
				}
			} else {
				// A plain projectile lets a OneSidedBrick check which side was struck, then
				// bursts.
				if(other.gameObject.transform.parent != null){
					OneSidedBrick osb = other.gameObject.transform.parent.GetComponent<OneSidedBrick>();
					if(osb != null){
						osb.checkSide(transform.position);
					}
					ParticleManager.instance.fireBoom(transform.position);
					Destroy (gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Whichever comes first, the Invoke timer or a brick hit, spawns the explosion at the current
	/// spot and removes the projectile.
	/// </summary>
	private void explodeF(){
		GameplayManager.instance.spawnExplosionQuick(transform.position, b);
		Destroy (gameObject);
	}
}
