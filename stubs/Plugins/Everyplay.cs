// Stand-in for the Everyplay plug-in (gameplay recording and sharing). Recording is supported; it
// keeps in public static state whether it is recording, the metadata of the current recording
// and how many times the sharing window was opened.
using System.Collections.Generic;

public static class Everyplay {
	static bool recording;

	// Metadata set for the current recording (a new recording starts with none).
	public static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();
	public static int SharingModalsShown;

	public static bool IsSupported() {
		return true;
	}

	public static bool IsRecording() {
		return recording;
	}

	public static void StartRecording() {
		recording = true;
		Metadata.Clear();
	}

	public static void StopRecording() {
		recording = false;
	}

	public static void SetMetadata(string key, object value) {
		Metadata[key] = value;
	}

	public static void ShowSharingModal() {
		SharingModalsShown++;
	}
}
