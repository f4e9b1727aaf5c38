/*
 * Trigger area that makes each DestroyBrick entering it explode, passing along its ball and
 * strength.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    public Ball ball;
    public int strength = 1;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
	    DestroyBrick col = other.gameObject.GetComponent<DestroyBrick>();
        if(col != null)
        {
            col.explode(ball, strength);
        }
    }
}
