/*
 * Raises the dotted line the ball is measured against. Start moves the line to y = -1 and sets
 * Trampoline.killspeed to 0.5. Each Activate fixes the ball's speed at 13 and lifts the line by
 * 0.5 while it is below 3, so eight activations take it from -1 to its highest point of 3. The
 * super version does nothing.
 */
using UnityEngine;

public class SmashyLine : MonoBehaviour,IAbility {
    Ball ball;
    public GameObject muzzleflash;
    public GameObject shrapnel;
    public Transform line;
    void Start () {
        ball = GetComponent<Ball>();
        line = GameObject.Find("dottedline").transform;
        line.position = new Vector3(0, -1, 0);
        Trampoline.killspeed = 0.5f;
	}
    public void Activate()
    {
        ball.rigid.velocity = ball.rigid.velocity.normalized * 13;
        if(line.position.y < 3)
        {
            line.position += new Vector3(0, 0.5f, 0);
        }
    }
    public void SuperActivate()
    {
        
        return;
    }
	public bool Shoot(){
        return false;
    }
}
