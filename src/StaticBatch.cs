/*
 * Combines this object's hierarchy for static batching at levelStart, or after 3 seconds when no
 * GameplayManager exists.
 */
using UnityEngine;

public class StaticBatch : MonoBehaviour {

	private void Start () {
		if (GameplayManager.instance != null){
			GameplayManager.instance.levelStart += batch;
		}else{
			Invoke("batch", 3);
		}
	}

	private void batch () {
		StaticBatchingUtility.Combine(gameObject);
	}
}
