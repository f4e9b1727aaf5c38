// Stand-in for the Unity engine: the one world of this process (objects, lifecycle, Instantiate copies,
// destroy, Invoke, coroutines, messages, scenes). Internal; the host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

internal static class World {
	internal static List<GameObject> gameObjects = new List<GameObject>();
	internal static List<Behaviour> behaviours = new List<Behaviour>();
	static List<WeakReference<Object>> tracked = new List<WeakReference<Object>>();
	static int trackedCompactAt = 1024;
	internal static int buildDepth;

	// ---- registry ----
	internal static void Track(Object o) {
		tracked.Add(new WeakReference<Object>(o));
		if (tracked.Count >= trackedCompactAt) {
			tracked.RemoveAll(w => !w.TryGetTarget(out Object t) || t.destroyed);
			trackedCompactAt = Math.Max(1024, tracked.Count * 2);
		}
	}

	internal static IEnumerable<Object> AllTracked() {
		foreach (WeakReference<Object> w in tracked.ToArray())
			if (w.TryGetTarget(out Object o) && !o.destroyed)
				yield return o;
	}

	internal static void Register(GameObject go) { gameObjects.Add(go); }

	internal static void AddBehaviour(Behaviour b) {
		behaviours.Add(b);
		Sync(b);
	}

	// In the scene and active: it gets messages and updates, Find* and FindObjectsOfType see it.
	internal static bool Live(GameObject go) {
		return !go.destroyed && go.activeInHierarchy && !go.IsPrefab;
	}

	// Callers only read while enumerating, so no snapshot is taken.
	internal static IEnumerable<GameObject> LiveGameObjects() {
		foreach (GameObject go in gameObjects)
			if (Live(go))
				yield return go;
	}

	internal static IEnumerable<Object> LiveObjectsOfType(Type type) {
		foreach (GameObject go in LiveGameObjects()) {
			if (type.IsInstanceOfType(go)) {
				yield return go;
				continue;
			}
			foreach (Component c in go.components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					yield return c;
		}
	}

	internal static IEnumerable<GameObject> Subtree(GameObject go) {
		yield return go;
		foreach (Transform c in go.transformComponent.children.ToArray())
			foreach (GameObject g in Subtree(c.owner))
				yield return g;
	}

	internal static T[] Cast<T>(Component[] list) {
		T[] result = new T[list.Length];
		for (int i = 0; i < list.Length; i++)
			result[i] = (T)(object)list[i];
		return result;
	}

	internal static bool WantsRectTransform(Type type) {
		return type.Namespace == "UnityEngine.UI" || type.Name == "Canvas" || type.Name == "CanvasRenderer";
	}

	internal static void EnsureRectTransform(GameObject go) {
		Transform old = go.transformComponent;
		if (old is RectTransform)
			return;
		RectTransform rt = new RectTransform();
		rt.owner = go;
		rt.CopyFrom(old);
		rt.parentTransform = old.parentTransform;
		if (old.parentTransform != null)
			old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
		rt.children = old.children;
		foreach (Transform c in rt.children)
			c.parentTransform = rt;
		go.components[go.components.IndexOf(old)] = rt;
		go.transformComponent = rt;
		old.destroyed = true;
	}

	// ---- lifecycle ----
	internal static void Sync(Behaviour b) {
		if (b.destroyed || buildDepth > 0)
			return;
		bool active = Live(b.owner);
		if (active && !b.awoken) {
			b.awoken = true;
			Call(b, "Awake");
			if (b.destroyed)
				return;
			active = Live(b.owner);
		}
		bool run = active && b.enabledFlag;
		if (run && !b.running) {
			b.running = true;
			b.EngineEnable();
			Call(b, "OnEnable");
		} else if (!run && b.running) {
			Disable(b);
		}
		if (!active && b is MonoBehaviour m)
			StopCoroutines(m, c => true);
	}

	internal static void SyncHierarchy(GameObject root) {
		if (buildDepth > 0)
			return;
		foreach (GameObject go in Subtree(root))
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b)
					Sync(b);
	}

	internal static void Build(Action build) {
		buildDepth++;
		try {
			build();
		} finally {
			buildDepth--;
		}
		if (buildDepth == 0)
			foreach (Behaviour b in behaviours.ToArray())
				Sync(b);
	}

	// ---- reflection calls ----
	static Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

	static MethodInfo[] Methods(Type type, string name) {
		if (methodCache.TryGetValue((type, name), out MethodInfo[] found))
			return found;
		List<MethodInfo> list = new List<MethodInfo>();
		for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					list.Add(m);
		found = list.ToArray();
		methodCache[(type, name)] = found;
		return found;
	}

	// Called for every behaviour every frame (Update, LateUpdate): the pick is cached too.
	static Dictionary<(Type, string), MethodInfo> parameterlessCache = new Dictionary<(Type, string), MethodInfo>();

	static MethodInfo Parameterless(Type type, string name) {
		if (parameterlessCache.TryGetValue((type, name), out MethodInfo found))
			return found;
		foreach (MethodInfo m in Methods(type, name))
			if (m.GetParameters().Length == 0) {
				found = m;
				break;
			}
		parameterlessCache[(type, name)] = found;
		return found;
	}

	// Calls a parameterless engine message (Awake, Start, Update, ...) on a MonoBehaviour.
	internal static void Call(Behaviour b, string name) {
		if (!(b is MonoBehaviour))
			return;
		MethodInfo m = Parameterless(b.GetType(), name);
		if (m != null)
			Invoke(b, m, null);
	}

	static object Invoke(Object target, MethodInfo m, object[] args) {
		try {
			return m.Invoke(target, args);
		} catch (TargetInvocationException e) {
			Report(e.InnerException ?? e);
		} catch (Exception e) {
			Report(e);
		}
		return null;
	}

	internal static void Report(Exception e) {
		Host.exceptions.Add(e);
		Debug.LogException(e);
	}

	// Sends a message to every MonoBehaviour (enabled or not) on an active go; a method returning
	// IEnumerator starts as a coroutine. Inactive objects get no messages, as in Unity.
	internal static bool Send(GameObject go, string name, object value) {
		if (go == null || !go.activeInHierarchy || go.IsPrefab)
			return false;
		bool received = false;
		foreach (Component c in go.components.ToArray()) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed)
				continue;
			MethodInfo m = Pick(Methods(mb.GetType(), name), value, out object[] args);
			if (m == null)
				continue;
			received = true;
			object result = Invoke(mb, m, args);
			if (result is IEnumerator routine)
				StartCoroutine(mb, routine, null);
		}
		return received;
	}

	static MethodInfo Pick(MethodInfo[] methods, object value, out object[] args) {
		args = null;
		MethodInfo none = null;
		foreach (MethodInfo m in methods) {
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) {
				if (none == null)
					none = m;
				continue;
			}
			Type pt = ps[0].ParameterType;
			if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) {
				args = new object[] { value };
				return m;
			}
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt) && !pt.IsEnum) {
				try {
					args = new object[] { Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture) };
					return m;
				} catch (Exception) { }
			}
		}
		if (none != null)
			return none;
		if (value != null || methods.Length == 0)
			return null;
		// a one-parameter method sent no value gets the parameter's default (a value type's, as
		// one taking a reference was picked above)
		args = new object[] { Activator.CreateInstance(methods[0].GetParameters()[0].ParameterType) };
		return methods[0];
	}

	internal static IEnumerator CallForEnumerator(MonoBehaviour b, string name, object value) {
		List<MethodInfo> list = new List<MethodInfo>();
		foreach (MethodInfo m in Methods(b.GetType(), name))
			if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
				list.Add(m);
		MethodInfo pick = Pick(list.ToArray(), value, out object[] args);
		if (pick == null)
			return null;
		return Invoke(b, pick, args) as IEnumerator;
	}

	// ---- Invoke ----
	class Pending {
		internal MonoBehaviour target;
		internal string name;
		internal double due;
		internal float repeat;
		internal bool cancelled;
	}
	static List<Pending> invokes = new List<Pending>();

	internal static void AddInvoke(MonoBehaviour b, string name, float delay, float repeat) {
		if (b.destroyed)
			return;
		invokes.Add(new Pending { target = b, name = name, due = Time.timeD + delay, repeat = repeat });
	}

	internal static void CancelInvoke(MonoBehaviour b) {
		foreach (Pending p in invokes)
			if (p.target == (object)b)
				p.cancelled = true;
		invokes.RemoveAll(p => p.cancelled);
	}

	internal static bool IsInvoking(MonoBehaviour b) {
		foreach (Pending p in invokes)
			if (!p.cancelled && p.target == (object)b)
				return true;
		return false;
	}

	internal static void RunInvokes() {
		List<Pending> due = new List<Pending>();
		foreach (Pending p in invokes)
			if (p.due <= Time.timeD)
				due.Add(p);
		due.Sort((a, b) => a.due.CompareTo(b.due));
		foreach (Pending p in due) {
			if (p.cancelled)
				continue;
			if (p.target.destroyed) {
				p.cancelled = true;
				continue;
			}
			if (p.repeat >= 0)
				p.due += Math.Max(p.repeat, 1e-5);
			else
				p.cancelled = true;
			MethodInfo m = Parameterless(p.target.GetType(), p.name);
			if (m == null)
				Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.name + " couldn't be called.");
			else
				Invoke(p.target, m, null);
		}
		invokes.RemoveAll(p => p.cancelled);
	}

	// ---- coroutines ----
	static List<Coroutine> coroutines = new List<Coroutine>();

	internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string methodName) {
		if (routine == null)
			return null;
		if (b.destroyed || !b.owner.activeInHierarchy || b.owner.IsPrefab) {
			Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
			return null;
		}
		Coroutine c = new Coroutine { owner = b, root = routine, methodName = methodName };
		coroutines.Add(c);
		Advance(c);
		return c;
	}

	internal static void StopCoroutines(MonoBehaviour b, Predicate<Coroutine> which) {
		foreach (Coroutine c in coroutines)
			if (c.owner == (object)b && !c.done && which(c))
				c.done = true;
		coroutines.RemoveAll(c => c.done);
	}

	// The game yields null (next frame) and WaitForSeconds only.
	static void Advance(Coroutine c) {
		bool more;
		try {
			more = c.root.MoveNext();
		} catch (Exception e) {
			Report(e);
			c.done = true;
			return;
		}
		if (c.done)
			return;
		if (!more) {
			c.done = true;
			coroutines.Remove(c);
			return;
		}
		c.resumeFrame = Time.frameCount + 1;
		c.resumeTime = c.root.Current is WaitForSeconds w ? (float)(Time.timeD + w.seconds) : 0;
	}

	internal static void RunCoroutines() {
		foreach (Coroutine c in coroutines.ToArray()) {
			if (c.done)
				continue;
			if (c.owner.destroyed) {
				c.done = true;
				continue;
			}
			if (Time.frameCount >= c.resumeFrame && Time.time >= c.resumeTime)
				Advance(c);
		}
		coroutines.RemoveAll(c => c.done);
	}

	// ---- destroy ----
	static List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();

	internal static void QueueDestroy(Object o, float delay) {
		pendingDestroy.Add(new KeyValuePair<Object, double>(o, Time.timeD + delay));
	}

	internal static void RunPendingDestroys() {
		List<Object> now = new List<Object>();
		foreach (KeyValuePair<Object, double> p in pendingDestroy)
			if (p.Value <= Time.timeD)
				now.Add(p.Key);
		pendingDestroy.RemoveAll(p => p.Value <= Time.timeD || p.Key.destroyed);
		foreach (Object o in now)
			DestroyNow(o);
	}

	internal static void DestroyNow(Object o) {
		if (o.destroyed)
			return;
		if (o is GameObject go) {
			DestroyGameObject(go);
		} else if (o is Transform) {
			Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
		} else if (o is Component c) {
			DestroyComponent(c);
			c.owner.components.Remove(c);
		} else {
			o.destroyed = true;
		}
	}

	static void DestroyGameObject(GameObject go) {
		foreach (Component c in go.components.ToArray())
			if (c is Behaviour b && b.running && !b.destroyed)
				Disable(b);
		foreach (Component c in go.components.ToArray())
			DestroyComponent(c);
		foreach (Transform child in go.transformComponent.children.ToArray())
			DestroyGameObject(child.owner);
		Transform t = go.transformComponent;
		if (t.parentTransform != null)
			t.parentTransform.children.Remove(t);
		t.parentTransform = null;
		t.destroyed = true;
		go.destroyed = true;
	}

	static void DestroyComponent(Component c) {
		if (c.destroyed || c is Transform)
			return;
		if (c is Behaviour b) {
			if (b.running)
				Disable(b);
			if (b.awoken)
				Call(b, "OnDestroy");
			if (b is MonoBehaviour m) {
				CancelInvoke(m);
				StopCoroutines(m, x => true);
			}
		}
		c.destroyed = true;
	}

	static void Disable(Behaviour b) {
		b.running = false;
		b.EngineDisable();
		Call(b, "OnDisable");
	}

	internal static void Compact() {
		gameObjects.RemoveAll(g => g.destroyed);
		behaviours.RemoveAll(b => b.destroyed);
	}

	// ---- Instantiate: copies the hierarchy and re-points references inside it at the copy ----
	internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation) {
		if (original == null)
			throw new ArgumentException("The Object you want to instantiate is null.");
		Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		GameObject source = original as GameObject ?? (original as Component)?.owner;
		if (source == null) {
			Object copy = Fresh(original);
			copy.name = original.name + "(Clone)";
			FixFields(copy, map);
			return copy;
		}
		buildDepth++;
		GameObject root;
		try {
			root = CopyGameObject(source, map);
			foreach (object copy in new List<object>(map.Values))
				FixFields(copy, map);
			root.name = source.name + "(Clone)";
			Transform t = root.transformComponent;
			Transform st = source.transformComponent;
			t.localPos = st.position;
			t.localRot = st.rotation;
			t.localScl = st.lossyScale;
			if (placed) {
				t.localPos = position;
				t.localRot = rotation;
			}
		} finally {
			buildDepth--;
		}
		if (buildDepth == 0)
			SyncHierarchy(root);
		return (Object)map[original];
	}

	static Object Fresh(Object o) {
		Object copy = o.CloneShallow();
		copy.NewIdentity();
		return copy;
	}

	static GameObject CopyGameObject(GameObject src, Dictionary<object, object> map) {
		GameObject go = (GameObject)Fresh(src);
		go.prefabRoot = false;
		go.dontDestroyOnLoad = false;
		go.components = new List<Component>();
		map[src] = go;
		foreach (Component c in src.components) {
			if (c.destroyed)
				continue;
			// Fresh copies every instance field, private and [NonSerialized] ones included.
			// Unity's Instantiate copies only serialized fields, so the other fields of its clones
			// start at their initial values.
			Component cc = (Component)Fresh(c);
			cc.owner = go;
			go.components.Add(cc);
			map[c] = cc;
			if (cc is Transform t) {
				t.children = new List<Transform>();
				t.parentTransform = null;
				go.transformComponent = t;
			}
			if (cc is Behaviour b) {
				b.awoken = b.started = b.running = false;
				behaviours.Add(b);
			}
		}
		gameObjects.Add(go);
		foreach (Transform child in src.transformComponent.children) {
			if (child.owner.destroyed)
				continue;
			GameObject cg = CopyGameObject(child.owner, map);
			cg.transformComponent.parentTransform = go.transformComponent;
			go.transformComponent.children.Add(cg.transformComponent);
		}
		return go;
	}

	static readonly HashSet<Type> coreTypes = new HashSet<Type> {
		typeof(Object), typeof(GameObject), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform)
	};
	static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

	static FieldInfo[] Fields(Type type) {
		if (fieldCache.TryGetValue(type, out FieldInfo[] found))
			return found;
		List<FieldInfo> list = new List<FieldInfo>();
		for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
			if (coreTypes.Contains(t))
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (NeedsWork(f.FieldType))
					list.Add(f);
		}
		found = list.ToArray();
		fieldCache[type] = found;
		return found;
	}

	static Dictionary<Type, bool> needsCache = new Dictionary<Type, bool>();

	// Whether a value of this type may hold references that copying must re-point or clone.
	static bool NeedsWork(Type t) {
		if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsPointer)
			return false;
		if (!t.IsValueType)
			return true;
		if (needsCache.TryGetValue(t, out bool v))
			return v;
		needsCache[t] = false;
		foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if (NeedsWork(f.FieldType)) {
				v = true;
				break;
			}
		needsCache[t] = v;
		return v;
	}

	static void FixFields(object copy, Dictionary<object, object> map) {
		foreach (FieldInfo f in Fields(copy.GetType()))
			f.SetValue(copy, Repoint(f.GetValue(copy), map));
	}

	static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

	// Objects inside the copied hierarchy become their copies; arrays, lists and [Serializable]
	// values and the engine's own helper objects (UnityEvent, AnimationState) are cloned so copies don't
	// share them; everything else is shared, as MemberwiseClone does.
	static object Repoint(object value, Dictionary<object, object> map) {
		if (value == null)
			return null;
		if (value is Object o)
			return map.TryGetValue(o, out object c) ? c : o;
		Type t = value.GetType();
		if (!NeedsWork(t) || value is Type || value is MemberInfo || value is Assembly)
			return value;
		if (value is Delegate d)
			return Rebind(d, map);
		if (t.IsValueType) {
			foreach (FieldInfo f in Fields(t))
				f.SetValue(value, Repoint(f.GetValue(value), map));
			return value;
		}
		if (map.TryGetValue(value, out object done))
			return done;
		if (value is Array a) {
			Array clone = (Array)a.Clone();
			map[value] = clone;
			if (NeedsWork(t.GetElementType())) {
				if (a.Rank == 1) {
					for (int i = 0; i < clone.Length; i++)
						clone.SetValue(Repoint(clone.GetValue(i), map), i);
				} else {
					int[] idx = new int[a.Rank];
					for (int n = 0; n < clone.Length; n++) {
						int rest = n;
						for (int r = a.Rank - 1; r >= 0; r--) {
							int len = a.GetLength(r);
							idx[r] = rest % len;
							rest /= len;
						}
						clone.SetValue(Repoint(clone.GetValue(idx), map), idx);
					}
				}
			}
			return clone;
		}
		// An instance of a class without [Serializable], from outside the engine assembly, stays
		// shared between original and copy here. Unity does not copy such a field, so in its clone
		// the field keeps its initial value.
		if (!t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly)
			return value;
		object copy = memberwiseClone.Invoke(value, null);
		map[value] = copy;
		foreach (FieldInfo f in Fields(t))
			f.SetValue(copy, Repoint(f.GetValue(copy), map));
		return copy;
	}

	static Delegate Rebind(Delegate d, Dictionary<object, object> map) {
		Delegate result = null;
		foreach (Delegate part in d.GetInvocationList()) {
			Delegate p = part;
			if (part.Target is Object o && map.TryGetValue(o, out object copy))
				p = Delegate.CreateDelegate(d.GetType(), copy, part.Method);
			result = Delegate.Combine(result, p);
		}
		return result;
	}

	// ---- reset ----
	internal static void Reset() {
		foreach (Object o in AllTracked())
			o.destroyed = true;
		tracked.Clear();
		gameObjects.Clear();
		behaviours.Clear();
		invokes.Clear();
		coroutines.Clear();
		pendingDestroy.Clear();
		buildDepth = 0;
	}
}
}
