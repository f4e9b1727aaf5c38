/*
 * Runs a breakout mode: Start tells LineSpawn that breakout is on, spawns a paddle, clears the
 * Projectile flags and marks the ball special = 1. On every collision the ball's speed is reset to
 * `speed`, which grows by 0.2 per hit until it reaches 14. A stored super fires a burst of 13
 * lasers from the paddle when the powered ball next hits that paddle. OnDestroy turns the breakout
 * flag off and removes the paddle.
 */
using System.Collections;
using UnityEngine;

public class SmashyBreakout : MonoBehaviour, IAbility {
    public GameObject paddle;
    GameObject myPaddle;
    Ball b;
    public AudioClip megaFX;
    public AudioClip laserFX;
    public float speed = 10;
    public AudioClip[] deathFX;
    bool mega;
    public GameObject laserPF;
    GameObject fx;

    private void Start()
    {
        GameObject go = GameObject.Find("Controller");
        if(go != null){
            go.GetComponent<LineSpawn>().breakout = true;
        }
        myPaddle = Instantiate(paddle);
        b = GetComponent<Ball>();
        // Static Projectile flags are cleared so that values left by another ability do not carry
        // into this mode.
        Projectile.explode = false;
        Projectile.cactusMega = false;
        b.special = 1;
    }
    public void Activate(){
        
    }
    public void SuperActivate(){
        mega = true;
    }
    public bool Shoot()
    {
        return false;
    }

    /// <summary>
    /// It fires 13 lasers 0.2 s apart, about 2.6 s in all, straight along the paddle's up vector at
    /// 40, and Projectile.cactusMega stays true for the whole burst.
    /// </summary>
    IEnumerator lasers(){
        AudioManager.instance.playSound(megaFX);
        Projectile.cactusMega = true;
        for(int i = 0; i < 13; i++){
            GameObject go = Instantiate(laserPF,myPaddle.transform.position + new Vector3(0,0.39f),Quaternion.identity) as GameObject;
            go.GetComponent<Rigidbody2D>().velocity = myPaddle.transform.up * 40;
            go.GetComponent<Projectile>().b = b;
            AudioManager.instance.playSoundPitched(laserFX);
            Shake.instance.shake(0.5f,0.5f);
            yield return new WaitForSeconds(0.2f);
        }
        Projectile.cactusMega = false;
    }
    private void OnDestroy()
    {
        // Any exception thrown while looking up objects during teardown is caught and only logged.
        try{
            GameObject go = GameObject.Find("Controller");
            if (go != null)
            {
                go.GetComponent<LineSpawn>().breakout = false;
            }
            if (myPaddle != null)
            {
                Destroy(myPaddle);
            }
        }catch{
            print("editor kill");
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Direction is kept but magnitude is forced to `speed`, so bounce angles never change the
        // pace.
        b.rigid.velocity = b.rigid.velocity.normalized * speed;
        b.resetGravity();
        // Growth is checked before it is added, so from 10 it takes 20 hits to reach 14 and then
        // stops.
        if (speed < 14)
        {
            speed += 0.2f;
        }
        // The lasers need the stored super, a hit on this ability's own paddle, an emitting power
        // effect and an assigned ability; the super is consumed at once.
        if (other.gameObject.Equals(myPaddle) && b.power != null && b.power.enableEmission && b.ability != null && mega){
            mega = false;
            StartCoroutine(lasers());
            b.superEnd();
        }
    }
}
