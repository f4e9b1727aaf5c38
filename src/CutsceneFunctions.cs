/*
 * Cutscene actions that move the camera, switch lighting and music, shake the screen, toggle lava
 * particles, type text letter by letter and load the next scene. The typing delay is shared state:
 * setSpeed sets it, and each finished typer call halves it for the next line.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutsceneFunctions : MonoBehaviour
{
    private float speed = 0.17f;
    public Text t;
    public Animator flamey;
    public AudioClip[] textFX;
    public AudioSource source;
    public AudioClip shutFX;
    // Use this for initialization
    void Start()
    {
        if (Music.instance != null)
        {
            // Music is muted and stopped here; turnOnLights brings it back at full volume.
            Music.instance.source.volume = 0;
            Music.instance.source.Stop();
        }
    }

    void moveCamera()
    {
        Camera.main.transform.localPosition = new Vector3(-0.37f, 7.11f, -3.58f);
        Camera.main.transform.localRotation = Quaternion.Euler(30, 498.3f, 0);
    }

    void turnOnLights()
    {
        RenderSettings.ambientLight = Color.white;
        Music.instance.source.volume = 1;
        Music.instance.source.Play();
        Shake.instance.shake(1, 1);
    }

    void title()
    {
        Application.LoadLevel("title");
    }

    void boss()
    {
        Application.LoadLevel("level_3_31");
    }

    void stopMusic()
    {
        Music.instance.source.Stop();
        source.PlayOneShot(shutFX);
    }

    void type(string s)
    {
        StartCoroutine(typer(s));
        Shake.instance.shake(1, 1);
    }

    void red()
    {
        t.color = Color.red;
    }

    void shake(int s)
    {
        Shake.instance.shake(s, 0.7f);
        Invoke("erupt", 1.2f);
    }

    void erupt()
    {
        GameObject.Find("LavaDie").GetComponent<ParticleSystem>().enableEmission = true;
    }

    void stoperupt()
    {
        GameObject.Find("LavaDie").GetComponent<ParticleSystem>().enableEmission = false;
    }

    IEnumerator typer(string s)
    {
        int x = 0;
        while (x < s.Length)
        {
            t.text = s.Substring(0, x + 1);
            // Spaces appear silently; every other character plays a random clip from textFX.
            if (!t.text.Substring(x, 1).Equals(" "))
            {
                source.PlayOneShot(textFX[Random.Range(0, textFX.Length)]);
            }
            yield return new WaitForSeconds(speed);
            x++;
        }
        // Each finished line types faster: from 0.17 the delay goes to 0.085, then 0.0425, then
        // 0.02125, which is at or below 0.026 and so resets to 0.12.
        speed = speed / 2;
        if (speed <= 0.026f)
        {
            speed = 0.12f;
        }
    }

    void setSpeed(float f)
    {
        speed = f;
    }

    void setFlameySpeed(float x)
    {
        flamey.speed = x;
    }
}
