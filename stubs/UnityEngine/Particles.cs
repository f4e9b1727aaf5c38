// Stand-in for the Unity engine: particle systems. Nothing is simulated; Emit adds to particleCount,
// Clear empties it, Play and Stop change nothing, and the settings keep their values.
namespace UnityEngine {

public class ParticleSystem : Component {
	public bool enableEmission = true;
	public float emissionRate = 10, startSize = 1;
	public Color startColor = Color.white;
	int count;

	public int particleCount { get { return count; } }

	public void Emit(int n) { count += n; }
	public void Play() { }
	public void Stop() { }
	// With the child systems, as Unity's default.
	public void Clear() {
		foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.count = 0;
	}
}

public class ParticleSystemRenderer : Renderer { }
}
