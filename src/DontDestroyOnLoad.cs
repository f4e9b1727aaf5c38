using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
