/*
 * Plays one of three clips at this object's position, each with its own volume. PlayClipAtPoint
 * uses a temporary source, so playback continues even if this object goes away.
 */
using UnityEngine;

public class PlaySounds : MonoBehaviour {

	public AudioClip sound1;
	public AudioClip sound2;
	public AudioClip sound3;
	
	public float vol1 = 1;
	public float vol2 = 1;
	public float vol3 = 1;

	public void PlaySound1() {
		AudioSource.PlayClipAtPoint(sound1, transform.position, vol1);
	}

	public void PlaySound2() {
		AudioSource.PlayClipAtPoint(sound2, transform.position, vol2);
	}

	public void PlaySound3() {
		AudioSource.PlayClipAtPoint(sound3, transform.position, vol3);
	}
}
