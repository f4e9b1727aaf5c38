/*
 * Applies a radial force to ball colliders inside its trigger, pushing them out or pulling them
 * in, and kicks circle-tagged bodies away on contact. Time spent pulling adds up while a ball
 * stays; past 8 seconds the field switches off and reactivate restores it a second later, while
 * any trigger exit resets it at once.
 */
using UnityEngine;

public class GravityField : MonoBehaviour
{
    public float force;
    public bool push;
    bool active;
    float tooLong;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("ballcollider") && active)
        {
            Rigidbody2D rig = other.transform.GetComponentInParent<Rigidbody2D>();

            if (push)
            {
                rig.AddForce((other.transform.position - transform.position).normalized * force * Time.deltaTime * 1000);
            }
            else
            {
                rig.AddForce((other.transform.position - transform.position).normalized * -force * Time.deltaTime * 1000);
                tooLong += Time.deltaTime;
            }
        }
        if (tooLong > 8)
        {
            active = false;
            Invoke("reactivate", 1);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        active = true;
        tooLong = 0;
        CancelInvoke();
    }
    void reactivate()
    {
        tooLong = 0;
        active = true;
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("circle"))
        {
            Rigidbody2D rig = other.transform.GetComponentInParent<Rigidbody2D>();
            
                // A single hit, not scaled by deltaTime, and always outward whatever push is set
                // to.
                rig.AddForce((other.transform.position - transform.position).normalized * force*100);
        }
    }
    void Start()
    {
        active = true;
    }
}
