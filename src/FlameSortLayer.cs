/*
 * Component whose Start is empty, so it changes nothing at runtime.
 */
using UnityEngine;

public class FlameSortLayer : MonoBehaviour
{
	void Start ()
	{
	}
}
