/*
 * Drives each bone from the rigid transform at the same index. Position is copied directly, and
 * rotation is the rigid's rotation times the bone's world rotation recorded in Start. Null rigids
 * are skipped.
 */
using UnityEngine;

public class DunkeyDick : MonoBehaviour
{
    public Transform[] rigids;
    public Transform[] bones;

    Quaternion[] boners;
    // Use this for initialization
    void Start()
    {
        boners = new Quaternion[bones.Length];
        for (int i = 0; i < bones.Length; i++)
        {
            boners[i] = bones[i].rotation;
        }

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < rigids.Length; i++)
        {
            if (rigids[i] != null)
            {
                bones[i].position = rigids[i].position;
                bones[i].rotation = rigids[i].rotation * boners[i];
            }
        }
    }
}
