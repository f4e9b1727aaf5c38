/*
 * Makes a brick go off when something hits it hard enough after the level has started. Half a
 * second later it pushes the other body.
 */
using UnityEngine;

public class ExplodeOnImpact : MonoBehaviour
{

    private ExplodeBrick b;
    private Rigidbody2D rigid;
    // Use this for initialization
    Vector2 explosionForce;
    Rigidbody2D otherRigid;
    void Start()
    {
        b = GetComponent<ExplodeBrick>();
        rigid = GetComponent<Rigidbody2D>();
        if (rigid == null)
        {
            rigid = transform.parent.GetComponent<Rigidbody2D>();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        otherRigid = other.gameObject.GetComponent<Rigidbody2D>();
        Vector2 velo2 = Vector2.zero;
        if (otherRigid != null)
        {
            velo2 = otherRigid.velocity;
        }

        Vector2 velo = Vector2.zero;
        if (rigid != null)
        {
            velo = rigid.velocity;
        }

        // Speeds are added as magnitudes, ignoring direction: 0.4 plus 0.3 gives 0.7, which is
        // above the 0.6 threshold.
        float combinedImpact = velo.magnitude + velo2.magnitude;
        if (combinedImpact > 0.6f && LevelManager.instance.start)
        {
            b.Collide(null,1);
            explosionForce = (Vector2)(transform.position - other.transform.position).normalized * 5;
            Invoke("boom", 0.5f);
        }
    }

    void boom()
    {
        if(otherRigid != null)
        {
            // otherRigid and explosionForce are overwritten by every collision, so the push goes
            // to the body from the most recent one.
            otherRigid.velocity += explosionForce;
        }
    }
}
