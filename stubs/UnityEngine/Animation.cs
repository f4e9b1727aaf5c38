// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip, Animator and
// RuntimeAnimatorController. Nothing is animated; they remember what was played, triggered or set,
// and a playing clip's events (Host.AddClipEvent) are sent as messages when its time passes them.
using System.Collections.Generic;

namespace UnityEngine {

public class AnimationClip : Object {
	// Length in seconds; 0 means "until its last event".
	public float length;
}

public class RuntimeAnimatorController : Object {
	// The first clip is the default state, played when the Animator is enabled.
	public AnimationClip[] animationClips = new AnimationClip[0];
}

public class AnimationState {
	public string name;
	public AnimationClip clip;
	public float time;
	public float speed = 1f;
	public bool enabled;
	internal bool fresh;

	public float length { get { return Host.ClipLength(name, clip); } }
}

// Advances one playing clip and sends its events to the GameObject.
internal static class ClipPlayer {
	internal static void Start(AnimationState s) {
		s.time = 0;
		s.enabled = true;
		s.fresh = true;
	}

	internal static void Tick(GameObject go, AnimationState s, float dt) {
		if (s == null || !s.enabled)
			return;
		float from = s.fresh ? -1f : s.time;
		s.fresh = false;
		s.time += dt * s.speed;
		float end = s.length;
		bool over = s.time >= end;
		Host.FireClipEvents(go, s.name, from, over ? end : s.time);
		if (over)
			s.enabled = false;
	}
}

public sealed class Animation : Behaviour {
	public AnimationClip clip;
	public bool playAutomatically = true;
	// What was played, in order (stand-in only).
	public List<string> played = new List<string>();
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	AnimationState current;

	AnimationState State(string name) {
		AnimationState s;
		if (!states.TryGetValue(name, out s)) {
			s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
			states[name] = s;
		}
		return s;
	}

	public bool Play() {
		if (clip == null)
			return false;
		return Play(clip.name);
	}

	public bool Play(string animation) {
		if (current != null && current.name != animation)
			current.enabled = false;
		current = State(animation);
		ClipPlayer.Start(current);
		played.Add(animation);
		return true;
	}

	public void Stop() {
		foreach (AnimationState s in states.Values) {
			s.enabled = false;
			s.time = 0;
		}
		current = null;
	}

	public bool IsPlaying(string name) { return current != null && current.enabled && current.name == name; }

	internal override void EngineEnable() {
		if (playAutomatically && clip != null)
			Play();
	}
	internal override void EngineTick(float dt) { ClipPlayer.Tick(gameObject, current, dt); }
}

public class Animator : Behaviour {
	public RuntimeAnimatorController runtimeAnimatorController;
	public float speed = 1f;
	// What was triggered, in order, and the parameters set (stand-in only).
	public List<string> triggers = new List<string>();
	Dictionary<string, object> parameters = new Dictionary<string, object>();
	AnimationState current;

	public void SetTrigger(string name) {
		triggers.Add(name);
		parameters[name] = true;
		AnimationClip c = Clip(name);
		if (c != null)
			Play(c.name);
	}

	public void SetBool(string name, bool value) { parameters[name] = value; }
	public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
	public void SetFloat(string name, float value) { parameters[name] = value; }
	public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

	// Plays the named state (clip) from its start.
	public void Play(string stateName) {
		current = new AnimationState { name = stateName, clip = Clip(stateName) };
		ClipPlayer.Start(current);
	}

	AnimationClip Clip(string name) {
		if (runtimeAnimatorController == null || runtimeAnimatorController.animationClips == null)
			return null;
		foreach (AnimationClip c in runtimeAnimatorController.animationClips)
			if (c != null && c.name == name)
				return c;
		return null;
	}

	internal override void EngineEnable() {
		if (runtimeAnimatorController != null && runtimeAnimatorController.animationClips != null
			&& runtimeAnimatorController.animationClips.Length > 0 && runtimeAnimatorController.animationClips[0] != null)
			Play(runtimeAnimatorController.animationClips[0].name);
	}
	internal override void EngineDisable() { current = null; }
	internal override void EngineTick(float dt) { ClipPlayer.Tick(gameObject, current, dt * speed); }
}
}
