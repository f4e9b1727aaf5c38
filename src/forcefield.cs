/*
 * Lives at most 0.1 seconds; the first body it touches gains velocity of 5 per unit of horizontal
 * offset and 20 minus 10 per unit of height above the field, e.g. (5, 10) at one unit right and
 * one up.
 */
using UnityEngine;

public class forcefield : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 0.1f);
	}

	void OnTriggerEnter2D(Collider2D other) {
		Rigidbody2D smashy = other.GetComponent<Rigidbody2D>();
		smashy.velocity = smashy.velocity + new Vector2((other.transform.position.x - transform.position.x)*5f, 20-(other.transform.position.y - transform.position.y)*10f);
		Destroy(gameObject);
	}
}
