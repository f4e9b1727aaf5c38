/*
 * When GameManager.fucked is set, turns off this object's Light, zeroes its intensity and removes
 * this component.
 */
using UnityEngine;

public class Fucked : MonoBehaviour
{
    public Fucked()
    {
    }

    private void Start()
    {
        if (GameManager.fucked)
        {
            GetComponent<Light>().enabled = false;
            GetComponent<Light>().intensity = 0;
            Destroy(this);
        }
    }
}
