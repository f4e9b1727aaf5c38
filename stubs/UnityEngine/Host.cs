// Stand-in for the Unity engine: the host-facing side of the one world in this process. The example
// and the tests build scenes, prefabs and resources with it, feed input and step frames; src/ never uses it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public static class Host {
	internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
	internal static int levelIndex = -1;
	internal static string levelName = "";
	internal static string pendingLevel;
	internal static bool quitRequested;
	internal static List<Exception> exceptions = new List<Exception>();
	static Dictionary<string, List<ClipEvent>> clipEvents = new Dictionary<string, List<ClipEvent>>();
	static List<Action> posted = new List<Action>();

	class ClipEvent {
		internal float time;
		internal string method;
		internal object argument;
	}

	public static event Action<string> SceneLoaded;

	// Set once Application.Quit was called (stand-in addition).
	public static bool QuitRequested { get { return quitRequested; } }

	// Exceptions thrown by game code the engine called (logged, as Unity does, and kept here).
	public static IReadOnlyList<Exception> Exceptions { get { return exceptions; } }

	public static void Reset() {
		World.Reset();
		scenes.Clear();
		clipEvents.Clear();
		posted.Clear();
		exceptions.Clear();
		Resources.Reset();
		Time.Reset();
		Input.Reset();
		Physics2D.Reset();
		PlayerPrefs.Reload();
		levelIndex = -1;
		levelName = "";
		pendingLevel = null;
		quitRequested = false;
		SceneLoaded = null;
	}

	public static void AddScene(string name, Action build) {
		scenes.Add(new KeyValuePair<string, Action>(name, build));
	}

	// Runs build with Awake/OnEnable held back until it returns.
	public static void Build(Action build) { World.Build(build); }

	// A GameObject outside the scene: it and its children never awake or update and are not found.
	public static GameObject NewPrefab(string name) {
		GameObject go = new GameObject(name);
		go.prefabRoot = true;
		return go;
	}

	public static void AddResource(string path, Object asset) {
		if (asset != null && string.IsNullOrEmpty(asset.name))
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
		if (asset is GameObject go && go.transform.parent == null && !go.prefabRoot) {
			go.prefabRoot = true;
			World.SyncHierarchy(go);
		}
		Resources.assets[path] = asset;
	}

	public static void AddClipEvent(string clipName, float time, string method, object argument = null) {
		List<ClipEvent> list;
		if (!clipEvents.TryGetValue(clipName, out list))
			clipEvents[clipName] = list = new List<ClipEvent>();
		list.Add(new ClipEvent { time = time, method = method, argument = argument });
		list.Sort((a, b) => a.time.CompareTo(b.time));
	}

	internal static float ClipLength(string clipName, AnimationClip clip) {
		float length = clip != null ? clip.length : 0f;
		List<ClipEvent> list;
		if (clipName != null && clipEvents.TryGetValue(clipName, out list) && list.Count > 0)
			length = Math.Max(length, list[list.Count - 1].time);
		return length;
	}

	// Sends the events with from < time <= to.
	internal static void FireClipEvents(GameObject go, string clipName, float from, float to) {
		List<ClipEvent> list;
		if (clipName == null || !clipEvents.TryGetValue(clipName, out list))
			return;
		foreach (ClipEvent e in list)
			if (e.time > from && e.time <= to && go != null)
				World.Send(go, e.method, e.argument);
	}

	public static void LoadScene(string name) {
		int index = scenes.FindIndex(s => string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase));
		if (index < 0) {
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return;
		}
		foreach (GameObject go in World.gameObjects.ToArray())
			if (!go.destroyed && go.transform.parent == null && !go.prefabRoot && !go.dontDestroyOnLoad)
				World.DestroyNow(go);
		World.Compact();
		levelIndex = index;
		levelName = scenes[index].Key;
		World.Build(scenes[index].Value);
		SceneLoaded?.Invoke(levelName);
	}

	public static void Post(Action action) { posted.Add(action); }

	public static void Touch(TouchPhase phase, Vector2 screenPosition) {
		Input.touchQueue.Enqueue(new UnityEngine.Touch { phase = phase, position = screenPosition });
	}

	public static void Mouse(int button, bool down, Vector3 screenPosition) {
		Input.mouseQueue.Enqueue(new Input.MouseEvent { button = button, down = down, position = screenPosition });
	}

	public static void Key(KeyCode key) { Input.keyQueue.Add(key); }

	public static void Run(float seconds, float dt = 1f / 60f) {
		int frames = (int)Math.Round(seconds / dt);
		for (int i = 0; i < frames; i++)
			Step(dt);
	}

	// One frame: posted actions, input, physics, Start, Update, Invoke, coroutines, animation events,
	// LateUpdate, then the end of the frame (destroys, level load).
	public static void Step(float dt = 1f / 60f) {
		Time.Advance(dt);
		Action[] actions = posted.ToArray();
		posted.Clear();
		foreach (Action a in actions) {
			try {
				a();
			} catch (Exception e) {
				World.Report(e);
			}
		}
		Input.BeginFrame();
		Physics2D.Simulate(Time.deltaTime);

		for (int pass = 0; pass < 8; pass++) {
			bool any = false;
			foreach (Behaviour b in World.behaviours.ToArray())
				if (b.running && !b.started && !b.destroyed && b is MonoBehaviour) {
					b.started = true;
					any = true;
					World.Call(b, "Start");
				}
			if (!any)
				break;
		}
		Behaviour[] all = World.behaviours.ToArray();
		foreach (Behaviour b in all)
			if (b.running && b.started && !b.destroyed)
				World.Call(b, "Update");
		World.RunInvokes();
		World.RunCoroutines();
		foreach (Behaviour b in World.behaviours.ToArray())
			if (b.running && !b.destroyed)
				b.EngineTick(Time.deltaTime);
		foreach (Behaviour b in World.behaviours.ToArray())
			if (b.running && b.started && !b.destroyed)
				World.Call(b, "LateUpdate");

		World.RunPendingDestroys();
		World.Compact();
		if (pendingLevel != null) {
			string name = pendingLevel;
			pendingLevel = null;
			LoadScene(name);
		}
	}
}
}
