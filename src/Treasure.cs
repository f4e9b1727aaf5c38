/*
 * Chest effects: open plays a thud with a shake, rustle plays a rustle, shakes and passes
 * particles to EndLevelUI.startCoins, and Deactivate hides the chest.
 */
using UnityEngine;

public class Treasure : MonoBehaviour {

	public static int coins;
	public ParticleSystem particles;
	public AudioClip thudFX;
	public AudioClip rustleFX;
	int numberOfParticles;

	void Deactivate () {
		gameObject.SetActive(false);
	}

	void open () {
		// sound
		AudioManager.instance.playSound(thudFX);
		Shake.instance.shake(2,3);
	}
	void rustle() {
		AudioManager.instance.playSound(rustleFX);
		Shake.instance.shake(2,2);
		EndLevelUI.instance.startCoins(particles);
	}
}
