/*
 * Ball variant whose jump sound is a random clip from jumps, silent when that array is empty. It
 * can also play an optional gotcha clip.
 */
using UnityEngine;

public class DunkeyBall : Ball
{
    public AudioClip[] jumps;
    public AudioClip gotcha;

    public override void jumpSound()
    {
        if (jumps.Length > 0)
        {
            print(gameObject.name);
            AudioManager.instance.playSound(jumps[Random.Range(0, jumps.Length)]);
        }
    }

    public void playGotcha()
    {
        if (gotcha != null)
        {
            AudioManager.instance.playSound(gotcha);
        }
    }
}
