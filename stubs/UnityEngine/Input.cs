// Stand-in for the Unity engine: Input (one finger, the mouse, keys), fed by the host a frame ahead.
// A touch also moves mouse button 0, as Unity does on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

public struct Touch {
	public Vector2 position { get; set; }
	public Vector2 deltaPosition { get; set; }
	public TouchPhase phase { get; set; }
}

public enum KeyCode {
	None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
	Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
	A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
	N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
	UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
	Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
}

public static class Input {
	internal struct MouseEvent { public int button; public bool down; public Vector3 position; }

	internal static Queue<Touch> touchQueue = new Queue<Touch>();
	internal static Queue<MouseEvent> mouseQueue = new Queue<MouseEvent>();
	internal static HashSet<KeyCode> keyQueue = new HashSet<KeyCode>();

	static Touch[] touches = new Touch[0];
	static bool fingerDown;
	static Vector2 lastTouch;
	static bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];
	static Vector3 mouse;
	static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch(int index) { return touches[index]; }

	public static Vector3 mousePosition { get { return mouse; } }
	public static bool GetMouseButton(int button) { return held[button]; }
	public static bool GetMouseButtonDown(int button) { return pressed[button]; }
	public static bool GetMouseButtonUp(int button) { return released[button]; }

	public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	public static bool GetKeyDown(string name) { return keysDown.Contains(Key(name)); }

	static KeyCode Key(string name) {
		if (name.Length == 1 && char.IsLetterOrDigit(name[0]))
			return char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0') : (KeyCode)char.ToLowerInvariant(name[0]);
		switch (name.ToLowerInvariant()) {
			case "escape": return KeyCode.Escape;
			case "space": return KeyCode.Space;
			case "return": case "enter": return KeyCode.Return;
			case "up": return KeyCode.UpArrow;
			case "down": return KeyCode.DownArrow;
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
		}
		throw new ArgumentException("Input Key named: " + name + " is unknown");
	}

	internal static void Reset() {
		touchQueue.Clear();
		mouseQueue.Clear();
		keyQueue.Clear();
		touches = new Touch[0];
		fingerDown = false;
		lastTouch = Vector2.zero;
		held = new bool[3];
		pressed = new bool[3];
		released = new bool[3];
		mouse = Vector3.zero;
		keysDown.Clear();
	}

	// Start of a frame: take this frame's input.
	internal static void BeginFrame() {
		keysDown = new HashSet<KeyCode>(keyQueue);
		keyQueue.Clear();
		pressed = new bool[3];
		released = new bool[3];
		bool mouseChanged = false;
		if (touchQueue.Count > 0) {
			Touch t = touchQueue.Dequeue();
			t.deltaPosition = t.phase == TouchPhase.Began ? Vector2.zero : t.position - lastTouch;
			lastTouch = t.position;
			// One finger at most: touchCount is 0 or 1 here, while Unity reports every finger on
			// the screen at once.
			touches = new Touch[] { t };
			fingerDown = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
			mouse = new Vector3(t.position.x, t.position.y, 0);
			mouseChanged = SetButton(0, fingerDown);
		} else if (fingerDown) {
			touches = new Touch[] { new Touch { position = lastTouch, deltaPosition = Vector2.zero, phase = TouchPhase.Stationary } };
		} else {
			touches = new Touch[0];
		}
		if (!mouseChanged && mouseQueue.Count > 0) {
			MouseEvent e = mouseQueue.Dequeue();
			mouse = e.position;
			SetButton(e.button, e.down);
		}
	}

	static bool SetButton(int button, bool down) {
		if (held[button] == down)
			return false;
		held[button] = down;
		if (down)
			pressed[button] = true;
		else
			released[button] = true;
		return true;
	}
}
}
