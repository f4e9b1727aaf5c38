/*
 * Creates named GameObjects, optionally parented and tagged, with one component on each new
 * object. Text, Button and Toggle then set the text or hook up the given listener, and Sprite
 * makes a blank sprite that has only a name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small builders for the objects the scenes and prefabs are made of (art and sound are blank placeholders).
public static class Make {
	public static GameObject Obj(string name, GameObject parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		// With worldPositionStays false, the new object keeps its default local transform, so it
		// sits at the parent's origin.
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	public static Text Text(string name, GameObject parent, string text = "") {
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Button Button(string name, GameObject parent, UnityAction onClick) {
		Button b = Add<Button>(name, parent);
		// A null listener is skipped, so the control is built with no handler.
		if (onClick != null)
			b.onClick.AddListener(onClick);
		return b;
	}

	public static Toggle Toggle(string name, GameObject parent, UnityAction<bool> onChange) {
		Toggle t = Add<Toggle>(name, parent);
		if (onChange != null)
			t.onValueChanged.AddListener(onChange);
		return t;
	}

	public static Sprite Sprite(string name) {
		Sprite s = new Sprite();
		s.name = name;
		return s;
	}
}
