/*
 * Sets a fixed spin at start, with an angular velocity of rotSpeed × 20 degrees per second.
 */
using UnityEngine;

public class PachinkoSpin : MonoBehaviour {

	public float rotSpeed;
	private Rigidbody2D rigid;
	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody2D>();
		rigid.angularVelocity = rotSpeed*20;
	}
}
