// Stand-in for the Unity engine's AndroidJavaClass, which reaches the Java SDKs of the Android build.
// The SDKs themselves are stand-ins too, inside this file:
//   edu.Ka                        ads: showKds("video", id, "object,method,argument") reports the video as
//                                 watched by sending method(argument) to that GameObject next frame (as the
//                                 plug-in's callback would); interstitials and banners show nothing;
//                                 toast(text) writes to the log; exit() quits.
//   edu.xiaomi.Comm               billing: payWithSuc(...) answers unpaid, it never calls back.
//   com.ralvelio.addwatchvideo.*  overlay buttons: do nothing.
//   com.cyvidex.fslbx.mi.a        b() answers 1 (the ad and Dunkey buttons stay on).
// Unknown classes and methods are logged and answer the default value.
using System.Collections.Generic;

namespace UnityEngine {

public class AndroidJavaClass {
	/// <summary>Every static call made, as "class.method(arg, ...)", in order.</summary>
	public static readonly List<string> calls = new List<string>();

	readonly string className;

	public AndroidJavaClass(string className) { this.className = className; }

	public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
	public T CallStatic<T>(string methodName, params object[] args) {
		object result = Call(methodName, args);
		return result is T t ? t : default(T);
	}

	object Call(string method, object[] args) {
		calls.Add(className + "." + method + "(" + string.Join(", ", args) + ")");
		if (className == "edu.Ka") {
			if (method == "showKds") { ShowAd(args); return null; }
			if (method == "toast") { Debug.Log("[toast] " + Arg(args, 0)); return null; }
			if (method == "exit") { Application.Quit(); return null; }
		} else if (className == "edu.xiaomi.Comm") {
			if (method == "payWithSuc") { Debug.Log("[billing] payWithSuc(" + string.Join(", ", args) + "): not paid"); return null; }
		} else if (className.StartsWith("com.ralvelio.addwatchvideo.")) {
			return null;
		} else if (className == "com.cyvidex.fslbx.mi.a") {
			if (method == "b") return 1;
		}
		Debug.Log("[AndroidJavaClass] no stand-in for " + className + "." + method);
		return null;
	}

	static string Arg(object[] args, int i) { return i < args.Length && args[i] != null ? args[i].ToString() : ""; }

	// showKds(kind, id[, "object,method,argument"])
	static void ShowAd(object[] args) {
		string kind = Arg(args, 0);
		if (kind != "video") return; // interstitials and banners show nothing
		string[] callback = Arg(args, 2).Split(new[] { ',' }, 3);
		if (callback.Length < 2) return;
		string objectName = callback[0], method = callback[1], argument = callback.Length > 2 ? callback[2] : "";
		Host.Post(() => {
			GameObject target = GameObject.Find(objectName);
			if (target == null) { Debug.Log("[ads] video callback: no GameObject " + objectName); return; }
			target.SendMessage(method, argument);
		});
	}
}
}
