// Stand-in for the Unity engine: PlayerPrefs kept in a text file (path from the environment variable
// UNITY_PLAYERPREFS, default "PlayerPrefs.txt" in the working directory). Save writes the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {

public static class PlayerPrefs {
	static Dictionary<string, object> values;

	static string FilePath {
		get {
			string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
			return string.IsNullOrEmpty(p) ? "PlayerPrefs.txt" : p;
		}
	}

	static Dictionary<string, object> Values {
		get {
			if (values == null)
				Reload();
			return values;
		}
	}

	internal static void Reload() {
		values = new Dictionary<string, object>();
		if (!File.Exists(FilePath))
			return;
		foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
			string[] parts = line.Split('\t');
			if (parts.Length != 3)
				continue;
			string key = Unescape(parts[1]), value = Unescape(parts[2]);
			switch (parts[0]) {
				case "i": values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
				case "s": values[key] = value; break;
			}
		}
	}

	public static void Save() {
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, object> kv in Values) {
			// Only ints and strings are kept, so every value that is not an int is written as a
			// string; Unity's PlayerPrefs also stores floats.
			string type = kv.Value is int ? "i" : "s";
			string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
			sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
		}
		string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
		Directory.CreateDirectory(dir);
		File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
	}

	static string Escape(string s) {
		return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	static string Unescape(string s) {
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			if (s[i] == '\\' && i + 1 < s.Length) {
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			} else {
				sb.Append(s[i]);
			}
		}
		return sb.ToString();
	}

	public static void SetInt(string key, int value) { Values[key] = value; }
	public static void SetString(string key, string value) { Values[key] = value ?? ""; }

	public static int GetInt(string key) { return GetInt(key, 0); }
	public static int GetInt(string key, int defaultValue) {
		return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	}
	public static string GetString(string key, string defaultValue) {
		return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}
}
}
