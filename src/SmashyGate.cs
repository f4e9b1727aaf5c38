/*
 * Runs a gate that opens once enough switches are pressed and relocks after release. SwitchPressed
 * and SwitchDone keep a running count. Reaching switchMin hides the cylinder to open the gate.
 * Each SwitchDone restarts WaitToLock, which clears the unlocked flag as soon as no smashy is
 * inside and then restores the cylinder and its collider. SwitchWarning flickers the cylinder
 * while the gate is unlocked.
 */
using UnityEngine;
using System.Collections;

public class SmashyGate : MonoBehaviour, ISwitch
{

    public bool keepOpenIfSmashyInside;
    private bool passedThrough = false;

    private bool smashyInside = false;

    

    private GameObject cylinder;
    private BoxCollider2D boxCollider;

    private bool gateUnlocked;

    private GateMiddle gateMiddle;

    private int switchCount;

    public int switchMin = 1;

    void Start()
    {
        cylinder = transform.Find("Cylinder").gameObject;
        boxCollider = cylinder.GetComponent<BoxCollider2D>();
        gateMiddle = GetComponentInChildren<GateMiddle>();
        if (!cylinder || !gateMiddle)
            Debug.LogError("Smashy Gate had a problem grabbing something");

    }

    public void SwitchDone()
    {
        switchCount--;

        // The coroutine is stopped and started by name, because a string-named StopCoroutine only
        // affects coroutines started by that same name.
        StopCoroutine("WaitToLock");
        StartCoroutine("WaitToLock");

    }

    public void SwitchPressed()
    {
        switchCount++;
        if (switchCount >= switchMin)
        {
            Debug.Log("Gate Unlocked!");
            cylinder.gameObject.SetActive(false);
            gateUnlocked = true;
        }

    }

    public void SwitchWarning()
    {
        if (!gateUnlocked) return;
        // The collider stays off during the flicker, so the visible cylinder does not block
        // anything.
        boxCollider.enabled = false;
        //Do a flashing warning effect 'if necessary'
        cylinder.gameObject.SetActive(!cylinder.gameObject.activeSelf);
    }

    IEnumerator WaitToLock()
    {
        while (gateUnlocked)
        {
            // Waits one frame at a time for as long as the middle section reports a smashy. When
            // keepOpenIfSmashyInside is false, the gate unlocks state is cleared on the first
            // pass.
            if (!SmashyInside())
            {
                gateUnlocked = false;
            }
            yield return null;
        }
        LockGate();
    }

    bool SmashyInside()
    {
        if (!keepOpenIfSmashyInside) return false;
        return gateMiddle.SmashyInside();
    }

    void LockGate()
    {
        Debug.Log("Gate Locked!");
        cylinder.gameObject.SetActive(true);
        boxCollider.enabled = true;
    }
}
