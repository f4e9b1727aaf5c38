using UnityEngine;

public class DestroyAfter : MonoBehaviour
{
    public float seconds;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, seconds);
    }
}
