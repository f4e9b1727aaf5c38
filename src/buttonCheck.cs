/*
 * Tracks whether a Ball is inside a zone by the side it leaves the trigger from: leaving above the
 * trigger's y marks it inside, leaving below marks it outside. Entering never changes the flag.
 */
using UnityEngine;

public class buttonCheck : MonoBehaviour {

    private bool smashyInside;

    public bool SmashyInside() {
        return smashyInside;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<Ball>())
        {
            if (!smashyInside)
            {
                if (other.transform.position.y > transform.position.y)
                {
                    smashyInside = true;
                    Debug.Log("Smashy now inside");
                }
            }
            else
            {
                if (other.transform.position.y < transform.position.y)
                {
                    smashyInside = false;
                    Debug.Log("Smashy now outside");
                }
            }
        }
    }
}
