/*
 * Balance scale in which the side with more child objects moves one way and the other side moves
 * the opposite way, within the vertical area. The top beam tilts by the height difference between
 * the two sides.
 */
using UnityEngine;

public class EgyptianScale : MonoBehaviour
{

    public GameObject side1;
    public GameObject side2;
    public GameObject top;
    public Vector2 area;
    public float speed;
    // Update is called once per frame
    void Update()
    {
        float velo1 = 0;
        float velo2 = 0;
        //if smashy is on a side of the scale within the range
        if (side1.transform.childCount > side2.transform.childCount)
        {
            if (side1.transform.position.y - transform.position.y <= area.y / 2f)
            {
                // The step is a fixed speed * 0.001 units per frame; the deltaTime factor only
                // stops movement while time is frozen.
                velo1 += speed * 0.001f * (Time.deltaTime == 0 ? 0 : 1);
                velo2 -= speed * 0.001f * (Time.deltaTime == 0 ? 0 : 1);
            }
        }

        if (side1.transform.childCount < side2.transform.childCount)
        {
            if (side1.transform.position.y - transform.position.y >= -area.y / 2f)
            {
                velo1 -= speed * 0.001f * (Time.deltaTime == 0 ? 0 : 1);
                velo2 += speed * 0.001f * (Time.deltaTime == 0 ? 0 : 1);
            }
        }
        //adjust positions based on which side is heavier
        side1.transform.position = new Vector3(side1.transform.position.x, side1.transform.position.y + velo1, side1.transform.position.z);
        side2.transform.position = new Vector3(side2.transform.position.x, side2.transform.position.y + velo2, side2.transform.position.z);

        // The tilt is 6.5 degrees per unit of height difference, so side2 one unit above side1
        // gives a 6.5-degree rotation.
        top.transform.rotation = Quaternion.Euler(0, 0, (side2.transform.position.y - side1.transform.position.y) * 6.5f);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position, area);
    }
}
