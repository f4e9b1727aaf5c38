/*
 * Component holding only a public flame object reference, with no behaviour.
 */
using UnityEngine;

public class SmashyBall : MonoBehaviour {

	public GameObject flame;

}
