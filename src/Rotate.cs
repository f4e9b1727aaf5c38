/*
 * After levelStart, rotates in steps of rotateIntervalDegrees that each take rotateTime, pausing
 * waitTime between steps. When turnBack is set, it reverses direction after each step.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	
	private Rigidbody2D rigid;
	private bool noRigid = false;
	public float rotateIntervalDegrees = 180.0f;
	public float rotateTime = 1.0f;
	public float waitTime = 1.0f;
	public bool turnBack = true;
	public bool rotateRightFirst = true;
	private bool waiting = true;
	private float degreesTillStop;
	private int dir;

	private void Start () 
	{
		rigid = gameObject.GetComponent<Rigidbody2D>();
		if(!rigid) 
		{
			noRigid = true;
		}
		if (rotateRightFirst)
		{
			dir = 1;
		}
		else
		{
			dir = -1;
		}
		GameplayManager.instance.levelStart += startTime;
	}
	
	private void startTime()
	{
		degreesTillStop = rotateIntervalDegrees;
		waiting = false;
	}
	
	private void Update () 
	{
		if (degreesTillStop > 0)
		{
			float rotateValueDegrees = dir * rotateIntervalDegrees * (Time.deltaTime / rotateTime);
      		Vector3 distToRotateBy = new Vector3(0.0f, 0.0f, rotateValueDegrees);
			// degreesTillStop counts down by the absolute step, so it works in either direction.
			// The last frame overshoots slightly, and the snap below removes that.
			degreesTillStop -= Mathf.Abs(rotateValueDegrees);
			transform.Rotate(distToRotateBy);
		} else if (!waiting) {
			// Snaps to the nearest multiple of the interval, so 181.3° with a 90° interval becomes
			// 180°.
			transform.rotation = Quaternion.Euler(0, 0, Mathf.RoundToInt((transform.rotation.eulerAngles.z / rotateIntervalDegrees)) * rotateIntervalDegrees);
			waiting = true;
			Invoke("ResetDegrees", waitTime);
		}
	}
	
	private void ResetDegrees()
	{
		waiting = false;
		degreesTillStop = rotateIntervalDegrees;
		if (turnBack) 
		{
			dir = -dir;
		}
	}
}
