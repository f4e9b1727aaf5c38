using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The host's main loop: boots the first scene, then runs commands (a file given as the first
// argument, or standard input), one a line. Screen points are pixels of the 720x1280 screen,
// origin at the bottom left (Unity's screen space).
//   wait S                 run S seconds of frames (60 a second)
//   tap X Y                touch down at X Y, up on the next frame
//   drag X1 Y1 X2 Y2       touch down at 1, moved over 8 frames, up at 2
//   key NAME               a KeyCode pressed on the next frame (e.g. key Escape)
//   press PATH             click the active Button whose object path ends with PATH (e.g. Canvas/Play)
//   toggle PATH            flip the active Toggle whose object path ends with PATH
//   load SCENE             load a scene directly (e.g. credits, pachinko, bonuswheel)
//   quit                   stop ('#' starts a comment)
public static class Program {
	public static int Main(string[] args) {
		Host.Reset();
		Scenes.RegisterAll();
		Host.SceneLoaded += name => Console.WriteLine("[scene] " + name);
		Host.LoadScene(Scenes.First);
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try {
				if (!Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)))
					break;
			} catch (Exception e) {
				// Like the engine's console: report and go on.
				Console.WriteLine("[error] " + e);
			}
		}
		return 0;
	}

	static bool Run(string[] c) {
		switch (c[0].ToLowerInvariant()) {
		case "wait":
			Host.Run(F(c[1]));
			break;
		case "tap":
			Drag(new Vector2(F(c[1]), F(c[2])), new Vector2(F(c[1]), F(c[2])), 0);
			break;
		case "drag":
			Drag(new Vector2(F(c[1]), F(c[2])), new Vector2(F(c[3]), F(c[4])), 8);
			break;
		case "key":
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), c[1], true));
			Host.Step();
			break;
		case "press": {
			Button b = Find<Button>(Rest(c));
			if (b != null) {
				Host.Post(() => b.onClick.Invoke());
				Host.Step();
			}
			break;
		}
		case "toggle": {
			Toggle t = Find<Toggle>(Rest(c));
			if (t != null) {
				Host.Post(() => t.isOn = !t.isOn);
				Host.Step();
			}
			break;
		}
		case "load":
			Host.LoadScene(c[1]);
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("[?] unknown command " + c[0]);
			break;
		}
		return true;
	}

	// One touch of finger 0 from a to b (the engine mirrors it on mouse button 0, as a phone does).
	static void Drag(Vector2 a, Vector2 b, int moves) {
		Host.Touch(TouchPhase.Began, a);
		Host.Step();
		for (int i = 1; i <= moves; i++) {
			Host.Touch(TouchPhase.Moved, Vector2.Lerp(a, b, i / (float)moves));
			Host.Step();
		}
		Host.Touch(TouchPhase.Ended, b);
		Host.Step();
	}

	static T Find<T>(string path) where T : Component {
		foreach (T c in UnityEngine.Object.FindObjectsOfType<T>()) {
			string p = PathOf(c.transform);
			if (p == path || p.EndsWith("/" + path))
				return c;
		}
		Console.WriteLine("[?] no active " + typeof(T).Name + " at " + path);
		return null;
	}

	static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static string Rest(string[] c) {
		return string.Join(" ", c, 1, c.Length - 1);
	}

	static float F(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
