/*
 * Gives a group of sibling balls a shared smash ability. Start caches this ball and every Ball
 * under the same parent, including this one. Activate launches every sibling upward using this
 * ball's velocity. SuperActivate starts the mega coroutine on every sibling's SmashyDunky at once,
 * and each run freezes its ball, optionally moves the Shake object, then drives the spin and fall.
 * Collision sounds are rate-limited through one static flag that every instance shares.
 */
using UnityEngine;
using System.Collections;

public class SmashyDunky : MonoBehaviour, IAbility {

    private Ball ball;

    private Ball[] otherballs;

    public AudioClip[] megaFX;

    public int spinMovePCT;

    public AudioClip[] soundFX;

	// Use this for initialization
	void Start () {
        ball = GetComponent<Ball>();
        // Special 1 is the normal state; mega raises it to 2, and the collision sound is muted
        // while it is 2.
        ball.special = 1;
        otherballs = transform.parent.GetComponentsInChildren<Ball>();
    }

    public void Activate()
    {
        // pop balls
        for (int i = 0; i < otherballs.Length; ++i)
        {
            if (!otherballs[i].Equals(ball))
            {
                // Keeps 1.5 times this ball's x speed and sends the sibling upward at least 5. For
                // example, a velocity of (4, -6) gives (6, 11).
                otherballs[i].rigid.velocity = new Vector2(ball.rigid.velocity.x * 1.5f, Mathf.Abs(ball.rigid.velocity.y) + 5);
                // Rescales the speed into the range 5 to 22 without changing direction. The y
                // component is at least 5, so the vector is never zero. In the example, (6, 11)
                // has a magnitude of about 12.5 and is left unchanged.
                otherballs[i].rigid.velocity = Vector2.ClampMagnitude(Mathf.Max(otherballs[i].rigid.velocity.magnitude, 5) * otherballs[i].rigid.velocity.normalized, 22f);
            }
        }
    }

    private bool mega_already = false;


    public AudioClip[] deathFX;

    public void SuperActivate()
    {
        transform.root.GetComponentInChildren<Animator>().SetTrigger("dunk");
        // Picks one of the first two megaFX clips.
        AudioManager.instance.playSound(megaFX[Random.Range(0, 2)]);

        for (int i = 0; i < otherballs.Length; ++i)
        {

            otherballs[i].power = ball.power;

            // The loop includes this ball itself, so every sibling runs its own mega coroutine.
            StartCoroutine(otherballs[i].GetComponent<SmashyDunky>().mega());
        }


    }

    public Transform front;

    private static bool audioready = true;

    void OnCollisionEnter2D(Collision2D other)
    {
        // Fires only when the collision is with another root, the shared flag is set, and a 1-in-7
        // roll passes.
        if (!other.transform.root.Equals(transform.root) && audioready && Random.Range(0, 7) == 0
            && soundFX.Length > 0) {


            if (ball.special < 2)
            {
                // Clears the shared flag for 0.5 s, which silences every instance until ready
                // runs.
                Invoke("ready", 0.5f);
                audioready = false;
                AudioManager.instance.playSound(soundFX[Random.Range(0, soundFX.Length)]);

            }
        }
    }

    private void ready()
    {
        audioready = true;
    }

    public IEnumerator mega()
    {
        yield return new WaitForSeconds(0.1f);

        ball.special = 2;
        GameplayManager.instance.smashyPenetrate(true);
        //air smash
        ball.rigid.velocity = Vector2.zero;
        ball.rigid.isKinematic = true;

        ball.lavaImmune = true;


        if (spinMovePCT > 0)
        {
            // On each frame, i counts down from 2.2 s. The lerp factor 4 - 2i is clamped to 0
            // until i drops below 2, reaches 1 at i = 1.5, and holds there until the loop ends.
            float i = 2.2f;

            Vector3 pos = Shake.instance.transform.position;

            while (i > 0)
            {
                if (!mega_already)
                {
                    // The target is 3 units back in z from the first child, offset by
                    // -transform.right.
                    Shake.instance.transform.position = Vector3.Lerp(pos, transform.GetChild(0).position - new Vector3(0, 0, 3) - transform.right, 4 - i * 2);
                    
                }
                i -= Time.deltaTime;
                yield return null;
            }
            if (!mega_already)
            {
                // Puts the Shake object back where it started. This only happens on the first
                // mega, because mega_already skips all movement of the Shake object after that.
                Shake.instance.transform.position = pos;
            }
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }

        //spin
        ball.rigid.isKinematic = false;
        float time = 1.5f;

        while (time > 0 && ball != null)
        {

            // Scales the push by frame time. At 60 fps this is about 2.5, so each frame adds 1.875
            // × spinMovePCT along front.up plus 1 upward.
            float temp = Time.deltaTime * 150;

            if (spinMovePCT != 0)
            {
                ball.rigid.velocity += (Vector2)front.up * spinMovePCT * 0.75f * temp + new Vector2(0, 0.4f * temp);
            }
            else if (ball.transform.position.y < 1)
            {
                ball.rigid.velocity += new Vector2(0, 0.8f * temp);
            }

            time -= Time.deltaTime;
            yield return null;
        }

        // Keeps steering until the ball is at or below y = 0.
        while (ball != null && ball.transform.position.y > 0)
        {
            float temp = Time.deltaTime * 140;

            if (spinMovePCT != 0)
            {
                ball.rigid.velocity += (Vector2)front.up * spinMovePCT * 0.6f * temp + new Vector2(0, -0.4f * temp);
            }

            yield return null;
        }


        // Resets every sibling still at special 2 back to 1 and calls superEnd on it.
        for (int i = 0; i < otherballs.Length; ++i)
        {
            if (otherballs[i] != null && otherballs[i].special > 1)
            {
                otherballs[i].special = 1;
                otherballs[i].superEnd();
            }
        }

        mega_already = true;
        ball.lavaImmune = false;
        GameplayManager.instance.smashyPenetrate(false);
        
    }

    public bool Shoot()
    {
        return false;
    }


}
