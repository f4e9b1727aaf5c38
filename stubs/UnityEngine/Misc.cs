// Stand-in for the Unity engine: Screen, SystemInfo, WWW.EscapeURL, Analytics and the attributes
// the scripts carry (which change nothing here).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {

public sealed class Screen {
	/// <summary>A portrait phone screen.</summary>
	public static int width { get { return 720; } }
	/// <summary>
	/// Both sizes are fixed here, whereas Unity reports the current screen or window size in
	/// pixels, which changes with the device and its orientation.
	/// </summary>
	public static int height { get { return 1280; } }
}

public sealed class SystemInfo {
	/// <summary>From the environment variable UNITY_DEVICE_MODEL, "PC" when unset.</summary>
	public static string deviceModel {
		get {
			// Unity reads the model from the running device; here only the environment variable
			// can change it.
			string model = Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL");
			return string.IsNullOrEmpty(model) ? "PC" : model;
		}
	}
}

public class WWW {
	/// <summary>Escapes as Unity does: UTF-8, space as '+', the reserved characters and anything
	/// outside printable ASCII as %xx (lower-case hex).</summary>
	public static string EscapeURL(string s) {
		const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
		var sb = new StringBuilder();
		foreach (byte b in Encoding.UTF8.GetBytes(s)) {
			if (b == ' ') sb.Append('+');
			else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
			else sb.Append((char)b);
		}
		return sb.ToString();
	}
}

// ---- attributes ----
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public sealed class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

public abstract class PropertyAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class HeaderAttribute : PropertyAttribute {
	public readonly string header;
	public HeaderAttribute(string header) { this.header = header; }
}

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class SpaceAttribute : PropertyAttribute {
	public readonly float height;
	public SpaceAttribute() { height = 8; }
	public SpaceAttribute(float height) { this.height = height; }
}

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class TooltipAttribute : PropertyAttribute {
	public readonly string tooltip;
	public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
	public Type m_Type0, m_Type1, m_Type2;
	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Analytics {

public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

public static class Analytics {
	/// <summary>Every event sent, in order: its name and a copy of its data.</summary>
	public static readonly List<KeyValuePair<string, Dictionary<string, object>>> events = new List<KeyValuePair<string, Dictionary<string, object>>>();

	public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
		events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName,
			eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>()));
		// The result here is Ok for every call, even with no data; Unity's service can refuse an
		// event and report that through the other results.
		return AnalyticsResult.Ok;
	}

	/// <summary>Every transaction reported, in order: product id, amount and currency.</summary>
	public static readonly List<string> transactions = new List<string>();

	public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
		// The receipt and signature are ignored and nothing is sent; Unity submits the transaction
		// to its analytics service.
		transactions.Add(productId + " " + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency);
		return AnalyticsResult.Ok;
	}
}
}
