/*
 * Mutes the listener at Start. Once FadeVolume is called, volume ramps from 0 to 1 over fadeTime
 * seconds, and nothing happens while sound is off.
 */
using UnityEngine;

public class FadeVolumeIn : MonoBehaviour {

    public float fadeTime = 1.5f;

    private bool fadeIn = true;

    private float startTime = -1f;

	// Use this for initialization
	void Start () {

        AudioListener.volume = 0;

	}
	
	// Update is called once per frame
	void Update () {

        if (GameData.soundOff == 1)
        {
            return;
        }

        if (startTime > 0)
        {
            if (fadeIn)
            {
                AudioListener.volume = (Time.time - startTime) / fadeTime;
            } else {
                AudioListener.volume = 1 - (Time.time - startTime) / fadeTime;
            }
        }

        // After fadeTime seconds startTime goes back to -1 and the ramp stops.
        if (Time.time - startTime > fadeTime)
        {
            startTime = -1;
        }

	}

    public void FadeVolume()
    {
        if (GameData.soundOff == 1)
        {
            return;
        }

        startTime = Time.time;
    }
}
