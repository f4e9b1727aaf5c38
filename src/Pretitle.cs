/*
 * Startup scene that loads saved game data, then on iPhone opens the title scene after 2 seconds.
 * On other platforms it sets and saves a GameManager flag when the device model contains "nexus"
 * and opens the title scene at once.
 */
using UnityEngine;

public class Pretitle : MonoBehaviour {


	private float iOSWAITTIME = 2;
	// Use this for initialization
	void Start () {
	
        Debug.Log("====>Pretitle.Start===="+name);
		GameManager.Load();
        if(Application.platform == RuntimePlatform.IPhonePlayer){
            Invoke("loadIOS", iOSWAITTIME);
            return;
        }
        if(SystemInfo.deviceModel.ToLower().Contains("nexus")){
          print("BRAMEVAN " + SystemInfo.deviceModel);
          GameManager.fucked = true;
          GameManager.Save();
        }
		Application.LoadLevel("title");
	}

    private void loadIOS(){
      Application.LoadLevel("title");
    }
}
