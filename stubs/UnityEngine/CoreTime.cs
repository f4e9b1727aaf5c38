// Stand-in for the Unity engine: Time, advanced by the host's frames.
namespace UnityEngine {

public static class Time {
	internal static double timeD, unscaledTimeD;
	static float scale = 1f;

	public static float time { get { return (float)timeD; } }
	public static float deltaTime { get; internal set; }
	public static float unscaledTime { get { return (float)unscaledTimeD; } }
	public static float unscaledDeltaTime { get; internal set; }
	public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
	public static float fixedDeltaTime { get; set; } = 0.02f;
	public static int frameCount { get; internal set; }

	public static float timeScale {
		get { return scale; }
		set { scale = value < 0 ? 0 : value; }
	}

	internal static void Reset() {
		timeD = unscaledTimeD = 0;
		scale = 1f;
		deltaTime = unscaledDeltaTime = 0;
		fixedDeltaTime = 0.02f;
		frameCount = 0;
	}

	internal static void Advance(float dt) {
		frameCount++;
		unscaledDeltaTime = dt;
		unscaledTimeD += dt;
		deltaTime = dt * scale;
		timeD += deltaTime;
	}
}
}
