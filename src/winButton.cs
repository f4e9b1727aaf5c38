/*
 * Pressing Q calls die on every DestroyBrick in the scene.
 */
using UnityEngine;

public class winButton : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("q")) {
			DestroyBrick[] allbricks = FindObjectsOfType<DestroyBrick>();
			foreach(DestroyBrick brick in allbricks) {
				brick.die();
			}
		}
	}
}
