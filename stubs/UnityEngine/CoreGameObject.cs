// Stand-in for the Unity engine: GameObject (components, activity, tags, messages, find).
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal Transform transformComponent;
	internal bool activeSelfFlag = true;
	internal bool prefabRoot;
	internal bool dontDestroyOnLoad;
	string tagName = "Untagged";

	/// <summary>
	/// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for others.
	/// </summary>
	public int layer;

	public GameObject(string name) {
		this.name = name;
		transformComponent = new Transform();
		Attach(transformComponent);
		World.Register(this);
	}

	internal void Attach(Component c) {
		c.owner = this;
		components.Add(c);
	}

	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return transformComponent; } }

	/// <summary>
	/// Any string is stored as the tag here, and null becomes Untagged; Unity throws when the tag
	/// is not defined in the project.
	/// </summary>
	public string tag {
		get { return tagName; }
		set { tagName = value ?? "Untagged"; }
	}
	public bool CompareTag(string tag) { return tagName == tag; }

	// ---- activity ----
	public bool activeSelf { get { return activeSelfFlag; } }
	public bool activeInHierarchy {
		get {
			for (Transform t = transformComponent; t != null; t = t.parentTransform)
				if (!t.owner.activeSelfFlag)
					return false;
			return true;
		}
	}
	public bool active {
		get { return activeInHierarchy; }
		set { SetActive(value); }
	}
	public void SetActive(bool value) {
		if (destroyed || activeSelfFlag == value)
			return;
		activeSelfFlag = value;
		World.SyncHierarchy(this);
	}

	internal bool IsPrefab {
		get { return transformComponent.root.owner.prefabRoot; }
	}

	// ---- components ----
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Component AddComponent(Type type) {
		if (type == typeof(Transform))
			return transformComponent;
		if (type == typeof(RectTransform) || World.WantsRectTransform(type))
			World.EnsureRectTransform(this);
		if (type == typeof(RectTransform))
			return transformComponent;
		Component c = (Component)Activator.CreateInstance(type, true);
		Attach(c);
		if (c is Behaviour b)
			World.AddBehaviour(b);
		return c;
	}

	public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
	public Component GetComponent(Type type) {
		foreach (Component c in components)
			if (!c.destroyed && type.IsInstanceOfType(c))
				return c;
		return null;
	}

	public T GetComponentInChildren<T>() {
		Component[] all = GetComponentsInChildren(typeof(T), false);
		return (T)(object)(all.Length > 0 ? all[0] : null);
	}

	public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return World.Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
	public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
		List<Component> list = new List<Component>();
		CollectInChildren(this, type, includeInactive, list);
		return list.ToArray();
	}
	static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> list) {
		if (!includeInactive && !go.activeInHierarchy)
			return;
		foreach (Component c in go.components)
			if (!c.destroyed && type.IsInstanceOfType(c))
				list.Add(c);
		foreach (Transform child in go.transformComponent.children)
			CollectInChildren(child.owner, type, includeInactive, list);
	}

	public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
	public Component GetComponentInParent(Type type) {
		for (Transform t = transformComponent; t != null; t = t.parentTransform) {
			if (!t.owner.activeInHierarchy)
				continue;
			Component c = t.owner.GetComponent(type);
			if (c != null)
				return c;
		}
		return null;
	}

	// ---- messages ----
	public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		if (!World.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}

	public void SendMessageUpwards(string methodName) {
		bool received = false;
		for (Transform t = transformComponent; t != null; t = t.parentTransform)
			received |= World.Send(t.owner, methodName, null);
		if (!received)
			Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}

	// ---- find ----
	public static GameObject Find(string name) {
		if (name == null)
			return null;
		string path = name.TrimStart('/');
		int slash = path.IndexOf('/');
		string first = slash < 0 ? path : path.Substring(0, slash);
		foreach (GameObject go in World.LiveGameObjects()) {
			if (go.name != first)
				continue;
			if (slash < 0)
				return go;
			if (name.StartsWith("/") && go.transformComponent.parentTransform != null)
				continue;
			Transform t = go.transformComponent.Find(path.Substring(slash + 1));
			if (t != null && t.owner.activeInHierarchy)
				return t.owner;
		}
		return null;
	}

	public static GameObject FindGameObjectWithTag(string tag) {
		foreach (GameObject go in World.LiveGameObjects())
			if (go.tagName == tag)
				return go;
		return null;
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject go in World.LiveGameObjects())
			if (go.tagName == tag)
				list.Add(go);
		return list.ToArray();
	}
}
}
