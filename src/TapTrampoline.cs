/*
 * Acts as a trigger that lasts at most 0.1 s. On its first contact it sets the vertical speed of a
 * "circle"-tagged parent to strength, keeping the horizontal speed, and it destroys itself on any
 * contact.
 */
using UnityEngine;

public class TapTrampoline : MonoBehaviour {

    public float strength;

    // Use this for initialization
    void Start () {
        Destroy(gameObject, 0.1f);	
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.parent.gameObject.CompareTag("circle"))
        {
            other.transform.parent.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(other.transform.parent.gameObject.GetComponent<Rigidbody2D>().velocity.x, strength);
        }

        Destroy(gameObject);
  
    }
}
