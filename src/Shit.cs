/*
 * Reloads the currently loaded scene whenever Space is pressed, restarting it from its initial
 * state.
 */
using UnityEngine;

public class Shit : MonoBehaviour
{
    //if you press space the debug level reloads
    // Update is called once per frame
    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            Application.LoadLevel(Application.loadedLevel);
        }	
    }
}
