/*
 * Draws a jagged bolt every frame from this object to spideyshot. The line shows only while the
 * component is enabled, and each inner point is pushed sideways by up to jag.
 */
using UnityEngine;

public class ChainLightning : MonoBehaviour {

	[HideInInspector]
	public Vector3 spideyshot;

	public LineRenderer line;
	public int segments = 10;
	public float jag = 0.2f;

	void OnEnable()
	{
		line.enabled = true;
	}

	void Update()
	{
		Vector3 start = transform.position;
		// The cross product with the view axis gives the sideways direction in the XY plane.
		Vector3 across = Vector3.Cross(spideyshot - start, Vector3.forward).normalized;

		line.SetVertexCount(segments + 1);
		line.SetPosition(0, start);
		for(int i = 1; i < segments; i++)
		{
			line.SetPosition(i, Vector3.Lerp(start, spideyshot, (float)i / segments) + across * Random.Range(-jag, jag));
		}
		line.SetPosition(segments, spideyshot);
	}

	void OnDisable()
	{
		line.enabled = false;
	}
}
