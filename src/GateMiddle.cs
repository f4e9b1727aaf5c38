/*
 * Tracks whether a Ball has passed through the gate. It counts as inside once a Ball leaves the
 * trigger above the gate's centre, and as outside again once one leaves below it.
 */
using UnityEngine;

public class GateMiddle : MonoBehaviour {

    private bool smashyInside;
    public bool SmashyInside()
    {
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
            if (smashyInside)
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
