using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test starts a fresh world: a new PlayerPrefs file, the engine reset, the example's scenes and prefabs.
[Collection("engine")]
public abstract class GameTest : IDisposable {
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest() {
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", null);
		Host.Reset();
		GameManager.loaded = false;
		GameManager.Load();
		Scenes.RegisterAll();
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	// Loads a scene and runs its first frames.
	protected static void Load(string scene, float seconds = 0.1f) {
		Host.LoadScene(scene);
		Host.Run(seconds);
	}

	protected static T Find<T>() where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static void Press(string path) {
		GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Host.Step();
	}

	protected static void NoErrors() {
		Assert.Empty(Host.Exceptions);
	}
}
