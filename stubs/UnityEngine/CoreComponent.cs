// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (Invoke, coroutines, messages).
using System;
using System.Collections;

namespace UnityEngine {

public class Component : Object {
	internal GameObject owner;

	public GameObject gameObject { get { return owner; } }
	public Transform transform { get { return owner != null ? owner.transformComponent : null; } }

	public override string name {
		get { return owner != null ? owner.name : base.name; }
		set { if (owner != null) owner.name = value; else base.name = value; }
	}

	public string tag {
		get { return owner.tag; }
		set { owner.tag = value; }
	}
	public bool CompareTag(string tag) { return owner.CompareTag(tag); }

	public T GetComponent<T>() { return owner.GetComponent<T>(); }
	public Component GetComponent(Type type) { return owner.GetComponent(type); }
	public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
	public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

	public void SendMessage(string methodName) { owner.SendMessage(methodName); }
	public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	public void SendMessageUpwards(string methodName) { owner.SendMessageUpwards(methodName); }
}

public class Behaviour : Component {
	internal bool enabledFlag = true;
	internal bool awoken, started, running; // running: OnEnable delivered and OnDisable not yet

	public bool enabled {
		get { return enabledFlag; }
		set {
			if (enabledFlag == value)
				return;
			enabledFlag = value;
			World.Sync(this);
		}
	}

	// Engine-side hooks for engine components (Animation, Animator, ...).
	internal virtual void EngineEnable() { }
	internal virtual void EngineDisable() { }
	internal virtual void EngineTick(float dt) { }
}

public class MonoBehaviour : Behaviour {
	public static void print(object message) { Debug.Log(message); }

	// ---- Invoke ----
	public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time, -1f); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke() { World.CancelInvoke(this); }
	public bool IsInvoking() { return World.IsInvoking(this); }

	// ---- coroutines ----
	public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine, null); }
	public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
	public Coroutine StartCoroutine(string methodName, object value) {
		IEnumerator routine = World.CallForEnumerator(this, methodName, value);
		if (routine == null) {
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		return World.StartCoroutine(this, routine, methodName);
	}
	public void StopCoroutine(IEnumerator routine) { World.StopCoroutines(this, c => c.root == routine); }
	public void StopCoroutine(string methodName) { World.StopCoroutines(this, c => c.methodName == methodName); }
	public void StopAllCoroutines() { World.StopCoroutines(this, c => true); }
}

// ---- yield instructions ----
public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

/// <summary>
/// A coroutine that yields one of these resumes on the next frame here; in Unity it waits until
/// that coroutine has finished.
/// </summary>
public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator root;
	internal string methodName;
	internal bool done;
	// what it waits for
	internal int resumeFrame;
	internal float resumeTime;
	internal Coroutine() { }
}
}
