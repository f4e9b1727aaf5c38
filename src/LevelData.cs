/*
 * Holds per-level values set on the component, with no logic.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {
    public int trampolines;
    public int three;
    public int two;
    public float multiplier;
}
