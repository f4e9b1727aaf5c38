/*
 * Removes itself unless smashy 12 is unlocked; otherwise it spins by a fixed random rotation of
 * -0.5 to 0.5 degrees per axis each frame.
 */
using UnityEngine;

public class Hotdog : MonoBehaviour
{
    Vector3 rot;
    // Use this for initialization
    void Start()
    {
        if(!GameManager.unlockedsmashies[12])
        {
            Destroy(gameObject);
        }
        rot = new Vector3(Random.value-.5f, Random.value - .5f, Random.value - .5f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rot);
    }
}
