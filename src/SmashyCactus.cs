/*
 * Turns the ball into a cactus that fires spikes in a ring. The first Activate loads the ability
 * and the second one fires 10 spikes evenly around the ball. After SuperActivate, the shot instead
 * fires 40 spikes 0.03 s apart, which makes two full turns, and sets special 2 and
 * Projectile.cactusMega until end runs 1 s later. Every volley resets the static achievement
 * counter, and cheevo counts up from there.
 */
using UnityEngine;

public class SmashyCactus : MonoBehaviour, IAbility {
    private Ball ball;
    public GameObject shrapnel;
    bool loaded;
    private Transform dottedline;
    bool super;
    Vector3 v1;
    Vector3 v2;
    public static int achievement;

	void Start () {
        ball = GetComponent<Ball>();
        dottedline = GameObject.Find("dottedline").transform;
        // Static Projectile flags are cleared so that values left by another ability do not carry
        // over.
        Projectile.explode = false;
        Projectile.cactusMega = false;
	}
    /// <summary>
    /// Load the bullets or shoot
    /// </summary>
    public void Activate()
    {
        if(!loaded){
            loaded = true;
            aura.SetTrigger("idle");
        }
        else{
            Shoot();
        }
    }
    public void SuperActivate()
    {
		// The super loads the ability directly, so the next Shoot or Activate fires the big
		// volley.
		loaded = true;
		aura.SetTrigger("idle");
        super = true;
    }
	public bool Shoot(){
        if(loaded){
            aura.SetTrigger("blast");
            if (super)
            {
                ball.superEnd();
                ball.special = 2;
                AudioManager.instance.playSound(megaFX);
                super = false;
                Projectile.cactusMega = true;
                StartCoroutine(cactusBlast());
                Invoke("end",1);
                
            }
            else{
                // The spikes leave at once, while the shot sound follows 0.3 s later.
                Invoke("sound", 0.3f);
                Projectile.cactusMega = false;
                cactus();
            }
        }
        // This always returns false, whether or not spikes were fired.
        return false;
    }
    private void sound()
    {
        AudioManager.instance.playSound(shootFX[Random.Range(0, shootFX.Length)]);
    }
    private System.Collections.IEnumerator cactusBlast(){loaded = false;
        achievement = 0;
        int number = 20;
        for (int z = 0; z < number*2; z++)
        {
            GameObject shrap = Instantiate(shrapnel, transform.position, Quaternion.identity) as GameObject;
            AudioManager.instance.playSound(6);
            Rigidbody2D shrap_ar = shrap.GetComponent<Rigidbody2D>();
            // z * 360 / number is integer division done before the radian conversion: with 20 it
            // gives 18° steps, so z from 0 to 39 reaches 702°, which is two rings in about 1.2 s.
            float sn = Mathf.Sin(z *360 / number * Mathf.Deg2Rad);
            float cs = Mathf.Cos(z *360 / number * Mathf.Deg2Rad);
            shrap_ar.velocity = new Vector2(cs, sn) * 24;
            yield return new WaitForSeconds(0.03f);
        }
    }
    /// <summary>
    /// shoots projectiles
    /// </summary>
    private void cactus()
    {
        achievement = 0;
        loaded = false;
        AudioManager.instance.playSound(6);
        int number = 10;
        for (int z = 0; z < number; z++)
        {
            GameObject shrap = Instantiate(shrapnel, transform.position, Quaternion.identity) as GameObject;
            Rigidbody2D shrap_ar = shrap.GetComponent<Rigidbody2D>();
            // With 10 spikes the steps are 36°, one full ring fired in a single frame, each spike
            // moving at 24.
            float sn = Mathf.Sin(z * 360 / number * Mathf.Deg2Rad);
            float cs = Mathf.Cos(z * 360 / number * Mathf.Deg2Rad);
            shrap_ar.velocity = new Vector2(cs, sn) * 24;
        }
    }

    public Animator aura;
    public AudioClip[] shootFX;
    public AudioClip megaFX;

    public static void cheevo()
    {
        achievement += 1;
        // Once the count reaches 8, every further call adds progress to achievement 18 again until
        // a volley resets the count.
        if(achievement >= 8){
            Achievements.addToAchievement(18,1);
        }
    }
    private void end(){
        ball.special = 0;
        Projectile.cactusMega = false;
    }
}
