/*
 * Once this object comes within 2 units of the first brick found at start, pulls the camera closer
 * and halves game speed.
 */
using UnityEngine;

public class LastBrickZoom : MonoBehaviour
{
    Transform cam;
    Transform lastbrick;
    void Start()
    {
        cam = GameObject.Find("Camera").transform;
        lastbrick = GameObject.FindGameObjectWithTag("brick").transform;
    }

    void Update()
    {
        
        if (lastbrick != null && Vector3.Distance(lastbrick.position,transform.position )< 2)
        {
            // Camera z is -2.5 times the distance, e.g. 1 unit gives z -2.5.
            cam.position = new Vector3(cam.position.x, cam.position.y, -5 * Vector3.Distance(lastbrick.position, transform.position) / 2);
            Time.timeScale = .5f;
        }
    }
}
