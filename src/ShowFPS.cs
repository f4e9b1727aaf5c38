/*
 * Shows a frame rate on a child Text, averaged over each updateInterval. The object is kept alive
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Attach this to any object to make a frames/second indicator.
///
/// It calculates frames/second over each updateInterval,
/// so the display does not keep changing wildly.
///
/// It is also fairly accurate at very low FPS counts (<10).
/// We do this not by simply counting frames per interval, but
/// by accumulating FPS for each frame. This way we end up with
/// correct overall FPS even if the interval renders something like
/// 5.5 frames.
/// </summary>
public class ShowFPS : MonoBehaviour
{
    private Text text;
    // How often should the number update?
    public float updateInterval = 0.5f;

    // Accumulation so far.
    private float accum;
    // Frames drawn over the interval.
    private int frames;
    // Left time for current interval.
    private float timeleft;

    void Start()
    {
        // Keeps the counter object alive across level loads, so the readout persists between
        // scenes.
        DontDestroyOnLoad(gameObject);
        text = GetComponentInChildren<Text>();
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds a per-frame rate instead of counting frames, scaled by timeScale; at timeScale 0.5
        // with 20 ms frames, each frame adds 25.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            // Averages the summed rates, so 30 frames summing 1800 show "60.00 FPS"; frames is at
            // least 1 here because it is incremented before the check.
            float fps = accum / (float)frames;
            string format = string.Format("{0:F2} FPS", fps);
            text.text = "" + format;
            // All three accumulators are reset together, so each readout covers only one interval.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }

    }
}
