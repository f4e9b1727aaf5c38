// Stand-in for the Unity engine: Object, the base of everything the engine owns.
// A destroyed Object compares equal to null and tests false, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
	static int nextId;
	internal bool destroyed;
	int id = ++nextId;
	string objectName = "";

	public Object() {
		World.Track(this);
	}

	public virtual string name {
		get { return objectName; }
		set { objectName = value; }
	}

	public int GetInstanceID() { return id; }

	public override string ToString() {
		return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
	}

	public override bool Equals(object other) {
		return this == other as Object && (other == null || other is Object);
	}

	public override int GetHashCode() { return id; }

	static bool IsNull(Object o) {
		return ReferenceEquals(o, null) || o.destroyed;
	}

	public static bool operator ==(Object a, Object b) {
		bool an = IsNull(a), bn = IsNull(b);
		if (an || bn)
			return an && bn;
		return ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) { return !(a == b); }

	public static implicit operator bool(Object o) { return !IsNull(o); }

	// ---- instantiate ----
	public static Object Instantiate(Object original) {
		return World.Instantiate(original, false, Vector3.zero, Quaternion.identity);
	}
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		return World.Instantiate(original, true, position, rotation);
	}
	public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
		return (T)Instantiate((Object)original, position, rotation);
	}

	// ---- destroy ----
	public static void Destroy(Object obj) { Destroy(obj, 0f); }
	public static void Destroy(Object obj, float t) {
		if (IsNull(obj))
			return;
		World.QueueDestroy(obj, t);
	}
	public static void DestroyImmediate(Object obj) {
		if (IsNull(obj))
			return;
		World.DestroyNow(obj);
	}

	public static void DontDestroyOnLoad(Object target) {
		GameObject go = target as GameObject;
		if (go == null && target is Component c)
			go = c.gameObject;
		// This stub marks the root of a child's hierarchy, unlike Unity, which only accepts a root
		// GameObject or a component on one, and otherwise logs a warning and keeps nothing.
		if (go != null)
			go.transform.root.gameObject.dontDestroyOnLoad = true;
	}

	// ---- find ----
	public static T FindObjectOfType<T>() where T : Object {
		return (T)FindObjectOfType(typeof(T));
	}
	public static Object FindObjectOfType(Type type) {
		foreach (Object o in World.LiveObjectsOfType(type))
			return o;
		return null;
	}
	public static T[] FindObjectsOfType<T>() where T : Object {
		List<T> result = new List<T>();
		foreach (Object o in World.LiveObjectsOfType(typeof(T)))
			result.Add((T)o);
		return result.ToArray();
	}

	internal Object CloneShallow() { return (Object)MemberwiseClone(); }
	internal void NewIdentity() { id = ++nextId; destroyed = false; World.Track(this); }
}
}
