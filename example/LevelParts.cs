using UnityEngine;

// The level parts the scripts offer, placed in world 1's levels 10 to 17 as those level scenes
// hold them, a group to a level (README: which level holds which group). This file: the plain
// builders, switches and gates, moving obstacles and bricks; LevelControls.cs: fields and
// pushers, the other controls and the scenery that acts.
public static partial class LevelParts {
	public static void Place(int world, int level) {
		if (world != 1)
			return;
		switch (level) {
		case 10: Switches(); break;
		case 11: Movers(); break;
		case 12: Bricks(); break;
		case 13: Fields(); break;
		case 14: AltLine(); break;
		case 15: Ixrolia(); break;
		case 16: TouchForce(); break;
		case 17: Scenery(); break;
		}
	}

	// --- builders --------------------------------------------------------------------------------

	public static GameObject Go(string name, float x, float y, GameObject parent = null, string layer = null) {
		GameObject go = Make.Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		if (layer != null)
			go.layer = LayerMask.NameToLayer(layer);
		return go;
	}

	public static GameObject Box(GameObject go, bool trigger, float size = 1) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.isTrigger = trigger;
		c.size = new Vector2(size, size);
		return go;
	}

	public static T Circle<T>(GameObject go, float radius, bool trigger) where T : Component {
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return go.AddComponent<T>();
	}

	// --- 10: switches and gates ------------------------------------------------------------------

	static void Switches() {
	}

	// --- 11: moving obstacles --------------------------------------------------------------------

	static void Movers() {
	}

	// --- 12: bricks ------------------------------------------------------------------------------

	static void Bricks() {
	}
}
