using UnityEngine;

// The host's part: every scene the scripts load and every prefab and resource they use, built in code.
public static class Scenes {
	public const string First = "pretitle";

	public static void RegisterAll() {
		CommonPrefabs.Register();
		FrontScenes.Register();
		LevelScenes.Register();
		MenuScenes.Register();
	}
}
