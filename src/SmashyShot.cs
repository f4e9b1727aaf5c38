/*
 * Shotgun ability. Activate or SuperActivate arms the shared SmashyTouchEvent.loaded flag, and the
 * next tap's Shoot fires once and disarms it. A normal shot first pulls the ball toward the tap
 * point. Then, 0.4 s later, shootDelayed kicks the ball away, briefly adds drag and fans five
 * shrapnel projectiles toward the target. A super shot instead fires three exploding projectiles
 * in a row while stopping and reversing the ball.
 */
using UnityEngine;
using System.Collections;

public class SmashyShot : MonoBehaviour, IAbility
{
    public GameObject muzzleflash;
    public GameObject shrapnel;
    Ball ball;
    bool super;
    int sol;
    int exp;

    float recoil = 15;
    float delayAmount = 0.4f;


    int shots = 5;

    public AudioClip mega;

    public Animator aura;
    public AudioClip[] bang;
    public AudioClip cock;

	// Use this for initialization
	void Start () 
    {
        ball = GetComponent<Ball>();
        // These flags are static, so they are reset here rather than carried over from an earlier
        // ball.
        SmashyTouchEvent.loaded = false;
        Projectile.cactusMega = false;
        Projectile.explode = false;
	}

    public bool Shoot()
    {
        if (SmashyTouchEvent.loaded)
        {
            shoot();
            SmashyTouchEvent.loaded = false;
            aura.SetTrigger("blast");
            // True tells the touch handler to show a reticule at the tap.
            return true;
        }
        return false;
    }

    public void Activate()
    {
        aura.SetTrigger("idle");
        SmashyTouchEvent.loaded = true;
    }
    public void SuperActivate()
    {
        aura.SetTrigger("idle");
        SmashyTouchEvent.loaded = true;

        super = true;
    }
    void shoot()
    {
        if (LevelManager.instance.active)
        {
            if (super)
            {
                ball.superEnd();
                super = false;
                StartCoroutine(superShoot());
            }
            else
            {
                AudioManager.instance.playSound(cock);

                Vector2 dir = (Vector2)(ball.touch_event.v2 - transform.position);
                // Keeps a third of the current velocity and adds half the recoil, 7.5, toward the
                // touch release point.
                ball.rigid.velocity = ball.rigid.velocity / 3f + dir.normalized * recoil / 2f;
                Invoke("shootDelayed", delayAmount);
            }
        }
    }
    void shootDelayed() 
    {
        Projectile.explode = false;
        AudioManager.instance.playSound(17);
        AudioManager.instance.playSound(bang[Random.Range(0, 3)]);

        Vector2 dir = (Vector2)(ball.touch_event.v2 - transform.position);
        ball.rigid.velocity -= dir.normalized * recoil * 0.9f;
        ball.rigid.drag = 10;
        Invoke ("undrag",0.3f);
        for (int i = 0; i < shots; i++)
        {
            GameObject proj = Instantiate(shrapnel, transform.position, Quaternion.identity) as GameObject;
            Rigidbody2D r = proj.GetComponent<Rigidbody2D>();
            
            // shots / 2 is the integer 2, so offsets run from -2 to 2 and the outer pellets turn
            // about 0.29 rad away from dir.
            float sin = Mathf.Sin((float)(i - shots / 2) / 7f);
            float cos = Mathf.Cos((float)(i - shots / 2) / 7f);

            float newX = dir.x * cos - dir.y * sin;
            float newY = dir.x * sin + dir.y * cos;

            r.velocity = new Vector2(newX, newY).normalized * 40f;
        }
        // Subtracting 90 degrees aligns the flash's local up axis with dir.
        Instantiate(muzzleflash, transform.position, Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan2(dir.y, dir.x) - 90f));
    }
    void undrag()
    {
        ball.rigid.drag = 0;
    }

    IEnumerator superShoot()
    {
        AudioManager.instance.playSound(mega);
        Vector2 vel = (Vector2)(ball.touch_event.v2 - transform.position);
        SmashyTouchEvent.loaded = false;
        Projectile.explode = true;
        for(int i = 0; i < 3; i++)
        {
            AudioManager.instance.playSound(17);
            Instantiate(muzzleflash, transform.position, transform.rotation);
            GameObject proj = Instantiate(shrapnel, transform.position, Quaternion.identity) as GameObject;
            Rigidbody2D r = proj.GetComponent<Rigidbody2D>();
            r.velocity = vel.normalized * 50f;
            // Step 0 adds -v, which stops the ball; step 1 scales v by -1/3; step 2 reverses it,
            // so (3,0) becomes (-3,0).
            ball.rigid.velocity += ball.rigid.velocity * -4 / (4f - i);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.3f);
        Projectile.explode = false;
    }

   
}
