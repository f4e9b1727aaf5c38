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
		// What the game and the plug-ins keep in statics from scene to scene starts as on a fresh run.
		ChooseWorld.able = true;
		ChooseWorld.unlock = 0;
		ChooseSmashy.locked = false;
		GUIManager.newSmashy = 0;
		GUIManager.smashymenu = false;
		EndLevelUI.tries = 0;
		EndLevelUI.timeOfLastAd = -1000000;
		LevelManager.RELAY_MODE = false;
		LevelManager.RELAY_DEAD = new bool[GameManager.smashies.Length];
		Trampoline.killspeed = 7f;
		Achievements.inProgressAchievements = null;
		UnityEngine.Analytics.Analytics.events.Clear();
		Everyplay.StopRecording();
		AdColony.Zones.Clear();
		AdColony.OnVideoFinished = null;
		AdColony.OnV4VCResult = null;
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

	// Three stars on every level of the first three worlds, 270 in all, saved.
	protected static void Save270Stars() {
		for (int l = 0; l < 90; l++)
			GameManager.stars[l / 30, l % 30] = 3;
		GameManager.Save();
	}

	protected static T Find<T>() where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static string Txt(string path) {
		return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	protected static void Press(string path) {
		GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Host.Step();
	}

	// Screen point of a world point (camera at the origin, orthographic size 6.4, 720 x 1280).
	protected static Vector2 Px(float x, float y) {
		return new Vector2((x / 3.6f + 1) * 360, (y / 6.4f + 1) * 640);
	}

	// One finger touching `from`, moved to `to` in even steps and lifted there unless held. The
	// touches are queued: the engine takes one a frame.
	protected static void Drag(Vector2 from, Vector2 to, int moves, bool lift = true) {
		Host.Touch(TouchPhase.Began, from);
		for (int i = 1; i <= moves; i++)
			Host.Touch(TouchPhase.Moved, from + (to - from) * i / moves);
		if (lift)
			Host.Touch(TouchPhase.Ended, to);
	}

	// Steps frames until done holds, for at most `seconds`; tells whether it came.
	protected static bool Until(Func<bool> done, float seconds = 4) {
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Host.Step();
		return done();
	}

	protected static void NoErrors() {
		Assert.Empty(Host.Exceptions);
	}
}
