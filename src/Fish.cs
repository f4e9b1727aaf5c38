/*
 * Moves an object right while ramping its speed up or down over time, with the applied speed
 * clamped between minSpeed and maxSpeed.
 */
using UnityEngine;

public class Fish : MonoBehaviour {
    public float maxSpeed = 2f;
    public float minSpeed = 0.5f;
    public bool accelerating = true;
    public float acceleration = 0.0001f;
    public float deceleration = 0.00005f;

    private float currentSpeed;
    private float speedAdjustment;
    

	// Use this for initialization
	void Start () {
        currentSpeed = 0;
        speedAdjustment = 0;
	}

    // Update is called once per frame
    void Update()
    {
        if (accelerating)
        {
            // speedAdjustment changes by a fixed amount per frame, not per second.
            speedAdjustment += acceleration;
        }
        else
        {
            speedAdjustment -= deceleration;
        }
        float thisSpeed = currentSpeed + speedAdjustment;
        thisSpeed = Mathf.Min(maxSpeed, thisSpeed);
        thisSpeed = Mathf.Max(minSpeed, thisSpeed);
        transform.position += new Vector3(thisSpeed * Time.deltaTime, 0, 0);
        // currentSpeed is not clamped. From rest the fish moves at minSpeed 0.5 until currentSpeed
        // plus speedAdjustment passes that value.
        currentSpeed += speedAdjustment * Time.deltaTime;
        Debug.Log(currentSpeed + " " + thisSpeed);
    }


    public void switchAcceleration()
    {
        accelerating = !accelerating;
        speedAdjustment = 0;
        Debug.Log("Switched");
    }
}
