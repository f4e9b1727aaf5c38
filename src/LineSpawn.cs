/*
 * Turns one finger drag that starts at or below a dotted line into a trampoline, with sound and
 * particles following the finger. Update converts the touch to a world point in v3 and then calls
 * touchDown on press, touchOn on move and touchUp on release, so touchDown must run first to set
 * linestart and create currentTram. touchOn stretches, thickens and rotates the trampoline between
 * linestart and lineend. At maxLength it jiggles, and breakTram snaps it 0.3 seconds later if it
 * is still too long. On release a short line is destroyed; otherwise the previous trampoline is
 * snapped and start launches the first ball(s).
 */
using UnityEngine;
using System.Collections;

public class LineSpawn : MonoBehaviour    {
	/// <summary>
	/// Assigned in Awake. LineSpawnAlt reads it to reach firstball and breakout.
	/// </summary>
	public static LineSpawn instance;

	public GameObject trampoline;

	public ParticleSystem particle;

	private AudioSource source;

	private GameObject currentLine;

	public float slow;

	private LineRenderer currentLineRenderer;
	
	//----------------
	//variables
	//----------------
	[HideInInspector]
	public GameObject currentTram;
	
	[HideInInspector]
	public Trampoline tramComponent;
	
	private Transform fire;
	
	[HideInInspector]
	public Vector2 linestart;
	
	[HideInInspector]
	public Vector2 lineend;

	/// <summary>
	/// Compared against the trampoline's x scale, which is 0.7 per world unit of line. The limit is
	/// therefore hit at a line of about 5.43 units.
	/// </summary>
	public static float maxLength=3.8f;
	public Transform dottedline;
	[HideInInspector]
	public Ball firstball;
	
	[HideInInspector]
	public Ball[] firstballz;
	
	[HideInInspector]
	public bool breakout;
	/// <summary>
	/// Either +1 or -1. It is the sign given to the sweet spot's y scale, -1 while the line points
	/// leftwards. touchDown resets it to 1.
	/// </summary>
	int negative;
	
	public LineRenderer LR;
	
	//----------------
	//initialize components
	//----------------
	void Awake(){
		instance = this;
		source = GetComponent<AudioSource>();
		// With settings[1] off the AudioSource is disabled, so the Play and volume calls below
		// make no sound.
		if(!GameManager.settings[1]){
			source.enabled = false;
		}
	}
	
	//----------------
	//Input checking
	//----------------
	void Update (){
		// Touches are handled only while the level is active and breakout is false. LineSpawnAlt's
		// Start sets breakout, which leaves input to that class.
		if(LevelManager.instance.active){
			if(Input.touchCount>0 && !breakout){
				//if a new user touch occurs...
				if(Input.GetTouch(0).phase == TouchPhase.Began && GameplayManager.instance.trampolinesLeft>0){
					v3 = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));
					if(v3.y<=dottedline.position.y){
						touchDown();
					}
				}
				
				//if the user's finger continues...
				if(Input.GetTouch(0).phase==TouchPhase.Moved){
					v3 = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));
					touchOn();
				}
				
				//if the user's finger is lifted up...
				else if(Input.GetTouch(0).phase==TouchPhase.Ended){
					touchUp();
				}
			}
		}else{
			// While the level is inactive, a drag still in progress is ended once: the current
			// trampoline snaps and emission and sound stop, and the emission check keeps this from
			// repeating.
			if(particle.enableEmission){
			if(tramComponent != null){
				tramComponent.snapkill();
			}
			particle.enableEmission=false;
			source.volume = 0;
			source.Stop();
			} 
		}
	}
	Vector3 v3;
	
	Vector3 lastFramePos = Vector3.zero;
	
	//respond to physical (touch) input
	float timeDamper;
	public bool pushed;
	
	/// <summary>
	/// Set when the start point was pushed to a side wall, so that the end point is not also
	/// snapped to a wall.
	/// </summary>
	bool snapped;
	void Start(){
		lastFramePos = Vector3.zero;
		timeDamper = 0;
		MonoBehaviour.print("line spawn created");
	}
	
	//---------------
	//Called when user's finger first touches the screen
	//---------------
	private void touchDown() {
		// Playback starts at volume 0; touchOn raises the volume once the finger moves.
		source.Play();
		
		//record position
		linestart = v3;
		lineend = v3;
		
		snapped = false;
		negative = 1;
		//snap if the end of the line if it lines up with a corner
		if(v3.x > 2.9f) {
			linestart = new Vector2(3.6f,linestart.y);
			snapped = true;
		}
		if(v3.x<-2.9f) {
			linestart = new Vector2(-3.6f,linestart.y);
			snapped = true;
		}
		source.volume = 0;
		
		//create middle piece, and position it properly
		Vector3 middle = Vector3.Lerp(linestart, lineend, 0.5f);
		float angle = Mathf.Atan2(lineend.y - linestart.y, lineend.x - linestart.x);		
		
		//emit particle
		particle.transform.position = v3;
		particle.enableEmission=true;
		
		//create the trampoline
		oldTramComponent = tramComponent;
		// The spawn position is temporary; the touchOn call below moves it to the line's midpoint
		// straight away.
		currentTram = Instantiate (trampoline, new Vector3 (0, -3, 0), Quaternion.identity) as GameObject;
		tramComponent = currentTram.GetComponent<Trampoline> ();
		timeDamper = 2f;
		// Sizes the new trampoline right away from a zero-length line. The scale guard in touchOn
		// covers the zero x scale.
		touchOn();
	}
	Trampoline oldTramComponent;
	
	private void touchOn() {
		//--------------------
		//Update the size of the trampoline relative to the touch position
		//--------------------
		
		//compute length of current line
		float length = Vector3.Distance(linestart,v3);
		
		//update the line data
		lineend = v3;
		
		particle.transform.position = v3;
		
		// Clamps the end point to the dotted line's height so the trampoline never reaches above
		// it.
		if(lineend.y>dottedline.position.y){
			lineend = new Vector2(lineend.x,dottedline.position.y);
		}
		
		//SNAP
		if(!snapped){
			if(v3.x > 2.9f) {
				lineend = new Vector2(3.6f,lineend.y);
			}
			if(v3.x<-2.9f) {
				lineend = new Vector2(-3.6f,lineend.y);
			}
		}
		
		//update middle piece
		Vector3 middle = Vector3.Lerp(linestart, lineend, 0.5f);
		float angle = Mathf.Atan2(lineend.y - linestart.y, lineend.x - linestart.x);	
		
		length = Vector3.Distance(linestart,lineend);
		
		source.volume = 1;
		// Pitch rises with length: 0.5 at zero length and 1.5 at 3.8 units.
		source.pitch = 0.5f+(length/LineSpawn.maxLength);
		
		if(currentTram != null){
			// Length 4 gives x scale 2.8.
			currentTram.transform.localScale = new Vector3(length*0.7f,1,1);
			// Thickness is 10/(L²/2+1), clamped to the range 0.7 to 1.3. L = 2 gives 3.33, clamped
			// to 1.3; L = 4 gives 1.11; L = 6 gives 0.53, raised to 0.7. Shorter lines are
			// thicker.
			currentTram.transform.GetChild(0).localScale = new Vector3(1,Mathf.Max(Mathf.Min(1.3f,10/(length*length/2+1)),.7f),1);
			currentTram.transform.position = middle;
			currentTram.transform.rotation = Quaternion.Euler(0,0, angle * Mathf.Rad2Deg);
	
			// Edge line width follows thickness: 1.3 gives 0.64 and 0.7 gives 0.16.
			tramComponent.left.LineWidth = ((currentTram.transform.GetChild (0).localScale.y * 0.8f) - 0.4f);
			tramComponent.right.LineWidth = ((currentTram.transform.GetChild (0).localScale.y * 0.8f) - 0.4f);
			
			float angleLine = currentTram.transform.rotation.eulerAngles.z % 360;
			
			if (currentTram.transform.localScale.x != 0) {
				// Undoes the parent's stretch beyond 1, so parent x 2.8 gives 1/2.8 here, and
				// undoes the thickness in y with sign negative. The zero check avoids dividing by
				// zero on a zero-length line.
				tramComponent.sweetspot.transform.localScale = new Vector3(Mathf.Min(1, currentTram.transform.localScale.x) / currentTram.transform.localScale.x, ((float)negative) / Mathf.Abs(currentTram.transform.GetChild(0).localScale.y), 1);
			}
			// A line pointing leftwards (between 90 and 270 degrees) makes the trampoline upside
			// down. The sweet spot's two children are flipped in y only when the sign changes.
			if (angleLine > 90 && angleLine < 270) {
				if (negative != -1) {
					negative = -1;
					Vector3 v = tramComponent.sweetspot.transform.GetChild(0).localScale;
					Vector3 w = tramComponent.sweetspot.transform.GetChild(1).localScale;
					tramComponent.sweetspot.transform.GetChild(0).localScale = new Vector3(v.x, Mathf.Abs(v.y) * negative, v.z);
					tramComponent.sweetspot.transform.GetChild(1).localScale = new Vector3(w.x, Mathf.Abs(w.y) * negative, w.z);
				}
			} else {
				if (negative != 1) {
					negative = 1;
					Vector3 v = tramComponent.sweetspot.transform.GetChild(0).localScale;
					Vector3 w = tramComponent.sweetspot.transform.GetChild(1).localScale;
					tramComponent.sweetspot.transform.GetChild(0).localScale = new Vector3(v.x, Mathf.Abs(v.y) * negative, v.z);
					tramComponent.sweetspot.transform.GetChild(1).localScale = new Vector3(w.x, Mathf.Abs(w.y) * negative, w.z);
				}
			}
			
			tramComponent.linestart = linestart;
			tramComponent.lineend = lineend;
			
			// IsInvoking keeps breakTram from being queued again on every frame while the line
			// stays at full stretch.
			if(currentTram.transform.localScale.x>=maxLength ){
				if(!IsInvoking()){
					source.volume = 1;
					tramComponent.anim.Play("trampolinejiggle");
					Invoke ("breakTram", 0.3f);
				}
			}
		} else {
			particle.enableEmission=false;
			source.volume = 0;
			source.Stop();
		}
	}
	
	/// <summary>
	/// Runs 0.3 seconds after the jiggle starts. If the trampoline is still strictly longer than
	/// maxLength it snaps, bursts particles and is dropped. Otherwise the jiggle falls back to
	/// idle.
	/// </summary>
	void breakTram(){
		source.volume = 0;
		source.Stop();
		particle.enableEmission=false;
		if(currentTram != null && currentTram.transform.localScale.x>maxLength){
		tramComponent.snapkill();
		ParticleManager.instance.normalCollide(currentTram.transform.position);
		
		currentTram=null;
		}else{
			if(tramComponent != null && tramComponent.anim.IsPlaying("trampolinejiggle")){
				tramComponent.anim.Play("trampolineIdle");
			}
		}
	}
	
	//---------------
	//when release finger
	//---------------
	void touchUp(){
		Time.timeScale = 1;
		// The raw release point is used here, without the clamp or wall snap applied in touchOn.
		lineend = v3;
		particle.enableEmission=false;
		source.volume = 0;
		source.Stop();
		//check if too small to be an input
		float length = Vector3.Distance(linestart,lineend);
		// Lines shorter than 0.7 world units, or with an x scale below 0.1, are discarded.
		if(length<0.7f || (currentTram != null && currentTram.transform.localScale.x<0.1f)){
			Destroy (currentTram);
			
		}else if(currentTram != null){		
			// A trampoline released at full stretch is fixed to x scale maxLength, thickness 1,
			// line width 0.3 and blue edges. In this branch the previous trampoline is not
			// snapped.
			if(currentTram != null && currentTram.transform.localScale.x>=maxLength){
				tramComponent.anim.Play("trampolineIdle");
				tramComponent.transform.localScale = new Vector3(maxLength,1,1);
				tramComponent.left.GetComponent<Renderer>().material.SetColor("_Color",new Color(0,0,1));
				tramComponent.right.GetComponent<Renderer>().material.SetColor("_Color",new Color(0,0,1));
				
				currentTram.transform.GetChild(0).localScale = new Vector3(1,1,1);
				tramComponent.left.LineWidth = 0.3f;
				tramComponent.right.LineWidth = 0.3f;
				tramComponent.sweetspot.transform.localScale
					= new Vector3(tramComponent.sweetspot.transform.localScale.x, 1, 1);
				if(tramComponent != null){
					tramComponent.timerKill();
					start();
				}
			}else{
				
				
			// An accepted trampoline replaces the previous one, which is snapped.
			if(oldTramComponent != null){
			oldTramComponent.snapkill();
			}
			
			
			
			
			//let the trampoline be autonomous
			if(tramComponent != null){
				tramComponent.timerKill();
				start ();
			}
			}
		}
		// Dropping the reference stops later move events from resizing the released trampoline.
		currentTram = null;//release reference
	}
	
	/// <summary>
	/// Acts only before LevelManager reports the level started, and only when firstball is set.
	/// Every ball in firstballz is launched if that array is set, otherwise just firstball. Play
	/// then starts, the GUI fades out and recording begins.
	/// </summary>
	public void start(){
		//start
		if(!LevelManager.instance.start){
		if(firstball!=null){
		
		if(firstballz != null) {
			for(int i=0;i<firstballz.Length;i++){
				firstballz[i].firstBall();
			
			}
		} else {
			firstball.firstBall();
			
		}
		GameplayManager.instance.startplay();
		
		GUIManager.instance.fadeOutAndDie();
		Everyplay.StartRecording();
		}
		}
		
	}
	
	public void MULTANGLE(Vector3[] pts) {
	}
	
	/// <summary>
	/// Pulses LR's width: 0, 0.05 and 0.1 at 0.05 second steps, a 0.1 second hold, then 0.15, 0.1
	/// and 0.05, ending at zero.
	/// </summary>
	IEnumerator MULTANGLECOROUTINE() {
		for (int i = 0; i < 3; i++) {
			LR.SetWidth(i/20f, i/20f);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		for (int i = 3; i > 0; i--) {
			LR.SetWidth(i/20f, i/20f);
			yield return new WaitForSeconds(0.05f);
		}
		
		LR.SetWidth(0, 0);
	}
}
