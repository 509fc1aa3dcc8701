/*
 * Sets the global listener volume from the sound-off flag at start. After FadeVolume it ramps the
 * volume linearly over fadeTime seconds. With sound off, neither the ramp nor its trigger does
 * anything.
 */
using UnityEngine;

public class FadeVolumeOut : MonoBehaviour {

	bool fadeIn = false;
	public float fadeTime = 1.5f;
	private	float startTime = -1;

	// Use this for initialization
	void Start () {
		AudioListener.volume = GameData.soundOff == 1 ? 0 : 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameData.soundOff == 1) {
			return;
		}

		if(startTime > 0) {
			if(fadeIn) {

				AudioListener.volume = (Time.time - startTime) / fadeTime;
			}
			else {
				// Example: with fadeTime 1.5, 0.75 s after the trigger the volume is 1 - 0.5 =
				// 0.5.
				AudioListener.volume = 1 - (Time.time - startTime) / fadeTime;
			}
		}

		if(Time.time - startTime > fadeTime) {
			startTime = -1;
		}
	}

	public void FadeVolume() {
		if(GameData.soundOff == 1) {
			return;
		}

		startTime = Time.time;
	}
}
