// Stand-in for the Unity engine: particle systems. Nothing is simulated; Emit adds to particleCount,
// Clear empties it, Play and Stop set isPlaying, and the settings keep their values.
namespace UnityEngine {

public class ParticleSystem : Component {
	public bool enableEmission = true, playOnAwake = true;
	public float emissionRate = 10, startSize = 1;
	public Color startColor = Color.white;
	int count;
	bool told, playing;

	public int particleCount { get { return count; } }
	/// <summary>Playing once Play was called, or from the start when playOnAwake, until Stop.</summary>
	public bool isPlaying { get { return told ? playing : playOnAwake && gameObject.activeInHierarchy; } }

	public void Emit(int n) { count += n; }
	public void Play() { Play(true); }
	public void Play(bool withChildren) { Each(withChildren, p => { p.told = true; p.playing = true; }); }
	public void Stop() { Stop(true); }
	public void Stop(bool withChildren) { Each(withChildren, p => { p.told = true; p.playing = false; }); }
	public void Clear() { Clear(true); }
	public void Clear(bool withChildren) { Each(withChildren, p => p.count = 0); }

	void Each(bool withChildren, System.Action<ParticleSystem> act) {
		if (!withChildren) { act(this); return; }
		foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) act(p);
	}
}

public class ParticleSystemRenderer : Renderer { }
}
