/*
 * Removes this net one second after any object tagged "circle" collides with it; the empty Start
 * and Update do nothing.
 */
using UnityEngine;

public class SafetyNet : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    //destroy a ball after contacting net. For tutorial mode.
    void OnCollisionEnter2D(Collision2D other)
    {
        GameObject colObject = other.gameObject;
        if ( colObject.CompareTag ("circle")) 
        {
            // Invoke calls the parameterless Destroy method below by name, so the net object, not
            // the ball, is removed after one second.
            Invoke ("Destroy", 1);
            Debug.Log ("Destroying " + gameObject);
        }
    }

    /// <summary>
    /// Destroys this instance of the net. (after ball is destroyed)
    /// </summary>
    void Destroy() 
    {
        Destroy (gameObject);
    }
}
