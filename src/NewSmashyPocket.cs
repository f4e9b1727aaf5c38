using UnityEngine;

public class NewSmashyPocket : MonoBehaviour {
	public float move_dist;
	public float move_speed;
	
	private Rigidbody2D rigid;

	// Use this for initialization
	void Start () {
		rigid = gameObject.GetComponent<Rigidbody2D>();
		rigid.velocity = new Vector2(move_speed/4,0);
		rigid.isKinematic = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs(gameObject.transform.position.x) > Mathf.Abs(move_dist)) {
			rigid.velocity = new Vector2(Mathf.Sign(rigid.velocity.x)*(move_speed/4), 0);
		}
	}
}
