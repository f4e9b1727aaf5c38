// Stand-in for the Unity engine: Time, advanced by the host's frames.
namespace UnityEngine {

public static class Time {
	internal static double timeD;
	static float scale = 1f;

	public static float time { get { return (float)timeD; } }
	public static float deltaTime { get; internal set; }
	public static int frameCount { get; internal set; }

	public static float timeScale {
		get { return scale; }
		set { scale = value < 0 ? 0 : value; }
	}

	internal static void Reset() {
		timeD = 0;
		scale = 1f;
		deltaTime = 0;
		frameCount = 0;
	}

	internal static void Advance(float dt) {
		frameCount++;
		// Unlike Unity, no maximumDeltaTime cap limits a long frame.
		deltaTime = dt * scale;
		timeD += deltaTime;
	}
}
}
