/*
 * Cactus character that either rides on a brick or falls in from above. It stays kinematic with
 * its colliders off until enable runs. Start picks the mode: with no brick it is falling and waits
 * for the gameplay manager's playerStart event; with a brick, Update keeps it parked on top until
 * the brick is gone. Touching a trampoline loads it, and the next collision while loaded sprays
 * shrapnel and removes it.
 */
using UnityEngine;

public class CactusBrick : MonoBehaviour, IAbility
{
    public GameObject brick;
    private Ball ball;
    public GameObject shrapnel;
    public bool loaded;
    bool super;

    Vector3 offset;
    public CircleCollider2D collider;

    public AudioClip cry;
    public AudioClip cry2;
    public AudioClip extraSound;

    public CircleCollider2D collider2;

    public bool falling;

    public SpriteRenderer aura;

    void Start()
    {
        ball = GetComponent<Ball>();
        falling = brick == null;
        collider.enabled = false;
        collider2.enabled = false;

        if (GameplayManager.instance != null && falling)
        {
            GameplayManager.instance.playerStart += enable;
        }
    }

    void enable()
    {
        if (collider != null)
        {
            collider.enabled = true;
        }
        if (collider2 != null)
        {
            collider2.enabled = true;
        }
        ball.rigid.gravityScale = 1;
        ball.rigid.isKinematic = false;
        AudioManager.instance.playSound(cry);
    }

    void Update()
    {
        if (!collider.enabled && brick != null)
        {
            // The cactus sits 0.75 units above the brick's centre. Once the brick is destroyed
            // this branch no longer applies, which lets the next branch release the cactus.
            transform.position = brick.transform.position + new Vector3(0, 0.75f, 0);
        }
        else if (ball.rigid.isKinematic && !falling)
        {
            enable();
        }
    }

    public void Activate()
    {
    }

    public void SuperActivate()
    {
    }

    public bool Shoot()
    {
        return false;
    }

    void cactus(Collision2D other)
    {
        loaded = false;
        AudioManager.instance.playSound(6);
        int count = 12;
        // The loop fires 24 spikes in 30-degree steps, so it goes round the circle twice and each
        // direction gets two spikes. For i = 3 the angle is 90 degrees and the velocity is (0,
        // 24).
        for (int i = 0; i < count*2; i++)
        {
            GameObject spike = Instantiate(shrapnel, transform.position, Quaternion.identity) as GameObject;
            Rigidbody2D spikeRigid = spike.GetComponent<Rigidbody2D>();
            float angleY = Mathf.Sin(i * (360 / count) * Mathf.Deg2Rad);
            float angleX = Mathf.Cos(i * (360 / count) * Mathf.Deg2Rad);
            spikeRigid.velocity = (new Vector2(angleX, angleY)) * 24;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (loaded)
        {
            cactus(other);
            transform.GetComponentInChildren<ParticleSystem>().Play();
            // The particle child is scheduled for removal after one second and then unparented, so
            // it keeps playing after the cactus itself is destroyed.
            Destroy(transform.FindChild("Particles").gameObject, 1);
            transform.FindChild("Particles").parent = null;
            Destroy(gameObject);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("trampoline"))
        {
            loaded = true;
            aura.enabled = true;
            AudioManager.instance.playSound(cry2);
            AudioManager.instance.playSound(extraSound);
        }
        else if (other.gameObject.CompareTag("circle") && ball.rigid.isKinematic)
        {
            enable();
        }

    }
}
