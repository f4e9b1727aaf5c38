using UnityEngine;

public class MyAndroidUtility {

	// Non-zero when the Android side can show a rewarded video.
	public static int isVideoReady()
	{
		AndroidJavaClass ad = new AndroidJavaClass("com.cyvidex.fslbx.mi.a");
		return ad.CallStatic<int>("b");
	}
}
