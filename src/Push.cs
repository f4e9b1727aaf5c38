/*
 * A push field that lasts 0.1 s and kicks any ball it touches upward, harder the nearer the ball
 * is to its center.
 */
using UnityEngine;

public class Push : MonoBehaviour {

	private float radius;
	public float strength;

	void Start () {
		radius = gameObject.GetComponent<CircleCollider2D>().radius;
		Invoke("DestroyMe", 0.1f);
	}

	 void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.CompareTag("circle")){			//i.e it's hit by  a ball
			Ball theBall = other.gameObject.GetComponent<Ball>();

			float dist = Vector2.Distance(theBall.transform.position, transform.position);
			Vector2 playerToCenter = theBall.transform.position - gameObject.transform.position;
			float angle = Vector2.Angle(playerToCenter, (new Vector2(1,0)));

			// Strength falls linearly from 1 at the center to 0 at the radius, with a floor of
			// 0.25; with radius 2, a distance of 0.5 gives 0.75.
			float str = (radius - dist)/radius;
			str = Mathf.Max(0.25f, str);

			// Halves the horizontal speed and replaces the vertical speed with str × strength.
			theBall.rigid.velocity = new Vector2(theBall.rigid.velocity.x/2, str*strength);
		}
	}

	void DestroyMe() {
		Destroy (gameObject);
	}
}
