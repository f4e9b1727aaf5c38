// Stand-in for the Unity engine: Rigidbody2D (moved by Physics2D.Simulate, pulled by its SpringJoint2D),
// its constraints, and the 3D Rigidbody, which only keeps its values.
namespace UnityEngine {

[System.Flags]
public enum RigidbodyConstraints2D {
	None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4,
	FreezePosition = 3, FreezeAll = 7
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float angularVelocity; // degrees per second
	public float gravityScale = 1;
	public float drag;
	public float angularDrag = 0.05f;
	public float mass = 1;
	public bool isKinematic;
	public RigidbodyConstraints2D constraints;

	Vector2 force;
	float torque;

	public Vector2 position {
		get { return transform.position; }
		set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
	}

	// Forces (the game uses no other mode) act over the next step.
	public void AddForce(Vector2 f) { force += f; }

	public void AddForceAtPosition(Vector2 f, Vector2 point) {
		Vector2 r = point - position;
		force += f;
		torque += r.x * f.y - r.y * f.x;
	}

	// Rotational inertia from the first collider of the body (solid disc or box), else the mass.
	float Inertia() {
		foreach (Collider2D c in gameObject.GetComponentsInChildren<Collider2D>()) {
			if (c.attachedRigidbody != this)
				continue;
			Collider2D.Shape s = c.WorldShape();
			if (s.circle)
				return mass * s.r * s.r / 2;
			return mass * (4 * s.hx * s.hx + 4 * s.hy * s.hy) / 12;
		}
		return mass;
	}

	// One step: dynamic bodies take gravity, forces and drag; kinematic ones move by their velocity.
	internal void Step(float dt) {
		Spring();
		if (!isKinematic) {
			velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
			velocity *= 1f / (1f + drag * dt);
			if (torque != 0)
				angularVelocity += torque / Inertia() * Mathf.Rad2Deg * dt;
			angularVelocity *= 1f / (1f + angularDrag * dt);
		}
		force = Vector2.zero;
		torque = 0;
		if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
			velocity.x = 0;
		if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
			velocity.y = 0;
		if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0)
			angularVelocity = 0;
		if (velocity != Vector2.zero)
			position += velocity * dt;
		if (angularVelocity != 0)
			transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
	}

	// An enabled SpringJoint2D pulls this body toward its connected body (which takes the opposite
	// pull) or, without one, toward connectedAnchor in world space: an undamped spring resting at
	// distance that swings at frequency (stiffness from the pair's reduced mass).
	void Spring() {
		SpringJoint2D j = gameObject.GetComponent<SpringJoint2D>();
		if (j == null || !j.enabled)
			return;
		Rigidbody2D other = j.connectedBody;
		Vector2 d = (other != null ? other.position : j.connectedAnchor) - position;
		float gap = d.magnitude, w = 2 * Mathf.PI * j.frequency;
		if (gap < 1e-6f)
			return;
		float m = other != null ? mass * other.mass / (mass + other.mass) : mass;
		Vector2 f = d / gap * (gap - j.distance) * m * w * w;
		force += f;
		if (other != null)
			other.force -= f;
	}
}

// The 3D body only keeps its values.
public class Rigidbody : Component {
	public Vector3 angularVelocity;
	public bool isKinematic;
	public bool freezeRotation;
}
}
