/*
 * Writes the sound and graphics choices into GameData and swaps paired buttons so one of each pair
 * shows. Open resyncs the buttons from GameData whenever the menu is shown.
 */
using UnityEngine;

public class SettingsMenuController : MonoBehaviour {
	public GameObject soundOnButton;
	public GameObject soundOffButton;

 	public GameObject graphicsHighButton;
	public GameObject graphicsLowButton;

	public GameObject signOutButton;

	/// <summary>
	/// Muting goes through the global AudioListener volume, with soundOff stored as 1 for off and 0
	/// for on.
	/// </summary>
	public void turnOffSound () {
		AudioListener.volume = 0f;
		GameData.soundOff = 1;
		soundOnButton.SetActive (false);
		soundOffButton.SetActive (true);
	}
	
	public void turnOnSound () {
		AudioListener.volume = 1f;
		GameData.soundOff = 0;
		soundOnButton.SetActive (true);
		soundOffButton.SetActive (false);
	}
	
	/// <summary>
	/// Records low quality as 1 and high as 0, and shows the matching button.
	/// </summary>
	public void SetQualityMode (bool low) {
		GameData.lowQualityMode = low? 1 : 0;

		if (low) {
			graphicsLowButton.SetActive (true);
			graphicsHighButton.SetActive (false);
		} else {
			graphicsLowButton.SetActive (false);
			graphicsHighButton.SetActive (true);
		}
	}
	
	public void SignOut () {
		
	}
	
	/// <summary>
	/// Any value other than 1 counts as sound on or high quality. The sign-out button is always
	/// hidden on open.
	/// </summary>
	public void Open () {
		
		if (GameData.soundOff == 1) {
			soundOnButton.SetActive (false);
			soundOffButton.SetActive (true);
		} else {
			soundOnButton.SetActive (true);
			soundOffButton.SetActive (false);
		}

		if (GameData.lowQualityMode == 1) {
			graphicsLowButton.SetActive (true);
			graphicsHighButton.SetActive (false);
		} else {
			graphicsLowButton.SetActive (false);
			graphicsHighButton.SetActive (true);
		}



	
		signOutButton.SetActive (false);
	}
}
