/*
 * After levelStart, slides the object sideways at horizontalSpeed with an optional sine bob. Past
 * ±horizontalBoundary it either turns back toward the centre when reverse is set, or wraps by
 * 2×boundary to the other side; with a boundary of 5, moving right from x 5.1 lands at -4.9.
 */
using UnityEngine;

public class Move : MonoBehaviour ,IDelay {

	public float horizontalBoundary;
	public float horizontalSpeed;
	public bool undulate;
	public bool reverse;
	private bool time;


	private void Start () {

		GameplayManager.instance.levelStart += Begin;

	}

	private void Update () {
		if (time){
			float vert = 0;
			if (undulate){
				vert = Mathf.Sin(Time.time*2)/300f;
			}
			transform.position += new Vector3(Time.deltaTime * horizontalSpeed , vert, 0);
		}
		if (Mathf.Abs(transform.position.x) - horizontalBoundary > 0){
			if (reverse) {
				horizontalSpeed = -Mathf.Sign(transform.position.x)*Mathf.Abs(horizontalSpeed);
			}else if (horizontalSpeed<0){
				transform.position += new Vector3 (horizontalBoundary*2 , 0 , 0);
			}else{
				transform.position += new Vector3 (-horizontalBoundary*2 , 0 , 0);
			}
		}
	}

	 public void Begin () {
		time = true;
	}

}
