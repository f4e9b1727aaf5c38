/*
 * Moves a block between its starting pose and a target pose when a switch calls SwitchPressed or
 * SwitchDone. Each call stops any running move and starts lerp, which first waits while
 * positionCheck's buttonCheck reports a Ball inside, then eases toward the target for three
 * seconds and finally snaps to it.
 */
using UnityEngine;
using System.Collections;

public class SwitchBlock : MonoBehaviour, ISwitch {

	public Vector3 finalpos;
	public float finalrot;
	public GameObject positionCheck;
	
	Vector3 origpos;
	float origrot;

	public float speed = 0.1f;
	
	// Use this for initialization
	void Start () {
		origpos = transform.position;
		origrot = transform.rotation.eulerAngles.z;
		// The target keeps the block's own depth, so only x, y and z rotation change.
		finalpos.z = transform.position.z;
	}

	public void SwitchPressed(){
		StopAllCoroutines ();
		StartCoroutine (lerp (finalpos,finalrot));
	}

	IEnumerator lerp(Vector3 pos,float rot) {
		float t = 0;
        while (positionCheck != null && positionCheck.GetComponent<buttonCheck>().SmashyInside())
        {
            yield return null;
        }
		while(t<3) {
			t+=Time.deltaTime;
            // Each frame closes a fixed fraction of the remaining gap, about 10% at speed 0.1, so
            // the motion eases out and its pace depends on frame rate.
            transform.position = Vector3.Lerp(transform.position, pos, speed) ;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,0,rot), speed);
			yield return null;
		}
		 transform.position = pos;
		transform.rotation = Quaternion.Euler(0,0,rot);
	}
	
	public void SwitchWarning() {
	}
	
	public void SwitchDone() {
		StopAllCoroutines ();
		StartCoroutine (lerp (origpos,origrot));
	}

    public void setPos(Vector3 position, float rotation)
    {
        finalpos = position;
        finalrot = rotation;
    }
}
