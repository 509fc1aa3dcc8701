/*
 * Holds the shared sound clips and plays them one-shot through its AudioSource, reachable
 * statically through instance.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {
	
	public AudioClip[] sounds = new AudioClip[21];
	AudioSource aud;
	public static SoundsManager instance {
		get;
		private set;
	}
	
	void Awake () {
		instance = this;	
	}
	// Use this for initialization
	void Start () {
		aud = GetComponent<AudioSource> ();
		
	}
	
	/// <summary>
	/// The SoundType's numeric value indexes sounds, so it must be below the array length; aud is
	/// only fetched in Start, so calls must come after it.
	/// </summary>
	public static void PlaySound (SoundType type, float vol = 1f) {
		instance.aud.PlayOneShot (instance.sounds [(int) type], vol);
	}

	
	public void PlaySound (int type) {
		aud.PlayOneShot (sounds [type]);
	}
}
