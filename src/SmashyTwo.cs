/*
 * Controls one half of a spring-linked pair of balls. The Main half linecasts to its partner every
 * frame and explodes any "brick" colliders on that line. Shoot uses a static loaded flag, set by
 * Activate, to pull the pair together for 0.1 s. After SuperActivate arms it, the next Activate
 * switches this ball into a 3-second pass-through mode, and end undoes it. A ball is lost only
 * when both halves are inside a death trigger at the same time, and that costs two balls.
 */
using UnityEngine;

public class SmashyTwo : MonoBehaviour, IAbility
{

    public bool Main;

    private Ball b;

    public Transform other;

    public Transform myLight;


    public static bool loaded;

    public ParticleSystem particle;
    public SpringJoint2D spring;

    private Animation lightanim;

    private RaycastHit2D[] results;


    public AudioClip megaFX;
    public AudioClip[] zipFX;

    private CircleCollider2D myCollider;

    void Start()
    {

        // The non-allocating linecast fills at most these 15 slots, so any hits beyond 15 are
        // ignored.
        results = new RaycastHit2D[15];

        b = GetComponent<Ball>();
        myCollider = GetComponent<CircleCollider2D>();
        lightanim = myLight.GetComponent<Animation>();
        LevelManager.instance.balls = 2;
    }

    Vector2 v1;
    Vector2 v2;

    private bool together;

    // Update is called once per frame
    void Update()
    {

        // Outside mega mode (special 2), special tracks speed: 1 above 10, otherwise 0.
        if (b.special < 2) {
            if (b.rigid.velocity.magnitude > 10)
            {
                b.special = 1;
            }
            else
            {
                b.special = 0;
            }
                
        }

        if (Main && other != null)
        {
            int hits = Physics2D.LinecastNonAlloc(transform.position, other.position, results);

            bool first = false;


            for (int i = 0; i < hits; ++i) { 
                if (results[i].collider != null) {
                if (results[i].collider.CompareTag("brick")) {

                        // The light, sound and animation fire only at the first brick in result
                        // order.
                        if (!first)
                        {
                            first = true;
                            myLight.position = new Vector3(results[i].point.x, results[i].point.y, 0);
                            AudioManager.instance.playSound(16);
                            lightanim.Play();
                        }

                        DestroyBrick d = results[i].collider.GetComponent<DestroyBrick>();
                        if (d != null) {
                            d.explode(b, 1);
                            if (d.brick != null) {
                                // The exact type check matches OneSidedBrick but not its
                                // subclasses. Those bricks, or any brick hit during mega, also
                                // receive explode(b, 2).
                                if (d.brick.GetType() == typeof(OneSidedBrick) || b.special == 2)
                                {
                                    d.explode(b, 2);
                                }
                            }
                        }
                    } 
                }
            }


        }

    }

    public void Activate()
    {
        // A pending SuperActivate turns this Activate into mega mode. Plain activations only arm
        // Shoot.
        if (mega)
        {
            mega = false;
            b.superEnd();
            b.special = 2;
            AudioManager.instance.playSound(megaFX);

            myCollider.isTrigger = true;
            particle.transform.parent = transform;
            particle.transform.localPosition = Vector3.zero;
            particle.enableEmission = true;
            mesh.enabled = false;
            GameplayManager.instance.smashyPenetrate(true);
            // The speed rises by 40 % while the ball passes through things as a trigger.
            GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity * 1.4f;

            Invoke("end", 3);


        }
        // loaded is static, so activating either half arms Shoot for the Main half.
        loaded = true;
        return;
    }

    private bool mega;
    public void SuperActivate()
    {
        mega = true;
    }

    public bool Shoot()
    {
        if (Main && loaded)
        {
            loaded = false;
            together = true;
            // A zero rest length and a stiffer spring snap the halves together until unShoot
            // restores distance 2 and frequency 1.
            spring.distance = 0;
            spring.frequency = 3;

            if (other != null)
            {
                AudioManager.instance.playSound(16);

                ParticleManager.instance.fireBoom(Vector3.Lerp(transform.position, other.position, 0.5f));
            }
            

            Invoke("unShoot", 0.1f);
        }
        return false;
    }

    public bool dead;
    public MeshRenderer mesh;

    void OnTriggerEnter2D(Collider2D death)
    {
        // Death triggers are ignored while the ball is kinematic.
        if (death.gameObject.CompareTag("death") && !b.rigid.isKinematic)
        {
            dead = true;
            // The second half to die takes both balls' worth of lives.
            if (other.GetComponent<SmashyTwo>().dead)
            {
                LevelManager.instance.loseBall();
                LevelManager.instance.loseBall();
                AudioManager.instance.playSound(b.dieFX);
            }
        }
    }

    void OnTriggerExit2D(Collider2D death)
    {
        if (death.gameObject.CompareTag("death") && !b.rigid.isKinematic)
        {
            dead = false;
        }
    }

    void unShoot()
    {
        together = false;
        spring.distance = 2;
        spring.frequency = 1;
    }

    void end()
    {
        GameplayManager.instance.smashyPenetrate(false);
        particle.enableEmission = false;
        mesh.enabled = true;

        b.special = 0;
        myCollider.isTrigger = false;

        // Cancels every pending Invoke on this component, including an unShoot that has not run
        // yet.
        CancelInvoke();
    }

    void makeNoise()
    {
        lightanim.Play();
        AudioManager.instance.playSound(16);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Plays a zip sound on about 1 in 16 collisions.
        if (Random.Range(0, 16) == 0)
        {
            AudioManager.instance.playSound(zipFX[Random.Range(0, zipFX.Length)]);
        }
    }

}
