/*
 * Jitters the object around its starting position, jumping to a random offset of up to magnitude
 * on x and y every 1/frequency seconds; frequency 20 gives a jump every 0.05 s.
 */
using UnityEngine;

public class LD_Shake : MonoBehaviour {

	//Public properties
	public float magnitude;
	public float frequency;
	
	//private properties
	float time;
	Vector3 originalPos;

	private void Start () {
		time = 1 / frequency;
		originalPos = transform.position;
	}
	
	private void Update () {
		time -= Time.deltaTime;
		if (time <= 0)
		{
			float x = originalPos.x + Random.Range(-magnitude, magnitude);
			float y = originalPos.y + Random.Range(-magnitude, magnitude);
			
			Vector3 newPos = new Vector3(x, y, transform.position.z);
			transform.position = newPos;
			
			time = 1.0f / frequency;
		}
	}

}
