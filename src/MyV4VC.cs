using UnityEngine;

public class MyV4VC : MonoBehaviour {

	public EndLevelUI endlevelui;
	public ChooseSmashy choosesmashy;

	// Initialize the AdColony Plugin
	public void Initialize() {		
		print ("Initialized AdColony");

		// Set OnVideoFinished function as the video event listener
		AdColony.OnVideoFinished += OnVideoFinished;

		// Set OnV4VCResult function to use as the listener for V4VC events
		AdColony.OnV4VCResult += OnV4VCResult;

		// Configure AdColony, identifying our app and declaring all of our
		// zones (in the order defined through the AdColony Controller).
		AdColony.Configure(
			"version:1.0,store:google",     // Arbitrary app version and the app store.
			"YOUR_ADCOLONY_APP_ID",     // AdColony app id.
			new string[] {"YOUR_ADCOLONY_ZONE_ID_1", "YOUR_ADCOLONY_ZONE_ID_2"}	// All V4VC zone IDs used in the app.
		);
	}

	// Gets the zone ID for the given zone index
	public static string getZoneID(int zone) {
		if (zone == 0)
			return "YOUR_ADCOLONY_ZONE_ID_1";
		else if (zone == 1)
			return "YOUR_ADCOLONY_ZONE_ID_2";

		return System.String.Empty;
	}

	// Show a V4VC Ad in given zone
	// postPopup: should AdColony show a dialog after the ad or not
	public bool PlayV4VCAd(string zoneID, bool prePopup, bool postPopup) {

		if(AdColony.IsV4VCAvailable(zoneID)) {
			Debug.Log("Play AdColony V4VC Ad");
			Time.timeScale = 0;
			AdColony.ShowV4VC(postPopup, zoneID);
			return true;
			}

		return false;

		}
	
	// This method will be called when an ad or video advertisement finishes playing
	void OnVideoFinished(bool ad_was_shown) {
		Debug.Log("On Video Finished");
		Time.timeScale = 1;
		if(ad_was_shown) {
			if(EndLevelUI.instance != null) {
				EndLevelUI.instance.ShowResultAdColony();
				}
			else if ( ChooseSmashy.instance != null ) {
				ChooseSmashy.instance.ShowResultAdColony();
				}
			}

		}

	void videofinish() {
		SendMessage("ShowResultAdColony");
		}

	// This method will be called when a V4VC video ad has finished and reports whether the reward was granted
	void OnV4VCResult(bool success, string name, int amount) {
		if(success) {
			Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
			}
		else {
			Debug.LogWarning("V4VC FAILED!");
			}
		}
	}
