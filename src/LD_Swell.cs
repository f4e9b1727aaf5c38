/*
 * Keeps a static list of the live instances, adding each one in Start and removing it in
 * OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class LD_Swell : MonoBehaviour { 
	
	private static List<LD_Swell> solidBricks;

	private void Start () {
		if (solidBricks == null) {
			solidBricks = new List<LD_Swell>();
		}
		solidBricks.Add(this);
	}

	private void Update () {
		
	}

	private void OnDestroy () {
		solidBricks.Remove(this);
	}

}
