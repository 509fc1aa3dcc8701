/*
 * Plays three configured SoundType slots through SoundsManager, each with its own volume.
 */
using UnityEngine;

public class PlaySoundTypes : MonoBehaviour {
	public SoundType sound1;
	public SoundType sound2;
	public SoundType sound3;
	
	public bool ignoreListenerVolume = false;
	
	public AudioSource aud;
	public float vol1 = 1f;
	public float vol2 = 1f;
	public float vol3 = 1f;
	
	public void PlaySound1 () {
		// ignoreListenerVolume is only turned on while sound is enabled, so with soundOff at 1 the
		// aud source still follows the muted listener.
		aud.ignoreListenerVolume = ignoreListenerVolume && (GameData.soundOff == 0);
		SoundsManager.PlaySound (sound1, vol1);
	}

	public void PlaySound2 () {
		aud.ignoreListenerVolume = ignoreListenerVolume && (GameData.soundOff == 0);
		SoundsManager.PlaySound (sound2, vol2);
	}
	
	public void PlaySound3 () {
		aud.ignoreListenerVolume = ignoreListenerVolume && (GameData.soundOff == 0);
		SoundsManager.PlaySound (sound3, vol3);
	}

	/// <summary>
	/// Puts aud back under the listener volume, whatever the option says.
	/// </summary>
	public void DontIgnoreListener () {
		aud.ignoreListenerVolume = false;
	}
}
