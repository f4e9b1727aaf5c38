/*
 * Grappling-web ability. A tap while loaded runs shoot, which casts a ray toward the release point
 * and anchors a SpringJoint2D on the first entry in the hit array that is named side or tagged
 * brick or metal. It animates the line out before enabling the joint, and a timed detach releases
 * it. Update redraws the line each frame, keeps the end marker on the anchor and follows a slowly
 * moving anchor object, detaching when that object jumps or disappears. A super tap runs
 * megaShoot, a lightning beam that explodes bricks along its path for about a second and ends in
 * detachMEGA. A tap with nothing armed detaches.
 */
using UnityEngine;
using System.Collections;

public class SmashySpider : MonoBehaviour, IAbility
{
    Ball ball;
    LineRenderer line;
    SpringJoint2D joint;
    Transform dottedline;
    bool super;
    Vector3 point;
    GameObject brick;
    public GameObject web;

    public Animator aura;


    public TrailRenderer trail;

    public Animator[] legs;

    public AudioClip[] shoots;

    public GameObject lightning;

    ChainLightning chain;

    public Vector3 lastpos;

    public GameObject spiderend;

    // Use this for initialization

	void Start () 
    {
        ball = GetComponent<Ball>();
        dottedline = GameObject.Find("dottedline").transform;
        joint = GetComponent<SpringJoint2D>();
        line = GetComponent<LineRenderer>();
        line.enabled = false;
        chain = GetComponent<ChainLightning>();

        for(int i=0; i<legs.Length; i++)
        {
            // Random offsets keep the leg animations out of step with each other.
            legs[i].SetFloat("offset", Random.value);
        }

        // Replaces the prefab reference with a scene copy, which OnDestroy removes.
        spiderend = Instantiate(spiderend);
	}
    void Update()
    {
        line.SetPosition(0, transform.position);
        line.SetPosition(1, point);
        if (joint.enabled)
        {
            // The marker sits on the anchor, shifted 0.3 toward negative z, and is turned so its x
            // axis points from the anchor to the ball.
            spiderend.transform.position = point + new Vector3(0, 0, -0.3f);
            spiderend.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(transform.position.y - point.y, transform.position.x - point.x) * Mathf.Rad2Deg);
            if (brick != null && brick.transform.position != lastpos)
            {
                // lastpos holds the anchor object's position from the previous frame. A move of
                // more than 0.5 in one frame counts as a jump and releases the web, while smaller
                // moves drag the anchor along.
                if (Vector3.Distance(brick.transform.position,lastpos)>0.5f)
                {
                    detach();
                }
                else
                {
                    joint.connectedAnchor = brick.transform.position;
                    point = joint.connectedAnchor;
                }
            }
            else if (brick == null)
            {
                // The anchor object was destroyed, so the web lets go.
                detach();
            }
        }

        if (brick != null)
        {
            lastpos = brick.transform.position;
        }
    }

    public bool Shoot()
    {
        // A super shot takes priority over a normal loaded shot.
        if (SmashyTouchEvent.loaded || super)
        {
            

           

            aura.SetTrigger("blast");
            SmashyTouchEvent.loaded = false;
            AudioManager.instance.playSound(shoots[Random.Range(0, shoots.Length)]);
            if (super)
            {
                super = false;
                ball.superEnd();
                StartCoroutine(megaShoot(ball.touch_event.v2));
            }
            else
            {
                StartCoroutine(shoot(ball.touch_event.v2));
            }
            return true;
        }
        else
        {
            // Tapping with nothing armed releases any current web.
            detach();
        }
        return false;
    }

    public void Activate()
    {
        // While a super is pending, Activate changes nothing.
        if (!super)
        {
            SmashyTouchEvent.loaded = true;
            aura.SetTrigger("idle");
        }
    }
    public void SuperActivate()
    {
        SmashyTouchEvent.loaded = true;
        aura.SetTrigger("idle");


        
        super = true;
    }

    IEnumerator mega()
    {
        yield return new WaitForSeconds(5);
        line.SetColors(Color.white, Color.white);
        super = false;
    }

    IEnumerator shoot(Vector3 v2)
    {
        // Clears pending Invoke timers, such as detach from an earlier shot, so they cannot cut
        // the new web.
        CancelInvoke();
        brick = null;
        RaycastHit2D[] cast = Physics2D.RaycastAll(transform.position, (v2 - transform.position).normalized * 30);
        bool couldnotfind = false;
        for (int i = 0; i < cast.Length; i++)
        {
            // Hits named side count only above y -0.75 and hold for 0.5 s; bricks and metal hold
            // for 1.35 s.
            if (cast[i].collider.gameObject.name.Equals("side") && cast[i].point.y > -0.75f)
            {
                point = cast[i].point;
                brick = cast[i].collider.gameObject;
                // Setting i to 1000 ends the loop at the first match.
                i = 1000;
                couldnotfind = false;
                Invoke("detach",0.5f);
            }
            else if (cast[i].collider.gameObject.CompareTag("brick"))
            {
                point = cast[i].point;
                brick = cast[i].collider.gameObject;
                i = 1000;
                couldnotfind = false;
                Invoke("detach", 1.35f);
            }
            else if (cast[i].collider.gameObject.CompareTag("metal"))
            {
                point = cast[i].point;
                brick = cast[i].collider.gameObject;
                i = 1000;
                couldnotfind = false;
                Invoke("detach", 1.35f);
            }
            else
            {
                // Ends true only if there were hits and none matched; an empty hit array leaves it
                // false.
                couldnotfind = true;
            }
        }
        if (couldnotfind)
        {
            Invoke("detach", 0.5f);
        }
        ParticleManager.instance.normalCollide(point);

        if (brick != null)
        {
            lastpos = brick.transform.position;
            Vector2 maxpoint = point;
            // The joint stays off while the line grows in five steps of 0.015 s, so the ball is
            // not pulled before the strand arrives.
            joint.enabled = false;
            spiderend.transform.position = point + new Vector3(0, 0, -0.3f);
            spiderend.SetActive(false);
            for (int i = 1; i <= 5; i++)
            {
                point = Vector2.Lerp(transform.position, maxpoint, (float)i / 5f);

                yield return new WaitForSeconds(0.015f);
                line.enabled = true;
            }
            joint.connectedAnchor = maxpoint;
            joint.enabled = true;
            spiderend.SetActive(true);
            ParticleManager.instance.normalCollide(point);
        }
        else
        {
            // On a miss the strand grows only to 60% of the way to the release point before
            // detaching.
            for (int i = 1; i <= 6; i++)
            {
                point = Vector2.Lerp(transform.position, v2, (float)i / 10f);

                yield return new WaitForSeconds(0.015f);
            }
            detach();
            ParticleManager.instance.normalCollide(point);
            // Re-enabled after detach, so the short strand stays drawn until a later detach hides
            // it.
            line.enabled = true;
        }
    }

    IEnumerator megaShoot(Vector3 v2)
    {
        CancelInvoke();
        brick = null;

        Shake.instance.shake(2, 2);
        // Width 0 hides the web line during the beam; detachMEGA restores it to 0.1.
        line.SetWidth(0, 0);
        ball.special = 2;
        
        spiderend.SetActive(false);
        line.SetWidth(0, 0);
        
        // The ball needs at least six children; children 4 and 5 are shown here and hidden again
        // in detachMEGA.
        transform.GetChild(4).gameObject.SetActive(true);
        transform.GetChild(5).gameObject.SetActive(true);
        lightning.GetComponent<Animation>().Play();
        AudioManager.instance.playSound(16);

        lightning.SetActive(true);
        chain.enabled = true;
        ParticleManager.instance.normalCollide(point);

        line.enabled = true;
        RaycastHit2D[] cast = Physics2D.RaycastAll(transform.position, (v2 - transform.position).normalized * 30);
        // Fires one second after the beam starts, however far the sweep below has progressed.
        Invoke("detachMEGA", 1f);
        for (int i = 0; i < cast.Length; i++)
        {
            // Unlike shoot, side hits have no height limit here, and bricks or metal earlier in
            // the array are exploded rather than grabbed.
            if (cast[i].collider.gameObject.name.Equals("side"))
            {
                point = cast[i].point;
                brick = cast[i].collider.gameObject;
                i = 1000;
            }
            else if (cast[i].collider.gameObject.CompareTag("brick")||cast[i].collider.gameObject.CompareTag("metal"))
            {
                DestroyBrick db = cast[i].collider.gameObject.GetComponent<DestroyBrick>();
                if (db != null)
                {
                    
                    db.explode(ball, 2);
                }
            }
        }
        AudioManager.instance.playSound(16);

        if (brick != null)
        {
            lastpos = brick.transform.position;
            Vector2 maxpoint = point;
            for (int i = 1; i <= 5; i++)
            {
                point = Vector2.Lerp(transform.position, maxpoint, (float)i / 5f);
                
                chain.spideyshot = point;
                // Each of the five steps waits 0.05 s, slower than the normal shot's 0.015 s.
                yield return new WaitForSeconds(0.05f);
            }
            joint.connectedAnchor = maxpoint;
            joint.enabled = true;
            ParticleManager.instance.normalCollide(point);
        }
        else
        {
            for (int i = 1; i <= 10; i++)
            {
                point = Vector2.Lerp(transform.position, v2, (float)i / 10f);
                GetComponent<ChainLightning>().spideyshot = point;
                yield return new WaitForSeconds(0.015f);
            }
            line.enabled = false;
            ParticleManager.instance.normalCollide(point);
        }

        float f = 0;
        int tick = 2;
        // For about one second, each frame linecasts from the ball's current position to the
        // release point and explodes any brick or metal that has a DestroyBrick.
        while (f < 1f)
        {
            Debug.DrawLine(transform.position, v2);
            RaycastHit2D[] cast2 = Physics2D.LinecastAll(transform.position, v2);
            f += Time.deltaTime;
            for (int i = 0; i < cast2.Length; i++)
            {
               
                if (cast2[i].collider.gameObject.CompareTag("brick") || cast2[i].collider.gameObject.CompareTag("metal"))
                {
                    DestroyBrick db = cast2[i].collider.gameObject.GetComponent<DestroyBrick>();
                    if (db != null)
                    {

                        db.explode(ball, 2);
                    }
                }
            }
            // tick starts at 2 and rises by 2, so the lightning replays when f passes 0.2, 0.4,
            // 0.6 and so on.
            if (f*10f > tick)
            {
                lightning.GetComponent<Animation>().Play();
                AudioManager.instance.playSound(16);
                tick += 2;
            }
            yield return null;
        }
    }
    void detach()
    {
        brick = null;
        joint.enabled = false;
        line.enabled = false;
        spiderend.SetActive(false);
    }
    void detachMEGA()
    {
        // Undoes megaShoot: clears special, restores the line width, hides children 4 and 5 and
        // stops the chain lightning.
        ball.special = 0;
        AudioManager.instance.playSound(16);
        line.SetWidth(0.1f,0.1f);
        transform.GetChild(4).gameObject.SetActive(false);
        transform.GetChild(5).gameObject.SetActive(false);
        chain.enabled = false;
        brick = null;
        joint.enabled = false;
        line.enabled = false;
    }

    void OnDestroy()
    {
        if (spiderend != null)
        {
            Destroy(spiderend);
        }
    }
}
