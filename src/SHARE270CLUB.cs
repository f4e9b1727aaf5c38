/*
 * While enabled, this share panel records play with Everyplay and raises the music pitch.
 * Recording stops after about 5 s, and a button press made before or after then opens the sharing
 * modal once recording is ready. exit restores the main UI and the normal pitch.
 */
using UnityEngine;
using UnityEngine.UI;

public class SHARE270CLUB : MonoBehaviour {
	
	public GameObject everything;
	public GameObject sharebutton;

	public Text text;

	private float starttimer;

	private bool loading;
	private bool ready;

	// Use this for initialization
	void Start () {
	
		// Hides the share button where Everyplay is unsupported, except in the editor.
		if(!Everyplay.IsSupported() && !Application.isEditor){
			sharebutton.SetActive(false);
		}

	}

	void OnEnable(){
		starttimer = 0;
		ready = false;
		if(Everyplay.IsSupported())
			Everyplay.StartRecording();

		if(Music.instance != null)
			Music.instance.source.pitch = 1.17f;
	}

	public void PressButton(){
		loading = true;
	}

	public void exit(){
				everything.SetActive(true);
				gameObject.SetActive(false);
		if(Music.instance != null)
			Music.instance.source.pitch = 1f;
	}

	void Update () 
	{
		if(starttimer <= 5)
			starttimer += Time.deltaTime;
		else{
			// ready makes StopRecording run once per enable.
			if(!ready)
				Everyplay.StopRecording ();
			ready = true;
		}
		print(starttimer);

		if(ready && loading){
			loading = false;
			print("SUCCESS");
			if(Everyplay.IsSupported())
				Everyplay.ShowSharingModal();
		}

	}

	void OnDisable(){
		if(Everyplay.IsSupported())
			Everyplay.StopRecording();
	}
}
