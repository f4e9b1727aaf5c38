// Stand-in for the Unity engine: 2D colliders (circle and box, scaled and rotated with their
// transform), the spring joint (its body pulls, PhysicsBodies) and the area effector (Physics2D
// pushes).
namespace UnityEngine {

public class Collider2D : Behaviour {
	public bool isTrigger;
	public Vector2 offset;

	// The nearest Rigidbody2D on this object or a parent.
	public Rigidbody2D attachedRigidbody {
		get {
			for (Transform t = transform; t != null; t = t.parent) {
				Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
				if (rb != null)
					return rb;
			}
			return null;
		}
	}

	// The collider in world space: a circle (c, r) or a box (c, axes u and v, half sizes hx, hy).
	internal struct Shape {
		public bool circle;
		public Vector2 c, u, v;
		public float r, hx, hy;
	}

	internal virtual Shape WorldShape() { return new Shape { circle = true }; }

	// Centre (the offset point in world space) and axes; the subclasses add the size.
	internal Shape Frame() {
		Transform t = transform;
		Vector2 u = t.right;
		if (u.sqrMagnitude < 1e-8f)
			u = Vector2.right;
		u.Normalize();
		return new Shape { c = t.TransformPoint(offset), u = u, v = new Vector2(-u.y, u.x) };
	}
}

public class CircleCollider2D : Collider2D {
	public float radius = 0.5f;

	internal override Shape WorldShape() {
		Shape s = Frame();
		Vector3 scale = transform.lossyScale;
		s.circle = true;
		s.r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
		return s;
	}
}

public class BoxCollider2D : Collider2D {
	public Vector2 size = Vector2.one;

	internal override Shape WorldShape() {
		Shape s = Frame();
		Vector3 scale = transform.lossyScale;
		s.hx = Mathf.Abs(size.x * scale.x) / 2;
		s.hy = Mathf.Abs(size.y * scale.y) / 2;
		return s;
	}
}

public class SpringJoint2D : Behaviour {
	public Rigidbody2D connectedBody;
	public Vector2 connectedAnchor;
	public float distance = 1;
	public float frequency = 1;
}

public class AreaEffector2D : Behaviour {
	public float forceMagnitude;
}
}
