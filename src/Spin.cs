/*
 * After levelStart, spins the object at spin×100 degrees per second. With a Rigidbody2D it uses
 * angularVelocity from spin.z; otherwise, or when spin.y is non-zero, it rotates the transform.
 * randomStart applies a random starting multiple of spin.
 */
using UnityEngine;

public class Spin : MonoBehaviour {


	private Rigidbody2D rigid;
	public Vector3 spin;
	public bool active;
	public bool randomStart;

	// Use this for initialization
	private void Start () {
		rigid = GetComponent<Rigidbody2D>();
		if (GameplayManager.instance != null){
			GameplayManager.instance.levelStart += activate;
		}
		if (randomStart){
			gameObject.transform.Rotate(spin*Random.Range(0,360));
		}
	}

	private void activate () {
		active = true;
		if (rigid != null){
			rigid.angularVelocity = spin.z * 100f;
		}
	}
	// Update is called once per frame
	private void Update () {
		if (active){
			if (rigid == null || spin.y != 0){
				gameObject.transform.Rotate(spin * Time.deltaTime * 100f);
			}
		}
	}
}
