/*
 * Ghost ability. Activate disables the main collider and makes it a trigger, hides m and fades the
 * particles, so the ball passes through things. The ball turns solid again on a tap through Shoot,
 * with an upward kick, or by itself in Update once it starts falling. Either way the collider
 * comes back enlarged, and unTrigger shrinks it and makes it solid 0.02 s later. SuperActivate
 * gives three seconds of special 2, during which Update steers the ball toward the touch point.
 */
using UnityEngine;
using System.Collections;

public class SmashySpooly : MonoBehaviour, IAbility {

    public Ball b;
    public GameObject m;
    public CircleCollider2D collide;
    public CircleCollider2D collide2;
    public CircleCollider2D collide3;
    public ParticleSystem particle;
    Color opaque;
    Color transparent;

    public Animator aura;

    public GameObject spookies;

    public AudioClip megaFX;
    public AudioClip megaFX2;
    public AudioClip[] invisFX;

	// Use this for initialization
	void Start () 
    {
        opaque = particle.startColor;
        // The same particle color at 0.3 alpha marks the ghost state.
        transparent = new Color(opaque.r, opaque.g, opaque.b, 0.3f);
	}

    void Update()
    {
        if (b.rigid.angularVelocity > 30f)
        {
            // Positive spin above 30 loses 5% each frame.
            b.rigid.angularVelocity *= 0.95f;
        }
        if (b.special == 2)
        {
            // Repeated each frame, velocity = (10·up + 5·velocity)/6 settles at 10 along up; from
            // (0,-4) with up (0,1), one frame gives (0,-1.67).
            b.rigid.velocity = ((Vector2)b.transform.up * 10f + b.rigid.velocity * 5f)/6f;
            // Turns 10% per frame toward the touch point; subtracting 90 points the up axis at it.
            b.transform.rotation = Quaternion.Lerp(b.transform.rotation, Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan2(b.touch_event.v.y - transform.position.y, b.touch_event.v.x - transform.position.x) - 90f), 0.1f);
        }
        
        // collide is disabled only while ghosting, so this solidifies the ball once it starts
        // falling without a tap.
        if (b.rigid.velocity.y < 0 && !collide.enabled)
        {
            aura.SetTrigger("blast");
            AudioManager.instance.playSound(invisFX[Random.Range(0,invisFX.Length)]);
            collide.enabled = true;
            particle.Emit(30);
            particle.Play();
            m.SetActive(true);
            particle.startColor = opaque;
            collide.radius = 0.5f;
            Invoke("unTrigger",0.02f);
        }
    }

    public void Activate()
    {
        
        collide.enabled = false;
        if (b.special == 0)
        {
            // Special 1 marks ghosting; an active super (2) is left in place.
            b.special = 1;
        }
        m.SetActive(false);
        collide.isTrigger = true;
        particle.startColor = transparent;
    }
    public void SuperActivate()
    {
        if (!collide.enabled && collide2.enabled)
        {
            // When collide is off and collide2 is on, Shoot ends the ghost state with its kick
            // before the super starts.
            Shoot();
        }
        else if (collide.enabled && !collide2.enabled)
        {
            Shoot();
        }
        Shake.instance.shake(2, 2);
        AudioManager.instance.playSound(megaFX);
        AudioManager.instance.playSound(megaFX2);
        b.cube.transform.rotation = Quaternion.identity;
        b.cube.freezeRotation = true;
        if (spookies != null)
        {
            spookies.SetActive(true);
        }
        b.lavaImmune = true;
        b.superEnd();
        // Sets the steering target to the point (0, 2, 0) until the next touch updates v.
        b.touch_event.v = new Vector3(0, 2, 0);
        b.special = 2;
        Invoke("unSpecial", 3);
    }

    IEnumerator flip()
    {
        b.rigid.gravityScale = -1;
        float angle = 0;
        while (angle < 360)
        {
            Camera.main.transform.Rotate(new Vector3(0, 0, Time.deltaTime*50f));
            angle += Time.deltaTime * 50f;
            yield return null;
        }
        b.rigid.gravityScale = 1;
        Camera.main.transform.rotation = Quaternion.identity;
    }

    public bool Shoot()
    {
        if (!collide.enabled)
        {
            

            aura.SetTrigger("blast");

            b.rigid.velocity += new Vector2(0, 8);
            AudioManager.instance.playSound(invisFX[Random.Range(0, invisFX.Length)]);
            collide.enabled = true;
            m.SetActive(true);
            particle.Emit(30);
            particle.Play();
            particle.startColor = opaque;
            collide.radius = 0.45f;
            Invoke("unTrigger", 0.02f);
        }
        return false;
    }
    void unTrigger()
    {
        collide.isTrigger = false;
        collide.radius = 0.3f;
        // Only the ghost marker is cleared, so a running super keeps special 2.
        if (b.special == 1)
        {
            b.special = 0;
        }
    }
    void unSpecial()
    {
        b.cube.freezeRotation = false;
        if (spookies != null)
        {
            spookies.SetActive(false);
        }
        b.lavaImmune = false;
        b.special = 0;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.name.Equals("one"))
        {
            try
            {
                // Any exception here, such as from a missing parent or a missing OneSidedBrick, is
                // ignored.
                other.gameObject.transform.parent.GetComponent<OneSidedBrick>().checkSide(transform.position);
            }
            catch { }
        }
    }
}
