/*
 * A touch-driven paddle: the first touch in the lower middle zone launches the ball downward and
 * starts line spawning. After that the paddle follows the touch's x position, and each ball hit
 * triggers a combo, activates the ball and triples its speed.
 */
using UnityEngine;

public class PaddleControl : MonoBehaviour {
	
	Vector3 v3;
	bool start;
	private Rigidbody2D ball;
	public Ball b;
	private Animation anim;
	private Rigidbody2D rigid;

	// Use this for initialization
	void Start () {
		findSteve();
		b = ball.GetComponent<Ball>();
		anim = GetComponent<Animation>();
		rigid = GetComponent<Rigidbody2D>();
		transform.position = new Vector3(0, -5.25f, 0);
	}

	/// <summary>
	/// Picks the first Ball that also has a SmashyBreakout component, and Start relies on one being
	/// found.
	/// </summary>
	void findSteve() {
		Ball[] a = GameObject.FindObjectsOfType<Ball>();
		for(int i = 0; i < a.Length; i++){
			if(a[i].gameObject.GetComponent<SmashyBreakout>() != null){
				print("hoi");
				ball = a[i].GetComponent<Rigidbody2D>();
				break;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(LevelManager.instance.active && !GUIManager.smashymenu && Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,12));
				if(!start) {
					// The launch zone is x between -2 and 2 and below y = 0 in world space.
					if(v3.x >-2 && v3.x < 2 && v3.y < 0){
						start = true;
						LineSpawn.instance.start();
						ball.gravityScale = 0.1f;
						ball.velocity = new Vector2(0,-10);
					}
					
				}
			}
			// A z of 12 is the depth from the camera used to convert the screen point.
			v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,12));
		}
		// v3 keeps its last value across frames, so the paddle holds still without a touch, and
		// only points below y = 0 move it.
		if(v3.y < 0){
			transform.position = new Vector3(v3.x, transform.position.y,0);
		 }
		
	}
	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.CompareTag("circle") || other.gameObject.CompareTag("ballcollider")) {
				anim.Play();
				AudioManager.instance.playSound(21);
				GameplayManager.instance.combo(b);
				b.activate();
				// A speed of 4 becomes 12.
				b.rigid.velocity *= 3;
			
		}
	}
}
