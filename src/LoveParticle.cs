/*
 * Plays a random birth clip whenever the particle count rises from the previous frame. Once the
 * level has started but not ended, it stops emitting and destroys itself a second later.
 */
using UnityEngine;

public class LoveParticle : MonoBehaviour
{
    public AudioClip[] OnBirthSound;
    ParticleSystem particle;
    int numberOfParticles;
    bool kill;
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        int count = particle.particleCount;
        if (count > numberOfParticles)
            AudioManager.instance.playSound(OnBirthSound[Random.Range(0, OnBirthSound.Length)]);
        numberOfParticles = count;
        if (LevelManager.instance.start && !LevelManager.instance.end && !kill)
        
        {
            particle.Stop();
            kill = true;
            Destroy(gameObject, 1);
        }
    }
}
