/*
 * Plays the game's break and impact particle effects through a scene singleton. Most effects reuse
 * one particle system per kind: the system is moved to the hit point and Emit adds a burst there,
 * so a new hit leaves earlier particles alive. Start makes the brick, normal, firework, fire and
 * coin emitters. The special brick, snow and sand emitters are made the first time each is needed
 * and reused after that. Glass breaks are the exception: each spawns a new object that is
 * destroyed after three seconds.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake; each new instance replaces the reference, so the last one to wake is the one
    /// callers use.
    /// </summary>
    public static ParticleManager instance = null;

    /// <summary>
    /// Holds a prefab until Start swaps it for the scene clone. spawnSpecial later clones that
    /// scene object.
    /// </summary>
    public GameObject breakbrick;
    public GameObject breakbrick2;
    public GameObject breakglass;
    public GameObject breakcoin;
    public ParticleSystem breakcoinInstance;

    public GameObject fireworks;
    private ParticleSystem fireworksInstance;


    public GameObject fireboom;
    private ParticleSystem fireboomInstance;

    public GameObject normal;
    private ParticleSystem normalInstance;
    private ParticleSystem breakbrickInstance;

    private ParticleSystem whiteInstance;
    private ParticleSystem goldInstance;
    private ParticleSystem brownInstance;
    private ParticleSystem steelInstance;
    public GameObject snow;
    private ParticleSystem snowInstance;

    public GameObject sand;
    private ParticleSystem sandInstance;

    private ParticleSystemRenderer breakbrickRenderer;



    public Mesh altbrick;

    public Material[] mats;

    public Color[] colors;

    void Awake()
    {
        // Assigned in Awake so other scripts can use instance from their own Start.
        instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        // Each prebuilt emitter is created at a fixed point and parented to this manager. Methods
        // move it to each hit before emitting.
        GameObject normalClone = Instantiate(normal, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        normalInstance = normalClone.GetComponent<ParticleSystem>();
        normalClone.transform.SetParent(transform);

        breakbrick = Instantiate(breakbrick, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        breakbrickInstance = breakbrick.GetComponent<ParticleSystem>();
        breakbrickRenderer = breakbrick.GetComponent<ParticleSystemRenderer>();
        breakbrick.transform.SetParent(transform);

        fireworks = Instantiate(fireworks, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        fireworksInstance = fireworks.GetComponent<ParticleSystem>();
        fireworks.transform.SetParent(transform);

        fireboom = Instantiate(fireboom, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        fireboomInstance = fireboom.GetComponent<ParticleSystem>();
        fireboom.transform.SetParent(transform);

        breakcoin = Instantiate(breakcoin, new Vector3(-20, 0, 0), Quaternion.identity) as GameObject;
        breakcoinInstance = breakcoin.GetComponent<ParticleSystem>();
        breakcoin.transform.SetParent(transform);

    }

    public void setBrickColor(Color c)
    {
        if (breakbrickRenderer != null)
        {
            // Using .material gives the brick emitter's renderer its own material copy, so the
            // colour only affects that emitter, not the special brick clones.
            breakbrickRenderer.material.color = c;
        }
    }

    /// <summary>
    /// i picks the brick type. Any value below 3, negatives included, uses the shared brick emitter
    /// with 3 to 5 particles, since Random.Range's int max is exclusive. 3, 4, 5 and 7 each use
    /// their own emitter, and other values emit nothing.
    /// </summary>
    public void breakBrick(Vector3 pos,int i)
    {
        if (i < 3)
        {
            if (breakbrickInstance != null)
            {
                breakbrickInstance.transform.position = new Vector3(pos.x, pos.y, 0);
                breakbrickInstance.Emit(Random.Range(3, 6));
            }
        } else if (i == 4)
        {
            spawnSpecial(pos, i, ref whiteInstance);

        } else if (i == 3)
        {
            spawnSpecial(pos, i, ref goldInstance);

        } else if (i == 5)
        {
            spawnSpecial(pos, i, ref brownInstance);

        } else if (i == 7)
        {
            spawnSpecial(pos, i, ref steelInstance);

        }


     }

    /// <summary>
    /// ps is passed by ref, so the clone made on first use is stored in the caller's field (for
    /// example goldInstance) and reused later. mats must have an entry at index i.
    /// </summary>
    void spawnSpecial(Vector3 pos, int i, ref ParticleSystem ps)
    {
        if (ps != null)
        {
            ps.transform.position = pos;
            ps.Emit(3);
        }
        else
        {
            GameObject co = Instantiate(breakbrick, pos, Quaternion.identity) as GameObject;
            co.GetComponent<ParticleSystemRenderer>().sharedMaterial = mats[i];
            ps = co.GetComponent<ParticleSystem>();
            ps.transform.SetParent(transform);
            ps.transform.position = pos;
            ps.Emit(3);
            

        }

    }

    /// <summary>
    /// Made on first use and reused after; each call emits 4 particles at pos, keeping its z.
    /// </summary>
    public void breakSnow(Vector3 pos)
    {

        if (snowInstance != null)
        {
            snowInstance.transform.position = pos;
            snowInstance.Emit(4);
        }
        else
        {
            GameObject co = Instantiate(snow, pos, Quaternion.identity) as GameObject;
            snowInstance = co.GetComponent<ParticleSystem>();
            snowInstance.transform.SetParent(transform);
            snowInstance.transform.position = pos;
            snowInstance.Emit(4);


        }
    }

    /// <summary>
    /// Same lazy create-and-reuse pattern as breakSnow, with 4 particles.
    /// </summary>
    public void breakSand(Vector3 pos)
    {

        if (sandInstance != null)
        {
            sandInstance.transform.position = pos;
            sandInstance.Emit(4);
        }
        else
        {
            GameObject co = Instantiate(sand, pos, Quaternion.identity) as GameObject;
            sandInstance = co.GetComponent<ParticleSystem>();
            sandInstance.transform.SetParent(transform);
            sandInstance.transform.position = pos;
            sandInstance.Emit(4);


        }
    }

    /// <summary>
    /// No null check, so Start must have run. The burst size follows the score multiplier, cast to
    /// int: a multiplier of 1.5 gives 30 particles, and 0.04 gives 0.
    /// </summary>
    public void fireworkTrampoline(Vector2 pos)
    {
        fireworks.transform.position = pos;
        fireworksInstance.startColor = GameplayManager.instance.multiplierText.color;
        fireworksInstance.Emit((int)(20 * GameplayManager.instance.scoreMultiplier));
    }

    public void breakGlass(Vector3 pos)
    {
        // A new instance every call, removed after three seconds, so overlapping glass breaks
        // don't cut each other off.
        GameObject co = Instantiate(breakglass, pos, Quaternion.identity) as GameObject;
        Destroy(co, 3.0f);
    }

    public void breakCoin(Vector3 pos)
    {
        // Skipped until Start has made the emitter. z is set to 0 so bursts stay in the board's
        // plane.
        if (breakcoinInstance != null)
        {
            breakcoinInstance.transform.position = new Vector3(pos.x, pos.y, 0);
            breakcoinInstance.Emit(5);
        }
    }

    public void fireBoom(Vector3 pos)
    {
        if (fireboomInstance != null)
        {
            fireboomInstance.transform.position = new Vector3(pos.x, pos.y, 0);
            fireboomInstance.Emit(20);
        }
    }

    /// <summary>
    /// Takes a Vector2 and places the emitter at z 0 before a 10-particle burst.
    /// </summary>
    public void normalCollide(Vector2 pos)
    {
        if (normalInstance != null)
        {
            normalInstance.transform.position = new Vector3(pos.x, pos.y, 0);
            normalInstance.Emit(10);
        }

    }

}
