/*
 * Drives the player ball. Awake registers it as the static instance and caches its 2D body,
 * gravity and aim setting; firstBall later restores these to launch play. Each LateUpdate switches
 * the wall collider's layer by vertical direction, damps fast falls, raises gravity over time and
 * steers the cube when aiming. Triggers and collisions are routed by tag to coin pickup, brick
 * slowdown, death handling, squash animation, metal jitter, dampers, bumpers and boosts, while
 * combo state lives in shared statics.
 */
using UnityEngine;
using System.Collections;


public class Ball : MonoBehaviour
{
    private const bool HORIZONTAL_DEATH_STYLE = true; //When the Death zone is hit, the ball/smashy goes horizontal and floats.

	//references
	public static Ball instance;//optimization
	[HideInInspector] public Rigidbody2D rigid; //optimization because rigidbody component is retrieved a lot :l
	
	public float bounceCoefficient = 1f;//bounce the ball faster.
	[HideInInspector] public static int combocount; // the combo count i told you :3
	[HideInInspector] public static bool runningcombo; //when the combo counter is still running.
	[HideInInspector] public bool gotOne; // did we hit the courtyard?
    [HideInInspector] public CircleCollider2D myCollider; // The ball's collider

	//trouble trousers collider
	public GameObject wallcollider;//this is to make trampoline functionality work properly w/ block breaker

	//cube spin/smash
	public Rigidbody cube;
	[HideInInspector] public int special = 0;

	//this clamps the gravity after the ball is in the air for some time
	public float fallClamp;
	/// <summary>
	/// Speed a brick bounce is reset to when the ball hits a solid brick at speed 5 or less.
	/// </summary>
	private float minBounce = 3f;
	
	//for the big ball brick
	public bool aim;
	/// <summary>
	/// Holds the Inspector aim value; aim stays false until firstBall copies this back, so the cube
	/// does not steer before launch.
	/// </summary>
	private bool realAim;
	public bool notASmashy;

	//for pinball super dude
	public bool shoot;
	
	//sound FX
	public AudioClip jumpFX;
	public AudioClip dieFX;
	[HideInInspector] public bool lavaImmune;

	//for shooting super
	[HideInInspector] public SmashyTouchEvent touch_event;

	//stuff
	[HideInInspector] public ParticleSystem power;
	private bool flameset = false;
	/// <summary>
	/// Gravity scale captured in Awake (or in Start, from a body on the root); LateUpdate keeps
	/// raising the live value, and firstBall and resetGravity put this value back.
	/// </summary>
	private float gravity;
    private int layer1, layer2;
	private bool firstball;
    [HideInInspector] public IAbility ability;//the item

	void Awake()
	{
		// Each Awake overwrites the static, so the most recently woken ball becomes Ball.instance.
		instance = this;
		realAim = aim;
		aim = false;
		
		rigid = GetComponent<Rigidbody2D>();
        myCollider = GetComponent<CircleCollider2D>();

		// The body may live higher in the hierarchy; Start then falls back to the root's
		// Rigidbody2D and takes its gravity.
		if(rigid != null)
		{
			gravity = rigid.gravityScale;
		}
	}
	
	/// <summary>
	/// sets up the ball ready to start the game.
	/// </summary>
	// Use this for initialization
	void Start () 
	{
        layer1 = LayerMask.NameToLayer("trampolineTHRU");
        layer2 = LayerMask.NameToLayer("wallcollide");
		ability = (IAbility)gameObject.GetComponent(typeof(IAbility));

		if(shoot == true)
		{
			// touch_event exists only when shoot is set, and activate uses it only in that same
			// case.
			touch_event = gameObject.AddComponent<SmashyTouchEvent>();
		}

		if(rigid == null)
		{
			rigid = transform.root.GetComponent<Rigidbody2D>();
			gravity = rigid.gravityScale;
		}
	}
	
	void LateUpdate()
	{
        // Rising puts the wall collider on trampolineTHRU and falling puts it on wallcollide, so
        // its collisions follow the ball's vertical direction.
        if (rigid.velocity.y > 0) {
            wallcollider.layer = layer1;
        } else {
            wallcollider.layer = layer2;

            // A fall faster than fallClamp loses 10% of the whole velocity each frame, e.g. -20
            // then -18 then -16.2, until it is inside the clamp.
            if(rigid.velocity.y < -fallClamp) {
                rigid.velocity *= 0.9f;//reduce the downwards force X_X
            }
        }

		//increase the gravity over time.
		if(rigid.gravityScale > 0)
			rigid.gravityScale += Time.deltaTime / 12;
		
		if( aim == true )
		{
			// Turns the velocity into degrees and adds 90 for the arrow, so moving straight up (90
			// degrees) gives 180.
			float angle = (Mathf.Atan2 (rigid.velocity.y, rigid.velocity.x) * 180/Mathf.PI) + 90; //add 90 to align with where the arrow is pointing
			
			// Each frame moves the cube 20% of the way toward that angle, so it turns gradually,
			// and then adds a 5 degree spin about Y.
			cube.transform.localRotation = Quaternion.Lerp (cube.transform.localRotation, 
			                                                Quaternion.Euler( new Vector3 (0, 0, angle)), 
			                                                0.2f);//just a tiny bit so the cube gets the hint.
			cube.transform.Rotate(new Vector3(0,5,0));
		}
	}

	/// <summary>
	/// Spins the cube. It looks better than the simple rotation above. :D
	/// </summary>
	public void spinCube()
	{
		// Random spin is only applied when not aiming, since aiming drives the rotation in
		// LateUpdate; at speed 10 the spin strength falls between 5 and 10.
		if( aim == false )
		{
			cube.angularVelocity = Random.onUnitSphere * Random.Range(rigid.velocity.magnitude / 2, rigid.velocity.magnitude); //randomly spin
		}
	}

	/// <summary>
	/// Does nothing without an ability; a shooting ball spawns through its touch event before the
	/// ability is activated.
	/// </summary>
	public void activate()
	{
		if(ability != null) 
		{
			if(shoot == true)
			{
				touch_event.spawn();
			}

			ability.Activate();
		}
	}

	/// <summary>
	/// Ends the super power after its time is up!
	/// </summary>
	public void superEnd()
	{
        // Acts only once powerBall has created the power particles: it bursts 25 particles from
        // the first child and stops emission, which lets powerBall's second branch restart it.
        if (ability != null && power != null)
        {
		    TrailRenderer trail = GetComponentInChildren<TrailRenderer>();
		
		    if(trail != null)
		    {
			    trail.enabled = false;
		    }
		
		    power.transform.GetChild (0).GetComponent<ParticleSystem> ().Emit (25);
		    power.enableEmission = false;
        }
	}
	
	/// <summary>
	/// Keeps the combo count and updates the score!
	/// </summary>
	public void comboCount(Vector3 pos) 
	{
		// combocount is static and shared by all balls; nothing in this class resets it.
		combocount++;//increment our combo counter.
		runningcombo = true;//yep the combo is running.
		GameplayManager.instance.addComboScore(combocount, pos);//finally pass it to the gameplay manager!
	}

	/// <summary>
	/// For breakout mode. Changes the ball's velocity when it hits a brick
	/// </summary>
	/// <param name="brick">Brick.</param>
	/// <param name="bounce">If set to <c>true</c> bounce.</param>
	public void collideBrick(GameObject brick, bool bounce)
	{
		// Above speed 5 the ball is slowed. A near-vertical hit from above keeps 70%, so speed 10
		// becomes 7; any other hit keeps 95%.
		if(rigid.velocity.magnitude > 5) 
			{
				//if the ball is moving fast enough to break the brick slow it down a bit
				if(transform.position.y > brick.transform.position.y) 
				{
					//if the ball is hitting the top of the brick not the bottom then increase the slow down factor to prevent infinite bounces
					if(Mathf.Abs(rigid.velocity.x) < 0.2f) 
					{
						rigid.velocity *= 0.7f;
					}
					else 
					{
						rigid.velocity *= 0.95f;
					}
				}
				else 
				{
					rigid.velocity *= 0.95f;
				}
			} 
		else if(bounce)
		{
            // At speed 5 or less on a solid brick, the direction is kept and the speed is set to
            // minBounce, 3. Trigger bricks pass bounce false and leave the speed unchanged.
            rigid.velocity = rigid.velocity.normalized * minBounce;
		}
	}
	
	/// <summary>
	/// Ball collides with other gameobject
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("coin")) 
		{//coins are triggers :3 no bouncy
			AudioManager.instance.playSound(12);
			Shake.instance.shake(0.5f,1);
			ParticleManager.instance.breakCoin(other.transform.position);
			Destroy(other.gameObject);
            GUIManager.instance.addCoin();
		}

		// Skipped once the body is kinematic, so a ball already frozen by delayDeath cannot die
		// twice.
		if(other.gameObject.CompareTag ("death") && rigid.isKinematic == false) 
		{//ball is destroyed if it hits a gizmo trigger 
			// With the SmashyTwo ability, only the last remaining ball can die here.
			if( ability.GetType() != typeof(SmashyTwo) || LevelManager.instance.balls <= 1 )
			{
				// A death object on the brick layer counts as lava and goes through the delayed
				// death, unless lavaImmune is set.
				if(other.gameObject.layer == LayerMask.NameToLayer("brick"))
				{
					if (lavaImmune == false)
					{
						AudioManager.instance.playSound(10);
						SmashyBunny.achievement = false;
						StartCoroutine(delayDeath(other.transform));
					}
				}
				else
				{
					// Egg and CactusBrick objects skip the sound, shake and ball loss, but they
					// are still destroyed below.
					if(GetComponent<Egg>() == null && GetComponent<CactusBrick>() == null)
					{
						if(ability.GetType() == typeof(SmashyBreakout))
						{
							SmashyBreakout breakout = (SmashyBreakout)ability;
							AudioManager.instance.playSound(breakout.deathFX[Random.Range(0, breakout.deathFX.Length)]);
						}
						else if(ability.GetType() == typeof(SmashyDunky))
						{
							SmashyDunky dunky = (SmashyDunky)ability;
							if(dunky.deathFX.Length > 0)
							{
								AudioManager.instance.playSound(dunky.deathFX[Random.Range(0, dunky.deathFX.Length)]);
							}
						}
						else
						{
							AudioManager.instance.playSound (dieFX);
						}
						
						Shake.instance.shake (2, 2);
						
						//call the level manager
						LevelManager.instance.loseBall();
					}
					
					//make the ball vanish!
					Destroy(gameObject);
					// Destroy takes effect at the end of the frame, so this line still runs; it
					// sets the flag true unless this is a CactusBrick.
					SmashyBunny.achievement = GetComponent<CactusBrick>() == null ? true : false;
				}
			}//here ends the check to see if Smashy is two

		}
		else if(other.gameObject.CompareTag("brick")) 
		{//if the ball hits a brick make the world shake and destroy it
            // Trigger bricks only slow the ball; they never reset its speed.
            collideBrick(other.gameObject, false);
        }
    }

    /// <summary>
    /// Freezes the ball onto the lava brick, recolours it, plays a sizzle, waits half a second,
    /// then removes it or loses a ball.
    /// </summary>
    private IEnumerator delayDeath(Transform b)
    {
        // root is read before reparenting, because afterwards transform.root would be the brick's
        // hierarchy.
        Transform root = transform.root;
        transform.parent = b;

        rigid.velocity = Vector2.zero;
        // Making the body kinematic also makes the death trigger check above ignore this ball.
        rigid.isKinematic = true;
        rigid.constraints = RigidbodyConstraints2D.FreezeAll;

        cube.isKinematic = true;

        if (ability.GetType() == typeof(SmashyTwo))
        {
            SmashyTwo smashyTwo = (SmashyTwo)ability;
            smashyTwo.spring.enabled = false;
        }

        // Every material slot on every mesh is replaced with ParticleManager's mats[8], keeping
        // the slot count.
        var renderers = transform.GetComponentsInChildren<MeshRenderer>();

        if (renderers.Length > 0)
            for (int i = 0; i < renderers.Length; i++)
            {
                int len = renderers[i].materials.Length;
                Material[] mats = new Material[len];
                for (int k = 0; k < len; k++)
                    mats[k] = ParticleManager.instance.mats[8];

                renderers[i].materials = mats;
            }

        var skinnedRenderers = root.GetComponentsInChildren<SkinnedMeshRenderer>();

        print (transform.root.name);
        print (skinnedRenderers.Length);
        if (skinnedRenderers.Length > 0)
            for (int i = 0; i < skinnedRenderers.Length; i++)
            {
                int len = skinnedRenderers[i].materials.Length;
                Material[] mats = new Material[len];
                for (int k = 0; k < len; k++)
                    mats[k] = ParticleManager.instance.mats[8];

                skinnedRenderers[i].materials = mats;
            }

        Instantiate(Resources.Load("LavaSizzle"), transform.position, Quaternion.identity);

        // WaitForSeconds uses scaled time, so slow motion stretches this pause.
        yield return new WaitForSeconds(0.5f);

        AudioManager.instance.playSound(dieFX);

        // An egg lowers the bunny count and vanishes after 1 s, and a CactusBrick just vanishes;
        // any other ball costs a life.
        if(GetComponent<Egg>() != null ) 
        {
            SmashyBunny.bunnies--;
            Destroy(gameObject, 1);
        }
        else if(GetComponent<CactusBrick>() != null)
        {
            Destroy(gameObject, 1);
        }
        else LevelManager.instance.loseBall();
    }
	
	/// <summary>
	/// Ball collides with a block
	/// </summary>
	/// <param name="other">Other.</param>
	void OnCollisionEnter2D(Collision2D other) 
	{
		if (cube != null) 
		{
			spinCube ();
		}

		if( other.gameObject.CompareTag ("brick") )
		{
            // Solid bricks pass bounce true, so slow hits are reset to minBounce.
            collideBrick(other.gameObject, true);
		}
		else if( other.gameObject.CompareTag("death") )
		{//if the ball hits a death brick kill it and stop the trampolines
			if(other.gameObject.layer == LayerMask.NameToLayer("brick"))
			{
				if (lavaImmune == false)
				{
					AudioManager.instance.playSound(10);
					StartCoroutine(delayDeath(other.transform));
				}
			}
			else if(GameplayManager.instance.trampolinesLeft == 0 && GetComponent<Egg>() == null && GetComponent<CactusBrick>() == null) 
			{
				// With no trampolines left, the ball is lost and a death sound plays, chosen at
				// random for the Breakout and Dunky abilities.
				LevelManager.instance.loseBall();

                if(ability.GetType() == typeof(SmashyBreakout))
                {
                    SmashyBreakout breakout = (SmashyBreakout)ability;
                    AudioManager.instance.playSound(breakout.deathFX[Random.Range(0,breakout.deathFX.Length)]);
                }
                else if(ability.GetType() == typeof(SmashyDunky))
                {
                    SmashyDunky dunky = (SmashyDunky)ability;
                    if(dunky.deathFX.Length > 0)
                        AudioManager.instance.playSound(dunky.deathFX[Random.Range(0,dunky.deathFX.Length)]);
                }
                else AudioManager.instance.playSound(dieFX);
			}
			else if(GetComponent<Egg>() == null && GetComponent<CactusBrick>() == null) 
			{
				// While trampolines remain, the hit spends one and clears the ace flag, and the
				// ball keeps playing.
				Shake.instance.shake (2, 2);
				GameplayManager.instance.decreaseTrampolines (true);

				GameplayManager.ace = false;
			}
			else
			{
				// An Egg or CactusBrick reaching a death zone while trampolines remain is simply
				// destroyed.
				Destroy(gameObject);
			}
		} 
		else if( other.gameObject.CompareTag("line"))
		{
			StartCoroutine (prettyAnimate(other));
			ParticleManager.instance.normalCollide(other.contacts[0].point);
		}
		else if( other.gameObject.CompareTag("metal") ) 
		{
			// A slow ball (speed 5 or less) gets a random nudge from swapped components; velocity
			// (0,4) gains an x between -4 and 4.
			if(rigid.velocity.magnitude <= 5f)
			{
				rigid.velocity += new Vector2(rigid.velocity.y*(Random.value - 0.5F), rigid.velocity.x*(Random.value - 0.5F)) * 2;
			}

			AudioManager.instance.playSound(8);
			ParticleManager.instance.normalCollide(other.contacts[0].point);
		}
		else if(other.gameObject.CompareTag("dampen"))
		{
			// Mostly horizontal motion loses 15% of its x speed. Otherwise, an x speed under 3 is
			// pushed by the shortfall times the damper's z scale, e.g. 1 becomes 3 when the scale
			// is 1.
			if(Mathf.Abs(rigid.velocity.x) > Mathf.Abs(rigid.velocity.y))
			{
				rigid.velocity = new Vector2(rigid.velocity.x*0.85f, rigid.velocity.y);
			}else if( Mathf.Abs(rigid.velocity.x) < 3 )
			{
				rigid.velocity += new Vector2((3 - Mathf.Abs(rigid.velocity.x)) * other.transform.localScale.z, 0);
			}
		}
		else if(other.gameObject.CompareTag("bumper"))
		{
			// Adds 20 along the current direction, so speed 5 becomes 25; the bumper animates and
			// is removed after 3 s.
			GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity + GetComponent<Rigidbody2D> ().velocity.normalized * 20f;
			other.gameObject.GetComponent<Animator> ().SetTrigger ("bump");

			Destroy(other.gameObject,3f); //funny haha
		}
		else if(other.gameObject.CompareTag("lightning"))
		{
			// Adds 8 along the current direction and removes the lightning at once.
			GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity + GetComponent<Rigidbody2D> ().velocity.normalized * 8f;

			Destroy(other.gameObject);
		}

		// Checked separately from the tag branches, so a wall that also has a tag gets both
		// effects.
		if (other.gameObject.layer == LayerMask.NameToLayer ("wall")) 
		{
			AudioManager.instance.playSound(0);
			ParticleManager.instance.normalCollide(other.contacts[0].point);
		}
	}

	/// <summary>
	/// Animates squashing form a hot sec off the hwole
	/// </summary>
	/// <returns>The animate.</returns>
	/// <param name="other">Other.</param>
	private IEnumerator prettyAnimate(Collision2D other)
	{
		// The squash is skipped for currentSmashy 7 and 12 and for objects marked notASmashy.
		if(GameManager.currentSmashy != 7 && GameManager.currentSmashy != 12 && !notASmashy)
		{
			// The base scale is built from z alone, and the final line restores this uniform
			// scale.
			Vector3 scale = new Vector3(transform.localScale.z, transform.localScale.z, transform.localScale.z);
			
			float mag = rigid.velocity.magnitude*1.6f/bounceCoefficient;
            // x is +1 when the contact is offset more sideways than vertically, which narrows and
            // heightens the ball; otherwise it is -1, which widens and flattens it.
            var x = Mathf.Sign(Mathf.Abs(other.contacts[0].point.x - transform.position.x) - Mathf.Abs(other.contacts[0].point.y - transform.position.y));
			
			Vector2 vel = rigid.velocity; //threading :D
			// Slow motion during the squash: mag 30 gives timeScale 0.3, and mag 60 would give 0.1
			// but is floored at 0.2.
			Time.timeScale = Mathf.Max(0.2f,0.5f - mag / 150f);
			
			float t = 0f; //watch out for the timeScale

			while( t < Mathf.PI/2)
			{
				transform.localScale = new Vector3((1 - x*t/6f) * scale.x, (1 + x*t/6f) * scale.y, scale.z);
				// t advances by 3000/mag per second of scaled time, so faster impacts deform over
				// more frames.
				t += Time.deltaTime * 3000f / mag;
				yield return null;
			}
			
			Time.timeScale = 1f;
			
			// The deformation keeps growing linearly in t, reaching about 0.48 and 1.52 of the
			// base scale at pi, before the snap back.
			while( t < Mathf.PI)
			{
				transform.localScale = new Vector3((1 - x*t/6f) * scale.x, (1 + x*t/6f) * scale.y, scale.z);
				t += Time.deltaTime * 1500f / mag;
				
				yield return null;
			}
			
			transform.localScale = scale;
		}
	}

    public void firstBall() {
        // Launches only while the level is active: it restores aim and gravity, sends the ball up
        // at 3, spins the cube, triggers jump on every animator under the root and marks the level
        // started.
        if (LevelManager.instance.active) {
            aim = realAim;

            rigid.gravityScale = gravity;
            rigid.velocity = new Vector2(0, 3.0f);

            transform.GetChild(0).gameObject.SetActive(true);

            if (cube != null) cube.angularVelocity = Random.onUnitSphere * 3;

            var animators = transform.root.GetComponentsInChildren<Animator>();
            foreach (var anim in animators) anim.SetTrigger("jump");

            jumpSound();

            LevelManager.instance.start = true;
        }
    }

    /// <summary>
    /// Virtual, so subclasses can replace the jump sound.
    /// </summary>
    public virtual void jumpSound() {
        if (jumpFX != null) AudioManager.instance.playSound(jumpFX);
    }
	
	/// <summary>
	/// Used for Pinnylope. Ok calm down I know the spelling is off.
	/// </summary>
	public bool powerBall()
	{
		// The first call creates the power particles under the ball; an egg delegates to the
		// SmashyBunny's b instead.
		if(power == null)
		{
			Egg egg = GetComponent<Egg>();
			
			if(egg != null)
			{
				return FindObjectOfType<SmashyBunny>().b.powerBall();
			}
			
			GameObject go = Instantiate(Resources.Load("PowerParticle")) as GameObject;
			power = go.GetComponent<ParticleSystem>();
			power.transform.SetParent(transform);
			power.transform.localPosition = new Vector3(0,0,0);
			power.transform.GetChild (0).GetComponent<ParticleSystem> ().Emit (15);
			
			TrailRenderer trail = GetComponentInChildren<TrailRenderer>();
			
			if(trail != null)
			{
				trail.enabled = false;
			}
			
			ability.SuperActivate();
			
			return true;
		}

		// Later calls restart emission only if superEnd stopped it; a super that is already
		// running returns false.
		if( power.enableEmission == false )
		{
			power.transform.GetChild(0).GetComponent<ParticleSystem>().Emit(15);
			
			TrailRenderer trail = GetComponentInChildren<TrailRenderer>();
			
			if(trail != null)
			{
				trail.enabled = false;
			}
			
			power.enableEmission = true;
			ability.SuperActivate();
			return true;
		}
		
		
		return false;
	}
	
	public void resetGravity()
	{
		rigid.gravityScale = gravity;
	}

}
