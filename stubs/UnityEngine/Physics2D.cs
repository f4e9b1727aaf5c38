// Stand-in for the Unity engine: Physics2D (a plain step: bodies move, overlapping colliders get
// trigger and collision messages, dynamic bodies bounce), ray and line casts, LayerMask, and the
// Collision2D / ContactPoint2D / RaycastHit2D values the messages and casts carry.
using System.Collections.Generic;

namespace UnityEngine {

public struct LayerMask {
	int mask;

	static readonly string[] names = {
		"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
		"brick", "solid", "trampoline", "trampolineTHRU", "wallcollide", "wall", "explode"
	};

	public int value { get { return mask; } set { mask = value; } }

	public static implicit operator int(LayerMask m) { return m.mask; }
	public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

	public static int NameToLayer(string layerName) {
		int i = System.Array.IndexOf(names, layerName);
		return string.IsNullOrEmpty(layerName) ? -1 : i;
	}

	public static int GetMask(params string[] layerNames) {
		int m = 0;
		foreach (string n in layerNames) {
			int l = NameToLayer(n);
			if (l >= 0)
				m |= 1 << l;
		}
		return m;
	}
}

public struct ContactPoint2D {
	public Vector2 point;
	public Vector2 normal; // points from the other collider towards the receiver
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
	public Vector2 normal;
	public float distance;

	public Transform transform { get { return collider != null ? collider.transform : null; } }
	public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

	public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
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
		foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
			if (rb.gameObject.activeInHierarchy)
				rb.Step(dt);

		List<Item> items = new List<Item>();
		foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) {
			if (!c.enabled || !c.gameObject.activeInHierarchy)
				continue;
			Item it = new Item { col = c, body = c.attachedRigidbody };
			Bound(it);
			items.Add(it);
		}
		items.Sort((a, b) => a.col.GetInstanceID().CompareTo(b.col.GetInstanceID()));

		var now = new Dictionary<(Collider2D, Collider2D), bool>();
		var messages = new List<(Collider2D, Collider2D, bool, Contact)>();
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
				messages.Add((a.col, b.col, trigger, k));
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

	static bool Dynamic(Rigidbody2D rb) { return rb != null && !rb.isKinematic; }

	static void Bound(Item it) {
		Collider2D.Shape s = it.col.WorldShape();
		it.shape = s;
		Vector2 e = s.circle ? new Vector2(s.r, s.r)
			: new Vector2(Mathf.Abs(s.u.x) * s.hx + Mathf.Abs(s.v.x) * s.hy, Mathf.Abs(s.u.y) * s.hx + Mathf.Abs(s.v.y) * s.hy);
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
	static void Send(Collider2D a, Collider2D b, bool trigger, string phase, Contact? k) {
		Vector2 n = k.HasValue ? k.Value.normal : Vector2.zero;
		Vector2 point = k.HasValue ? k.Value.point : Vector2.zero;
		SendTo(a, b, trigger, phase, k.HasValue, point, -n);
		SendTo(b, a, trigger, phase, k.HasValue, point, n);
	}

	static void SendTo(Collider2D self, Collider2D other, bool trigger, string phase, bool contact, Vector2 point, Vector2 normal) {
		if (self == null)
			return;
		object arg = other;
		if (!trigger) {
			arg = new Collision2D {
				collider = other, rigidbody = other.attachedRigidbody,
				contacts = contact ? new[] { new ContactPoint2D { point = point, normal = normal } } : new ContactPoint2D[0]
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
			float ra = a.hx * Mathf.Abs(Vector2.Dot(a.u, ax)) + a.hy * Mathf.Abs(Vector2.Dot(a.v, ax));
			float rb = b.hx * Mathf.Abs(Vector2.Dot(b.u, ax)) + b.hy * Mathf.Abs(Vector2.Dot(b.v, ax));
			float dist = Vector2.Dot(d, ax);
			float overlap = ra + rb - Mathf.Abs(dist);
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
		return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
	}
	public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) {
		return RaycastAll(origin, direction, distance, DefaultRaycastLayers);
	}
	public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) {
		return Cast(origin, direction.normalized, distance, layerMask).ToArray();
	}

	public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) {
		return LinecastAll(start, end, DefaultRaycastLayers);
	}
	public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask) {
		return Cast(start, (end - start).normalized, (end - start).magnitude, layerMask).ToArray();
	}

	public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results) {
		return LinecastNonAlloc(start, end, results, DefaultRaycastLayers);
	}
	public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask) {
		List<RaycastHit2D> hits = Cast(start, (end - start).normalized, (end - start).magnitude, layerMask);
		int n = System.Math.Min(hits.Count, results.Length);
		hits.CopyTo(0, results, 0, n);
		return n;
	}

	// Hits of the ray (unit direction) within maxDistance, nearest first. A ray starting inside a
	// collider hits it at distance 0.
	static List<RaycastHit2D> Cast(Vector2 o, Vector2 d, float maxDistance, int layerMask) {
		List<RaycastHit2D> hits = new List<RaycastHit2D>();
		if (d == Vector2.zero)
			return hits;
		foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) {
			if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
				continue;
			float t;
			Vector2 normal;
			if (!RayShape(o, d, c.WorldShape(), out t, out normal) || t > maxDistance)
				continue;
			hits.Add(new RaycastHit2D { collider = c, point = o + d * t, normal = normal, distance = t });
		}
		hits.Sort((a, b) => a.distance.CompareTo(b.distance));
		return hits;
	}

	static bool RayShape(Vector2 o, Vector2 d, Collider2D.Shape s, out float t, out Vector2 normal) {
		t = 0;
		normal = -d;
		if (s.circle) {
			Vector2 m = o - s.c;
			float b = Vector2.Dot(m, d), c = Vector2.Dot(m, m) - s.r * s.r;
			if (c <= 0)
				return true;
			float disc = b * b - c;
			if (b > 0 || disc < 0)
				return false;
			t = -b - Mathf.Sqrt(disc);
			normal = (o + d * t - s.c) / s.r;
			return true;
		}
		Vector2 rel = o - s.c;
		float[] lo = { Vector2.Dot(rel, s.u), Vector2.Dot(rel, s.v) };
		float[] ld = { Vector2.Dot(d, s.u), Vector2.Dot(d, s.v) };
		float[] h = { s.hx, s.hy };
		Vector2[] axis = { s.u, s.v };
		float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
		Vector2 n = Vector2.zero;
		for (int i = 0; i < 2; i++) {
			if (Mathf.Abs(ld[i]) < 1e-8f) {
				if (Mathf.Abs(lo[i]) > h[i])
					return false;
				continue;
			}
			float t1 = (-h[i] - lo[i]) / ld[i], t2 = (h[i] - lo[i]) / ld[i];
			float sign = -1;
			if (t1 > t2) {
				float x = t1; t1 = t2; t2 = x;
				sign = 1;
			}
			if (t1 > tmin) {
				tmin = t1;
				n = axis[i] * sign;
			}
			tmax = Mathf.Min(tmax, t2);
		}
		if (tmax < Mathf.Max(tmin, 0))
			return false;
		if (tmin <= 0)
			return true;
		t = tmin;
		normal = n;
		return true;
	}
}
}
