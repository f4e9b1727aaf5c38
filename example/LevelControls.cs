using UnityEngine;

// The level parts of world 1's levels 13 to 17 (LevelParts.Place): fields and pushers, the
// controls that stand in place of LineSpawn, and the scenery that acts.
public static partial class LevelParts {
	// --- 13: fields and pushers ------------------------------------------------------------------

	static void Fields() {
	}

	// --- 14 to 16: other controls ----------------------------------------------------------------

	static void AltLine() {
	}

	static void Ixrolia() {
	}

	static void TouchForce() {
	}

	// --- 17: scenery that acts -------------------------------------------------------------------

	static void Scenery() {
	}
}
