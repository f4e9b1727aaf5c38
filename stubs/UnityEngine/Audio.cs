// Stand-in for the Unity engine: audio. Nothing is heard; sources remember what they were asked to play.
using System.Collections.Generic;

namespace UnityEngine {

public class AudioClip : Object {
	public float length;
	public AudioClip() { }
	public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float volume = 1, pitch = 1;
	public bool loop;
	bool playing;
	/// <summary>Every clip started, by Play or PlayOneShot, in order.</summary>
	public List<AudioClip> playedClips = new List<AudioClip>();
	public bool isPlaying { get { return playing; } }

	void Remember(AudioClip c) { if (c != null) playedClips.Add(c); }

	public void Play() { playing = true; Remember(clip); }
	public void PlayOneShot(AudioClip clip) { Remember(clip); }
	public void Stop() { playing = false; }
}
}
