// Stand-in for the Unity engine: Physics2D (a plain step: bodies move, overlapping colliders get
// trigger and collision messages, dynamic bodies bounce, area effectors push), ray and line casts, LayerMask, and the
// Collision2D / ContactPoint2D / RaycastHit2D values the messages and casts carry.
using System.Collections.Generic;

namespace UnityEngine {

public struct LayerMask {
	static readonly string[] names = {
		"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
		"brick", "solid", "trampoline", "trampolineTHRU", "wallcollide", "wall", "explode"
	};

	public static int NameToLayer(string layerName) {
		int i = System.Array.IndexOf(names, layerName);
		return string.IsNullOrEmpty(layerName) ? -1 : i;
	}
}

public struct ContactPoint2D {
	public Vector2 point;
}

public class Collision2D {
	public Collider2D collider;     // the other collider
	public Rigidbody2D rigidbody;   // the other collider's body, if any
	public ContactPoint2D[] contacts;

	// As in Unity, the other body's object when it has one, else the other collider's.
	public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	public Transform transform { get { return gameObject.transform; } }
}

public struct RaycastHit2D {
	public Collider2D collider;
	public Vector2 point;
	public float distance;
}

public static class Physics2D {
	const int DefaultRaycastLayers = ~(1 << 2);

	public static Vector2 gravity = new Vector2(0, -9.81f);

	static readonly bool[,] ignored = new bool[32, 32];
	// Touching pairs of the last step (lower instance id first), true for trigger contacts.
	static Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();

	public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
	public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
		ignored[layer1, layer2] = ignore;
		ignored[layer2, layer1] = ignore;
	}

	// Back to a fresh world (for Host.Reset).
	internal static void Reset() {
		gravity = new Vector2(0, -9.81f);
		System.Array.Clear(ignored);
		touching.Clear();
	}

	// ---------------------------------------------------------------- step

	class Item {
		public Collider2D col;
		public Rigidbody2D body;
		public Collider2D.Shape shape;
		public Vector2 min, max;
	}

	struct Contact {
		public Vector2 normal; // from a to b
		public float depth;
		public Vector2 point;
	}

	internal static void Simulate(float dt) {
		if (dt <= 0)
			return;
		Effectors();
		foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
			rb.Step(dt);

		List<Item> items = new List<Item>();
		foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) {
			if (!c.enabled)
				continue;
			Item it = new Item { col = c, body = c.attachedRigidbody };
			Bound(it);
			items.Add(it);
		}
		items.Sort((a, b) => a.col.GetInstanceID().CompareTo(b.col.GetInstanceID()));

		var now = new Dictionary<(Collider2D, Collider2D), bool>();
		var messages = new List<(Collider2D, Collider2D, bool, Vector2)>();
		for (int i = 0; i < items.Count; i++) {
			for (int j = i + 1; j < items.Count; j++) {
				Item a = items[i], b = items[j];
				if (a.body == null && b.body == null || a.body == b.body)
					continue;
				if (ignored[a.col.gameObject.layer & 31, b.col.gameObject.layer & 31])
					continue;
				bool trigger = a.col.isTrigger || b.col.isTrigger;
				if (!trigger && !Dynamic(a.body) && !Dynamic(b.body))
					continue;
				if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y)
					continue;
				Contact k;
				if (!Overlap(a.shape, b.shape, out k))
					continue;
				if (!trigger) {
					Bounce(a.body, b.body, k);
					if (Dynamic(a.body))
						Bound(a);
					if (Dynamic(b.body))
						Bound(b);
				}
				now[(a.col, b.col)] = trigger;
				messages.Add((a.col, b.col, trigger, k.point));
			}
		}

		var previous = touching;
		touching = now;
		foreach (var m in messages) {
			bool was;
			bool had = previous.TryGetValue((m.Item1, m.Item2), out was);
			if (had && was != m.Item3)
				Send(m.Item1, m.Item2, was, "Exit", null);
			Send(m.Item1, m.Item2, m.Item3, had && was == m.Item3 ? "Stay" : "Enter", m.Item4);
		}
		foreach (var p in previous)
			if (!now.ContainsKey(p.Key))
				Send(p.Key.Item1, p.Key.Item2, p.Value, "Exit", null);
	}

	// Each enabled AreaEffector2D on a trigger collider pushes every body with a collider inside
	// it, once, by forceMagnitude along the effector's right (its direction at angle 0).
	static void Effectors() {
		foreach (AreaEffector2D e in Object.FindObjectsOfType<AreaEffector2D>()) {
			Collider2D area = e.GetComponent<Collider2D>();
			if (!e.enabled || area == null || !area.enabled || !area.isTrigger)
				continue;
			Collider2D.Shape s = area.WorldShape();
			HashSet<Rigidbody2D> pushed = new HashSet<Rigidbody2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) {
				Rigidbody2D rb = c.attachedRigidbody;
				Contact k;
				if (rb != null && c.enabled && !ignored[area.gameObject.layer & 31, c.gameObject.layer & 31]
					&& Overlap(s, c.WorldShape(), out k) && pushed.Add(rb))
					rb.AddForce((Vector2)e.transform.right * e.forceMagnitude);
			}
		}
	}

	static bool Dynamic(Rigidbody2D rb) { return rb != null && !rb.isKinematic; }

	static void Bound(Item it) {
		Collider2D.Shape s = it.col.WorldShape();
		it.shape = s;
		Vector2 e = new Vector2(Reach(s, Vector2.right), Reach(s, Vector2.up));
		it.min = s.c - e;
		it.max = s.c + e;
	}

	// Pushes dynamic bodies apart along the normal and reflects their approaching speed
	// (elastic; two dynamic bodies share the push and swap their normal speeds).
	static void Bounce(Rigidbody2D a, Rigidbody2D b, Contact k) {
		Vector2 n = k.normal;
		if (Dynamic(a) && Dynamic(b)) {
			a.position -= n * (k.depth / 2);
			b.position += n * (k.depth / 2);
			float va = Vector2.Dot(a.velocity, n), vb = Vector2.Dot(b.velocity, n);
			if (va > vb) {
				a.velocity += (vb - va) * n;
				b.velocity += (va - vb) * n;
			}
		} else if (Dynamic(a)) {
			a.position -= n * k.depth;
			Vector2 other = b != null ? b.velocity : Vector2.zero;
			float rel = Vector2.Dot(a.velocity - other, n);
			if (rel > 0)
				a.velocity -= 2 * rel * n;
		} else {
			b.position += n * k.depth;
			Vector2 other = a != null ? a.velocity : Vector2.zero;
			float rel = Vector2.Dot(b.velocity - other, n);
			if (rel < 0)
				b.velocity -= 2 * rel * n;
		}
	}

	// OnTrigger*2D / OnCollision*2D to both colliders' objects and their bodies' objects.
	static void Send(Collider2D a, Collider2D b, bool trigger, string phase, Vector2? point) {
		SendTo(a, b, trigger, phase, point);
		SendTo(b, a, trigger, phase, point);
	}

	static void SendTo(Collider2D self, Collider2D other, bool trigger, string phase, Vector2? point) {
		if (self == null)
			return;
		object arg = other;
		if (!trigger) {
			arg = new Collision2D {
				collider = other, rigidbody = other.attachedRigidbody,
				contacts = point.HasValue ? new[] { new ContactPoint2D { point = point.Value } } : new ContactPoint2D[0]
			};
		}
		string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
		GameObject go = self.gameObject;
		go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		Rigidbody2D rb = self.attachedRigidbody;
		if (rb != null && rb.gameObject != go)
			rb.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	// ---------------------------------------------------------------- overlap tests

	// Half the shape's extent along a unit axis.
	static float Reach(Collider2D.Shape s, Vector2 axis) {
		return s.circle ? s.r : s.hx * Mathf.Abs(Vector2.Dot(s.u, axis)) + s.hy * Mathf.Abs(Vector2.Dot(s.v, axis));
	}

	static bool Overlap(Collider2D.Shape a, Collider2D.Shape b, out Contact k) {
		k = new Contact();
		if (a.circle && b.circle) {
			Vector2 d = b.c - a.c;
			float dist = d.magnitude;
			if (dist >= a.r + b.r)
				return false;
			k.normal = dist > 1e-6f ? d / dist : Vector2.up;
			k.depth = a.r + b.r - dist;
			k.point = a.c + k.normal * a.r;
			return true;
		}
		if (a.circle || b.circle) {
			bool flip = b.circle;
			Collider2D.Shape circle = flip ? b : a, box = flip ? a : b;
			if (!CircleBox(circle, box, out k))
				return false;
			if (flip)
				k.normal = -k.normal;
			return true;
		}
		return BoxBox(a, b, out k);
	}

	// Normal from the circle towards the box.
	static bool CircleBox(Collider2D.Shape c, Collider2D.Shape box, out Contact k) {
		k = new Contact();
		Vector2 d = c.c - box.c;
		float lx = Vector2.Dot(d, box.u), ly = Vector2.Dot(d, box.v);
		float cx = Mathf.Clamp(lx, -box.hx, box.hx), cy = Mathf.Clamp(ly, -box.hy, box.hy);
		if (cx != lx || cy != ly) {
			Vector2 closest = box.c + box.u * cx + box.v * cy;
			Vector2 away = c.c - closest;
			float dist = away.magnitude;
			if (dist >= c.r)
				return false;
			k.normal = -away / dist;
			k.depth = c.r - dist;
			k.point = closest;
			return true;
		}
		// Centre inside the box: leave through the nearest face.
		float px = box.hx - Mathf.Abs(lx), py = box.hy - Mathf.Abs(ly);
		Vector2 outward = px < py ? box.u * (lx < 0 ? -1 : 1) : box.v * (ly < 0 ? -1 : 1);
		k.normal = -outward;
		k.depth = Mathf.Min(px, py) + c.r;
		k.point = c.c + outward * Mathf.Min(px, py);
		return true;
	}

	// Separating axes of both boxes; normal from a to b along the axis of least overlap.
	static bool BoxBox(Collider2D.Shape a, Collider2D.Shape b, out Contact k) {
		k = new Contact { depth = float.MaxValue };
		Vector2 d = b.c - a.c;
		Vector2[] axes = { a.u, a.v, b.u, b.v };
		foreach (Vector2 ax in axes) {
			float dist = Vector2.Dot(d, ax);
			float overlap = Reach(a, ax) + Reach(b, ax) - Mathf.Abs(dist);
			if (overlap <= 0)
				return false;
			if (overlap < k.depth) {
				k.depth = overlap;
				k.normal = dist < 0 ? -ax : ax;
			}
		}
		// Contact point: the mean of the corners of either box that lie inside the other.
		Vector2 sum = Vector2.zero;
		int count = 0;
		Corners(a, b, ref sum, ref count);
		Corners(b, a, ref sum, ref count);
		k.point = count > 0 ? sum / count : (a.c + b.c) / 2;
		return true;
	}

	static void Corners(Collider2D.Shape of, Collider2D.Shape inside, ref Vector2 sum, ref int count) {
		for (int i = 0; i < 4; i++) {
			Vector2 p = of.c + of.u * (i < 2 ? of.hx : -of.hx) + of.v * (i % 2 == 0 ? of.hy : -of.hy);
			Vector2 d = p - inside.c;
			if (Mathf.Abs(Vector2.Dot(d, inside.u)) <= inside.hx + 1e-5f && Mathf.Abs(Vector2.Dot(d, inside.v)) <= inside.hy + 1e-5f) {
				sum += p;
				count++;
			}
		}
	}

	// ---------------------------------------------------------------- casts

	public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) {
		return Cast(origin, direction.normalized, float.PositiveInfinity).ToArray();
	}

	public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) {
		return Linecast(start, end).ToArray();
	}

	public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results) {
		List<RaycastHit2D> hits = Linecast(start, end);
		int n = System.Math.Min(hits.Count, results.Length);
		hits.CopyTo(0, results, 0, n);
		return n;
	}

	static List<RaycastHit2D> Linecast(Vector2 start, Vector2 end) {
		return Cast(start, (end - start).normalized, (end - start).magnitude);
	}

	// Hits of the ray (unit direction) within maxDistance on the default raycast layers, nearest
	// first. A ray starting inside a collider hits it at distance 0.
	static List<RaycastHit2D> Cast(Vector2 o, Vector2 d, float maxDistance) {
		List<RaycastHit2D> hits = new List<RaycastHit2D>();
		if (d == Vector2.zero)
			return hits;
		foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) {
			if (!c.enabled || (DefaultRaycastLayers & (1 << c.gameObject.layer)) == 0)
				continue;
			float t;
			if (!RayShape(o, d, c.WorldShape(), out t) || t > maxDistance)
				continue;
			hits.Add(new RaycastHit2D { collider = c, point = o + d * t, distance = t });
		}
		hits.Sort((a, b) => a.distance.CompareTo(b.distance));
		return hits;
	}

	// Distance along the ray to the shape's edge, 0 when the ray starts inside it.
	static bool RayShape(Vector2 o, Vector2 d, Collider2D.Shape s, out float t) {
		t = 0;
		if (s.circle) {
			Vector2 m = o - s.c;
			float b = Vector2.Dot(m, d), c = Vector2.Dot(m, m) - s.r * s.r;
			if (c <= 0)
				return true;
			float disc = b * b - c;
			if (b > 0 || disc < 0)
				return false;
			t = -b - Mathf.Sqrt(disc);
			return true;
		}
		// The slabs of the box's two axes.
		Vector2 rel = o - s.c;
		float tmin = 0, tmax = float.PositiveInfinity;
		for (int i = 0; i < 2; i++) {
			Vector2 axis = i == 0 ? s.u : s.v;
			float h = i == 0 ? s.hx : s.hy;
			float lo = Vector2.Dot(rel, axis), ld = Vector2.Dot(d, axis);
			if (Mathf.Abs(ld) < 1e-8f) {
				if (Mathf.Abs(lo) > h)
					return false;
				continue;
			}
			float t1 = (-h - lo) / ld, t2 = (h - lo) / ld;
			tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
			tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
		}
		if (tmax < tmin)
			return false;
		t = tmin;
		return true;
	}
}
}
