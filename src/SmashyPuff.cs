/*
 * Inflates the ball. Activate plays a random sound and starts bigBall, which grows the ball and
 * makes its collider a trigger, so bricks it touches slow it by dampen. The ball shrinks back
 * through smallBall after 1.1 s or on an early Shoot. After SuperActivate, the next Activate runs
 * hugeBall instead, a larger, upward-floating, lava-immune version. smallBall restores scale,
 * mass, gravity and collider, and it also runs when the inflated ball falls fast below the dotted
 * line.
 */
using UnityEngine;
using System.Collections;

public class SmashyPuff : MonoBehaviour, IAbility
{
    Ball ball;
    public AudioClip[] bigFX;
    public AudioClip megaFX;
    public ParticleSystem bubbles;
    float dampen;
    bool loaded;
    bool mega;
    Vector3 v1;
	Vector3 v2;
    float size;
	
	// Use this for initialization
	void Start () 
    {
        ball = GetComponent<Ball>();
	}
	
	void Update()
    {
        if (transform.position.y < LineSpawn.instance.dottedline.position.y)
        {
            if (ball.rigid.velocity.y < -1f && ball.special == 1)
            {
                // Special 1 marks the bigBall state, so a fast fall below the line deflates the
                // ball early.
                StartCoroutine(smallBall());
            }
        }
    }

    public void Activate()
    {
       
        StopAllCoroutines();
        if (mega)
        {
            mega = false;
            ball.superEnd();
            StartCoroutine(hugeBall());
        }
        else
        {
            // Random.Range with int bounds returns 0 to 2, so bigFX needs at least three clips.
            AudioManager.instance.playSound(bigFX[Random.Range(0, 3)]);
            // Started by name because StopCoroutine("bigBall") in smallBall can only stop a
            // coroutine that was started that way.
            StartCoroutine("bigBall");
            size = ball.rigid.velocity.magnitude;
            print(ball.rigid.velocity.magnitude);
            size = Mathf.Min(Mathf.Max(1.5f, size / 10f), 2.5f);
            
        }
    }
    public void SuperActivate()
    {
        mega = true;
    }

    public bool Shoot()
    {
        if (loaded)
        {
            loaded = false;
            StartCoroutine(smallBall());
            bubbles.Emit(10);
        }
        // Always false, so the touch handler never places a reticule for this ability.
        return false;
    }

    public IEnumerator bigBall()
    {
        ball.special = 1;
        loaded = true;

        ball.myCollider.isTrigger = true;
        dampen = 0.6f;
        // At 60 fps each frame adds about 0.17, so from scale 1 the loop ends after six frames at
        // roughly 2.0.
        while (transform.localScale.x <= 1.9f)
        {
            float time = Time.deltaTime * 10f;
            transform.localScale += new Vector3(time, time, time);
            yield return null;
        }
        ball.rigid.mass = 4f;
        yield return new WaitForSeconds(1.1f);
        loaded = false;
        StartCoroutine(smallBall());
    }

    public IEnumerator hugeBall()
    {
        GameplayManager.instance.smashyPenetrate(true);
        ball.myCollider.isTrigger = true;
        ball.special = 2;
        yield return new WaitForSeconds(0.2f);
        ball.lavaImmune = true;
        ball.rigid.gravityScale = -2f;
        dampen = 0.9f;
        Shake.instance.shake(1f, 1f);
        AudioManager.instance.playSound(megaFX);
        while (transform.localScale.x <= 2.8f)
        {
            float time = Time.deltaTime * 30f;
            transform.localScale += new Vector3(time, time, time);
            yield return null;
        }
        ball.rigid.mass = 4f;
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(smallBall());
    }

    IEnumerator smallBall()
    {
        StopCoroutine("bigBall");
        ball.special = 0;
        GameplayManager.instance.smashyPenetrate(false);
        ball.myCollider.isTrigger = false;
        // The loop also stops if the level goes inactive; the scale is then snapped to exactly 1
        // below.
        while (transform.localScale.x >= 1f && LevelManager.instance.active)
        {

            float time = Time.deltaTime * 10f;
            transform.localScale -= new Vector3(time, time, time);
            yield return null;
        }
        ball.resetGravity();
        ball.lavaImmune = false;
        transform.localScale = new Vector3(1,1,1);
        ball.rigid.mass = 1f;


    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("brick"))
        {
            ToughBrick t = other.gameObject.GetComponent<ToughBrick>();
            if (t != null)
            {
                t.superDie();
                // A ToughBrick is scaled twice, so with dampen 0.6 the speed drops to 0.36 of its
                // value.
                ball.rigid.velocity = ball.rigid.velocity*dampen;
            }
            ball.rigid.velocity = ball.rigid.velocity*dampen;
        }
    }
            
}
