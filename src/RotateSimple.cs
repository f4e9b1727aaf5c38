using UnityEngine;

public class RotateSimple : MonoBehaviour {

	public bool rotateLeft;
	public float rotateSpeed;
	private bool active;

	// Use this for initialization
	void Start () {
		active = false;
		GameplayManager.instance.levelStart += new GameplayManager.startLevel (Activate);
	}
	
	void Activate(){
		active = true;
	}

	// Update is called once per frame
	void Update () {
		if(active){
						Vector3 rotspeed = new Vector3(0, 0, rotateSpeed*Time.deltaTime*10);
						transform.Rotate(rotspeed);
		}
	}
}
