// Stand-in for the Unity engine: Mathf, Color and Random.
using System;
using System.Globalization;

namespace UnityEngine {

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 1f / Deg2Rad;

	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int v) => Math.Abs(v);
	public static float Min(float a, float b) => a < b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Sign(float f) => f >= 0 ? 1f : -1f;
	public static float Floor(float f) => (float)Math.Floor(f);
	public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
	public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
	public static float PingPong(float t, float length) { t = Repeat(t, length * 2f); return length - Math.Abs(t - length); }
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
	/// <summary>
	/// Compares each channel exactly here, whereas Unity's == converts both colours to Vector4 and
	/// treats them as equal when their difference is within a small epsilon.
	/// </summary>
	public static bool operator ==(Color x, Color y) => x.Equals(y);
	public static bool operator !=(Color x, Color y) => !x.Equals(y);

	public bool Equals(Color o) => r.Equals(o.r) && g.Equals(o.g) && b.Equals(o.b) && a.Equals(o.a);
	public override bool Equals(object o) => o is Color c && Equals(c);
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

/// <summary>Unity's random generator: one seeded stream for the whole process.</summary>
public static class Random {
	/// <summary>
	/// Backed by System.Random, so a given seed yields a different sequence here than in Unity,
	/// whose generator is Xorshift-based.
	/// </summary>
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
}
