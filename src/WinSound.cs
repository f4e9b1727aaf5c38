/*
 * Holds a set of win sound clips and hands back one picked at random.
 */
using UnityEngine;

public class WinSound : MonoBehaviour {

	public AudioClip[] sounds;

	public AudioClip sound()
	{
		// The integer Random.Range excludes its upper bound, so every clip can be picked; the
		// array must not be empty.
		return sounds[Random.Range(0, sounds.Length)];
	}
}
