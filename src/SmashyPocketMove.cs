/*
 * Moves a body horizontally at the speed given to initialize: any other horizontal speed flips its
 * direction, a Default-layer hit restores that speed, and touching a circle-tagged object makes it
 * kinematic.
 */
using UnityEngine;

public class SmashyPocketMove : MonoBehaviour
{
    public Rigidbody2D rigid;
    float vel;

	public void initialize(float velocity)
	{
		vel = velocity;
		rigid.velocity = new Vector2(velocity,0);
	}

	void Update()
	{
		if (Mathf.Abs(rigid.velocity.x) != vel)
		{
			rigid.velocity = new Vector2(Mathf.Sign(rigid.velocity.x)*-vel,0);
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Default"))
		{
			rigid.velocity = new Vector2(Mathf.Sign(rigid.velocity.x)*vel,0);
		}
		if (other.gameObject.CompareTag("circle"))
		{
			rigid.isKinematic = true;
		}
	}
}
