/*
 * Replaces the shared static level list with an empty one on Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelList : MonoBehaviour {
    public static List<LevelData> levelList;
	void Start () {
        levelList = new List<LevelData>();
	}
}
