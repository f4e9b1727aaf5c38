/*
 * A timed switch: a ball entering its trigger sends SwitchPressed to the receiver and every extra,
 * turns the button green and starts a timer of unlockTime. After three quarters of that time it
 * flashes and sends SwitchWarning about every 0.1 s, and at the end it sends SwitchDone and
 * returns to red. Each target object must carry an ISwitch component.
 */
using UnityEngine;
using System.Collections;

public class PressSwitch : MonoBehaviour {

	public GameObject switchReceiverObject; // drag and drop switch object here
	public GameObject[] extras;
	public float unlockTime;
	public Material buttonGreen;
	public AudioClip press;

	private MeshRenderer meshRenderer;
	private Material buttonRed;
	[HideInInspector]
	public bool switchActive=false;
	/// <summary>
	/// When true, a hit while active only restarts the timer; when false, each hit sends another
	/// SwitchPressed, which a counting receiver such as MultiSwitchBlock adds up.
	/// </summary>
	public bool blockSwitchSignalIfAlreadyOn = true;
	
	void Start ()
	{
		meshRenderer = transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		// Keeps the child's starting material as the red state, for later restores and
		// comparisons.
		buttonRed = transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material;
	}

	
	public void SwitchInactive()
	{
		GetComponent<Animation>().Play("switchactive");
		meshRenderer.material = buttonRed;
		switchActive = false;
		
		ISwitch switchOp = (ISwitch)switchReceiverObject.GetComponent(typeof(ISwitch)); // get the script component that must be attached to the 
		switchOp.SwitchDone();
		for(int i = 0; i < extras.Length; i ++){
			ISwitch s = (ISwitch)extras[i].GetComponent(typeof(ISwitch));
			s.SwitchDone();
		}
		// receiver object
		
		
		
		
	}

	

	void OnTriggerEnter2D(Collider2D other)
	{
		print ("hit");
		if(other.gameObject.GetComponent<Ball>())
		{
			print("off");
		
			if (!switchActive || !blockSwitchSignalIfAlreadyOn)
			{
				ISwitch switchOp = (ISwitch)switchReceiverObject.GetComponent(typeof(ISwitch)); // get the script component that must be attached to the 
				switchOp.SwitchPressed();
				// receiver object
				for(int i = 0; i < extras.Length; i ++){
					ISwitch s = (ISwitch)extras[i].GetComponent(typeof(ISwitch));
					s.SwitchPressed();
				}
				switchActive = true;
				AudioManager.instance.playSound(press);
			}
			
			Debug.Log("Switch pressed!");
			GetComponent<Animation>().Play("pressswitch");
			// Stopping and restarting by name replaces the running timer, so a re-hit measures the
			// active time from zero again.
			StopCoroutine("SwitchTimer");
			StartCoroutine("SwitchTimer", unlockTime);
			meshRenderer.material = buttonGreen;
		}
	}
	
	
	IEnumerator SwitchTimer(float time)
	{
		bool repeat = true;
		float timer = 0;
		float flashFrequency = 0.1f;
		float timeSinceLastFlash = flashFrequency;
		
		while (repeat)
		{
			timer += Time.deltaTime;
			
			timeSinceLastFlash += Time.deltaTime;
			
			// With an unlockTime of 4, flashing starts after 3 s and toggles color and sends
			// warnings about every 0.1 s until 4 s.
			if (timer > time/4*3 && timeSinceLastFlash >= flashFrequency){
				timeSinceLastFlash = 0f;
				SwitchColor();
				
				ISwitch switchOp = (ISwitch)switchReceiverObject.GetComponent(typeof(ISwitch)); // get the script component that must be attached to the 
				switchOp.SwitchWarning();
				for(int i = 0; i < extras.Length; i ++){
					ISwitch s = (ISwitch)extras[i].GetComponent(typeof(ISwitch));
					s.SwitchWarning();
				}
			}
				
			
			
			if (timer > time)
			{
				repeat = false;
			}
			yield return null;
		}
		
		SwitchInactive();
		
		
		
		
	}
	
	
	void SwitchColor()
	{
		// Toggles between the two materials by comparing references.
		if (meshRenderer.material == buttonRed)
		{
			meshRenderer.material = buttonGreen;
		} else {
			meshRenderer.material = buttonRed;
		}
		
		
		
	}
}
