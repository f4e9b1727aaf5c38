/*
 * Gives each leg animator its own random "offset" float in [0, 1] once at start.
 */
using UnityEngine;

public class SpiderLegs : MonoBehaviour {

    public Animator[] legs;

	// Use this for initialization
	void Start () {
        for (int i = 0; i < legs.Length; ++i)
        {
            legs[i].SetFloat("offset", Random.value);
        }
	}
}
