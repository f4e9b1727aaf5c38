/*
 * Tilts this object like a scale when children disappear from side1 or side2. Each Update, seesaw2
 * compares child counts with the lowest counts seen so far: a loss on side1 sets lean to −1, a
 * loss on side2 sets it to 1, and side2 wins if both lose in the same frame. bob then moves by
 * speed per frame, not per second, toward 30 or −30 degrees and becomes the z rotation.
 */
using UnityEngine;

public class eqyptianScale2 : MonoBehaviour {

	public GameObject side1;
	public GameObject side2;

	public float speed;
	public float lean;

	private float forceDirection;

	private float bob;

	int initialSide1;
	int initialSide2;
	// Use this for initialization
	void Start () {
		initialSide1 = side1.transform.childCount;
		initialSide2 = side2.transform.childCount;
	}
	
	// Update is called once per frame
	void Update () {
		seesaw2();
	}

	void physicsSeesaw() {
		if(lean == -1f) {
			bob += 1 * speed;
			bob = Mathf.Min(30, bob);
		} else if (lean == 1f) {
			bob -= 1 * speed;
			bob = Mathf.Max(-30, bob);
		}
		transform.rotation = Quaternion.Euler(0,0,bob);
	}

	void OnTriggerEnter2D(Collider2D ball) {
		print("hoi");
		// Only a body entering right of centre changes lean, to the sign of its vertical velocity;
		// Mathf.Sign gives 1 for zero, and the body needs a Rigidbody2D.
		forceDirection = Mathf.Sign(ball.gameObject.GetComponent<Rigidbody2D>().velocity.y);
		if(ball.gameObject.transform.position.x > transform.position.x) {
			lean = forceDirection;
		}
	}

	void scale() {

		int balance1 = initialSide1 - side1.transform.childCount;
		int balance2 = initialSide2 - side2.transform.childCount;

		if(balance1 > balance2) {
			lean += 1 * speed;
			lean = Mathf.Min(30, lean);
		} else if (balance1 < balance2) {
			lean -= 1 * speed;
			lean = Mathf.Max(-30, lean);
		}
		transform.rotation = Quaternion.Euler(0,0,lean);
	}

	void seesaw2() {
		if(initialSide1 > side1.transform.childCount) {
			initialSide1 = side1.transform.childCount;
			lean = -1;
		}
		if(initialSide2 > side2.transform.childCount) {
			initialSide2 = side2.transform.childCount;
			lean = 1;
		}

		if(lean == -1f) {
			bob += 1 * speed;
			bob = Mathf.Min(30, bob);
		} else if (lean == 1f) {
			bob -= 1 * speed;
			bob = Mathf.Max(-30, bob);
		}
		transform.rotation = Quaternion.Euler(0,0,bob);
	}

	void seesaw() {
		float angle = -30 + Mathf.PingPong (Time.time * 35f, 50);
		transform.rotation = Quaternion.Euler(0,0,angle);
	}
}
