/*
 * A trampoline the player draws (LineSpawn): it lies from linestart to lineend, centred on its
 * transform and turned along it, so its up axis is the line's normal. A ball landing on it is sent
 * off along that normal, away from the side it came from, at its speed times its
 * bounceCoefficient. The bounce records how near the centre it was (getRatio: 1 at the centre, 0
 * at the ends); a bounce inside the sweet spot charges the ball's super. Then, as on a paddle,
 * the combo closes and the smashy's power fires, fireworks go off and a trampoline is spent. A
 * trampoline takes one bounce. Released unused it goes after killspeed seconds (timerKill);
 * snapkill removes it at once with a snap, publicKill at once when the level is over.
 */
using UnityEngine;
using VolumetricLines;

public class Trampoline : MonoBehaviour
{
	public static float killspeed = 7f;//seconds a released trampoline waits for the ball

	[HideInInspector] public Vector2 linestart;
	[HideInInspector] public Vector2 lineend;

	public Animation anim;
	public VolumetricLineBehavior left;
	public VolumetricLineBehavior right;
	public GameObject sweetspot;//its width is the part of the line that charges the super

	private float ratio;
	private bool used;

	void OnCollisionEnter2D(Collision2D other)
	{
		if(used || !other.gameObject.CompareTag("circle"))
		{
			return;
		}

		Ball b = other.gameObject.GetComponent<Ball>();

		if(b == null)
		{
			return;
		}

		used = true;

		// Away from the side the ball is on: up the normal from above, down it from below.
		Vector3 offset = b.transform.position - transform.position;
		float side = Mathf.Sign(Vector3.Dot(offset, transform.up));
		Vector2 normal = transform.up;

		b.rigid.velocity = normal * side * b.rigid.velocity.magnitude * b.bounceCoefficient;

		// How far along the line from its centre the ball landed.
		float along = Mathf.Abs(Vector3.Dot(offset, transform.right));

		ratio = 1 - Mathf.Clamp01(along / (Vector2.Distance(linestart, lineend) / 2));

		b.jumpSound();
		GameplayManager.instance.combo(b);
		b.activate();

		// Charged after the power has fired, so the super goes off on the next bounce.
		if(along <= sweetspot.transform.lossyScale.x / 2)
		{
			b.powerBall();
		}

		ParticleManager.instance.fireworkTrampoline(b.transform.position);
		GameplayManager.instance.decreaseTrampolines(false);

		Destroy(gameObject);
	}

	/// <summary>
	/// How near the centre the bounce was: 1 at the centre, 0 at the ends, 0 before any bounce.
	/// </summary>
	public float getRatio()
	{
		return ratio;
	}

	/// <summary>
	/// Starts the countdown of a released trampoline.
	/// </summary>
	public void timerKill()
	{
		Invoke("kill", killspeed);
	}

	private void kill()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Snaps the trampoline (replaced or drawn too long).
	/// </summary>
	public void snapkill()
	{
		ParticleManager.instance.normalCollide(transform.position);
		Destroy(gameObject);
	}

	/// <summary>
	/// Removes the trampoline when the level is over.
	/// </summary>
	public void publicKill()
	{
		Destroy(gameObject);
	}
}
