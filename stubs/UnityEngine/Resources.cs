// Stand-in for the Unity engine: Resources, holding the assets the host adds under their paths.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public static class Resources {
	internal static SortedDictionary<string, Object> assets = new SortedDictionary<string, Object>(StringComparer.Ordinal);
	internal static Dictionary<string, Object> builtin = new Dictionary<string, Object>();

	internal static void Reset() {
		assets.Clear();
		builtin.Clear();
	}

	public static Object Load(string path) {
		Object asset;
		if (!assets.TryGetValue(path, out asset) || asset == null)
			return null;
		return asset;
	}

	// The assets directly under the folder, in name order.
	public static Object[] LoadAll(string path) {
		string prefix = path.TrimEnd('/');
		prefix = prefix.Length == 0 ? "" : prefix + "/";
		List<Object> list = new List<Object>();
		foreach (KeyValuePair<string, Object> kv in assets)
			if (kv.Key.StartsWith(prefix, StringComparison.Ordinal) && kv.Key.IndexOf('/', prefix.Length) < 0 && kv.Value != null)
				list.Add(kv.Value);
		return list.ToArray();
	}

	// One shared instance per type and path, named after the file ("Arial.ttf" is "Arial").
	public static Object GetBuiltinResource(Type type, string path) {
		string key = type.FullName + ":" + path;
		Object o;
		if (!builtin.TryGetValue(key, out o) || o == null) {
			o = (Object)Activator.CreateInstance(type, true);
			int dot = path.LastIndexOf('.');
			o.name = dot > 0 ? path.Substring(0, dot) : path;
			builtin[key] = o;
		}
		return o;
	}

	// Every loaded object of the type: scene objects (active or not), prefabs and assets.
	public static Object[] FindObjectsOfTypeAll(Type type) {
		List<Object> list = new List<Object>();
		foreach (Object o in World.AllTracked())
			if (type.IsInstanceOfType(o))
				list.Add(o);
		return list.ToArray();
	}
}
}
