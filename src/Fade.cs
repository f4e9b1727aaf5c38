/*
 * Screen fade overlay kept as a single static instance: a duplicate created in a later scene asks
 * the existing instance to fade in and then destroys itself. The static isYellow records whether
 * the last fade-out used yellow, so the next fade-in uses the same colour. The static skip flag
 * makes one fade-in instant.
 */
using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour
{
    public static Fade instance;
    public static bool skip;
    SpriteRenderer renderer;
    Color black;
    Color yellow;

    public static bool isYellow;
    void Awake()
    {
        if (instance != null)
        {
            instance.fadeFromBlack();
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        renderer = GetComponent<SpriteRenderer>();
        black = new Color(28f/255f,15f/255f,31f/255f);
        yellow = new Color(0.8235294f, 0.5921569f, 0);

        fadeFromBlack();
    }

    public void fadeToBlack()
    {
        StartCoroutine(fadeO(black));
        isYellow = false;
    }

    public void fadeToYellow()
    {
        StartCoroutine(fadeO(yellow));
        isYellow = true;
    }

    public void fadeFromBlack()
    {
        if (skip)
        {
            skip = false;
            renderer.color = new Color(black.r, black.g, black.b, 0);
        }
        else
        {
            if (isYellow)
            {
                StartCoroutine(fadeI(yellow));
            }
            else
            {
                StartCoroutine(fadeI(black));
            }
        }
    }

    public void fadeFromYellow()
    {
        if (skip)
        {
            skip = false;
            renderer.color = new Color(yellow.r, yellow.g, yellow.b, 0);
        }
        else
        {
            StartCoroutine(fadeI(yellow));
        }
    }

    IEnumerator fadeO(Color c)
    {
        float alpha = 0;
        while(alpha < 1)
        {
            // Alpha rises by 3 per second, so a fade takes about a third of a second, which at 60
            // frames per second is 20 steps of 0.05.
            alpha += Time.deltaTime*3;
            renderer.color = new Color(c.r, c.g, c.b, alpha);
            yield return null;
     	}
        renderer.color = new Color(c.r, c.g, c.b, 1);
    }

    IEnumerator fadeI(Color c)
    {
        float alpha = 0;
        while(alpha < 1)
        {
            alpha += Time.deltaTime*3;
            renderer.color = new Color(c.r, c.g, c.b, 1-alpha);
            yield return null;
     	}
        renderer.color = new Color(c.r, c.g, c.b, 0);
        // Resetting the flag here means the yellow choice lasts for exactly one fade-in.
        isYellow = false;
    }
}
