// Stand-in for the AdColony plug-in (rewarded videos, "V4VC"). Configure keeps the zones; a
// configured zone always has a video; ShowV4VC plays it and, on the next frame as the plug-in's
// callback would arrive, reports it watched (OnVideoFinished(true)) and rewarded (OnV4VCResult).
using System.Collections.Generic;
using UnityEngine;

public static class AdColony {
	public delegate void VideoFinishedDelegate(bool ad_was_shown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;

	// What the last Configure was told.
	public static string AppVersion { get; private set; }
	public static string AppId { get; private set; }
	public static readonly List<string> Zones = new List<string>();

	// The reward a watched video reports.
	public const string RewardName = "reward";
	public const int RewardAmount = 1;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) {
		AppVersion = appVersion;
		AppId = appId;
		Zones.Clear();
		Zones.AddRange(zoneIds);
	}

	public static bool IsV4VCAvailable(string zoneId) {
		return Zones.Contains(zoneId);
	}

	public static bool ShowV4VC(bool postPopup, string zoneId) {
		if (!IsV4VCAvailable(zoneId)) return false;
		Host.Post(() => {
			if (OnVideoFinished != null) OnVideoFinished(true);
			if (OnV4VCResult != null) OnV4VCResult(true, RewardName, RewardAmount);
		});
		return true;
	}
}
