// Stand-in for the Unity engine: Mathf, Color, Random, Rect and Bounds.
using System;
using System.Globalization;

namespace UnityEngine {

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;
	public const float Infinity = float.PositiveInfinity;
	public const float NegativeInfinity = float.NegativeInfinity;

	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int v) => Math.Abs(v);
	public static float Min(float a, float b) => a < b ? a : b;
	public static float Min(params float[] v) { if (v.Length == 0) return 0; float m = v[0]; foreach (var f in v) if (f < m) m = f; return m; }
	public static int Min(int a, int b) => a < b ? a : b;
	public static int Min(params int[] v) { if (v.Length == 0) return 0; int m = v[0]; foreach (var f in v) if (f < m) m = f; return m; }
	public static float Max(float a, float b) => a > b ? a : b;
	public static float Max(params float[] v) { if (v.Length == 0) return 0; float m = v[0]; foreach (var f in v) if (f > m) m = f; return m; }
	public static int Max(int a, int b) => a > b ? a : b;
	public static int Max(params int[] v) { if (v.Length == 0) return 0; int m = v[0]; foreach (var f in v) if (f > m) m = f; return m; }
	public static float Sign(float f) => f >= 0 ? 1f : -1f;
	public static float Floor(float f) => (float)Math.Floor(f);
	public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
	public static int FloorToInt(float f) => (int)Math.Floor(f);
	public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
	public static float LerpAngle(float a, float b, float t) {
		float d = Repeat(b - a, 360);
		if (d > 180) d -= 360;
		return a + d * Clamp01(t);
	}
	public static float MoveTowards(float cur, float target, float maxDelta) =>
		Math.Abs(target - cur) <= maxDelta ? target : cur + Sign(target - cur) * maxDelta;
	public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
	public static float PingPong(float t, float length) { t = Repeat(t, length * 2f); return length - Math.Abs(t - length); }
	public static bool Approximately(float a, float b) =>
		Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
	public static float SmoothDamp(float cur, float target, ref float vel, float smoothTime) =>
		SmoothDamp(cur, target, ref vel, smoothTime, Infinity, Time.deltaTime);
	public static float SmoothDamp(float cur, float target, ref float vel, float smoothTime, float maxSpeed) =>
		SmoothDamp(cur, target, ref vel, smoothTime, maxSpeed, Time.deltaTime);
	public static float SmoothDamp(float cur, float target, ref float vel, float smoothTime, float maxSpeed, float dt) {
		smoothTime = Max(0.0001f, smoothTime);
		float omega = 2f / smoothTime, x = omega * dt;
		float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = cur - target, orig = target;
		float maxChange = maxSpeed * smoothTime;
		change = Clamp(change, -maxChange, maxChange);
		target = cur - change;
		float temp = (vel + omega * change) * dt;
		vel = (vel - omega * temp) * exp;
		float output = target + (change + temp) * exp;
		if (orig - cur > 0f == output > orig) { output = orig; vel = (output - orig) / dt; }
		return output;
	}
}

public struct Color : IEquatable<Color> {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1f) { }

	public static Color white => new Color(1, 1, 1, 1);
	public static Color black => new Color(0, 0, 0, 1);
	public static Color red => new Color(1, 0, 0, 1);
	public static Color green => new Color(0, 1, 0, 1);
	public static Color blue => new Color(0, 0, 1, 1);
	public static Color yellow => new Color(1, 0.921568632f, 0.0156862754f, 1);
	public static Color cyan => new Color(0, 1, 1, 1);
	public static Color magenta => new Color(1, 0, 1, 1);
	public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
	public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
	public static Color clear => new Color(0, 0, 0, 0);

	public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }

	public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
	public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
	public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
	public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
	public static Color operator *(float d, Color x) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
	public static Color operator /(Color x, float d) => new Color(x.r / d, x.g / d, x.b / d, x.a / d);
	public static bool operator ==(Color x, Color y) => x.Equals(y);
	public static bool operator !=(Color x, Color y) => !x.Equals(y);

	public bool Equals(Color o) => r.Equals(o.r) && g.Equals(o.g) && b.Equals(o.b) && a.Equals(o.a);
	public override bool Equals(object o) => o is Color c && Equals(c);
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

/// <summary>Unity's random generator: one seeded stream for the whole process.</summary>
public static class Random {
	static System.Random rng = new System.Random();
	static int seedValue;

	public static int seed { get => seedValue; set => InitState(value); }
	public static void InitState(int s) { seedValue = s; rng = new System.Random(s); }

	/// <summary>Float in [min, max] (both ends included, as Unity).</summary>
	public static float Range(float min, float max) => min + (max - min) * value;
	/// <summary>Int in [min, max) (max excluded, as Unity); min when max &lt;= min.</summary>
	public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
	public static Vector2 insideUnitCircle {
		get { while (true) { var v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); if (v.sqrMagnitude <= 1) return v; } }
	}
	public static Vector3 insideUnitSphere {
		get { while (true) { var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); if (v.sqrMagnitude <= 1) return v; } }
	}
	public static Vector3 onUnitSphere {
		get { while (true) { var v = insideUnitSphere; if (v.sqrMagnitude > 1e-4f) return v.normalized; } }
	}
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public struct Bounds {
	public Vector3 center, extents;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
	public Vector3 min => center - extents;
	public Vector3 max => center + extents;
	public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
	public void SetMinMax(Vector3 mn, Vector3 mx) { extents = (mx - mn) * 0.5f; center = mn + extents; }
	public override string ToString() => $"Center: {center}, Extents: {extents}";
}
}
