/*
 * Drives a shrinking timer bar with three star markers. While the level runs, the bar loses 3 ×
 * speed of x scale per second, so speed 2 removes 6 per second. Any marker past the bar's end
 * turns grey and is flagged. Add extends the bar by speed / 10 and re-lights markers that are back
 * within the bar. CheckEnd removes one star for each flagged marker.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    public Transform line;
    public Transform lineend;
    public float speed;
    public Transform[] children;
    /// <summary>
    /// Holds one flag per child marker. A flag is true while that marker sits beyond the bar's end.
    /// </summary>
    private bool[] bools = new bool[3];
	
	// Update is called once per frame
	void Update () {
        if (!LevelManager.instance.end && LevelManager.instance.start)
        {
            line.localScale = new Vector3(line.localScale.x - Time.deltaTime * 3 * speed, 5, 1);
            for (int i = 0; i < 3; i++)
            {
                if (children[i].position.x > lineend.position.x)
                {
                    children[i].GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.4f, 0.4f);
                    bools[i] = true;
                }
            }
        }
    }

    public void Add()
    {
        line.localScale = new Vector3(line.localScale.x + speed/10, 5, 1);
        for (int i = 0; i < 3; i++)
        {
            if (children[i].position.x <= lineend.position.x)
            {
                children[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 0);
                bools[i] = false;
            }
        }
    }

    public void CheckEnd()
    {
        for (int i = 0; i < 3; i++)
        {
            if (bools[i])
                LevelManager.instance.stars--;
        }
    }
}
