// Stand-in for the Unity engine: Application (levels come from the host's scenes), RuntimePlatform,
// and UnityEngine.SceneManagement.
namespace UnityEngine {

public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

public static class Application {
	// The build is the Android player.
	public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	public static bool isEditor { get { return false; } }
	public static bool isPlaying { get { return true; } }

	public static int loadedLevel { get { return Host.levelIndex; } }
	public static string loadedLevelName { get { return Host.levelName; } }

	// Loads at the end of the frame; names match without regard to case.
	public static void LoadLevel(string name) { Host.pendingLevel = name; }
	public static void LoadLevel(int index) {
		if (index < 0 || index >= Host.scenes.Count) {
			Debug.LogError("Level " + index + " couldn't be loaded.");
			return;
		}
		Host.pendingLevel = Host.scenes[index].Key;
	}

	public static void Quit() {
		Debug.Log("Application.Quit");
		PlayerPrefs.Save();
		Host.quitRequested = true;
	}
}
}

namespace UnityEngine.SceneManagement {

public static class SceneManager {
	public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
}
}
