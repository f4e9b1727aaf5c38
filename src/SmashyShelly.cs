using UnityEngine;

public class SmashyShelly : MonoBehaviour, IAbility {

    private Ball ball;

	// Use this for initialization
	void Start () {
        ball = GetComponent<Ball>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool Shoot()
    {
        return false;
    }

    public void Activate()
    {
        ball.rigid.velocity = LineSpawn.instance.currentTram.transform.up * ball.rigid.velocity.magnitude * 2;
    }

    public void SuperActivate()
    {
        
    }
}
