/*
 * Controls the title menu: its camera and recording sub-menu, a social sub-menu, the banner ad and
 * a dismiss button. RecordingManager's SettingsChanged event calls UpdateRecordingUI, which keeps
 * each on/off button pair matching recording and face cam support and whether they are enabled.
 * Run resets the menu each time it is shown, Disable animates it out and deactivates it, and the
 * static DismissOverlay lets other code press the dismiss button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class StartMenuController : MonoBehaviour {

	public GameObject cameraButton;
	public GameObject socialVideosButton;
	
	public GameObject recordingButton;
	public GameObject recordingOffButton;
	
	public GameObject faceCamButton;
	public GameObject faceCamOffButton;

	public Animation anim;
	public Animation everyplayAnim;
	public GameObject socialButton;
	public GameObject facebookButton;
	public GameObject twitterButton;
	public GameObject youtubeButton;
	public GameObject heartButton;
	public Animation socialAnim;
	public GameObject dismissButton;
	
	
	/// <summary>
	/// Shared by all instances so the static DismissOverlay can reach a dismiss button. Start fills
	/// it only while empty, and Unity's null check makes a destroyed button count as empty again.
	/// </summary>
	static GameObject db;
	bool doneInitialTitle;
	bool epMenuOpen;
	bool socialMenuOpen;

	/// <summary>
	/// Subscribing here needs RecordingManager.Instance to exist before this object wakes.
	/// </summary>
	void Awake () {
		RecordingManager.Instance.SettingsChanged += UpdateRecordingUI;
	}
	
	void Start () {
		if ( db == null ) {
			db = dismissButton;
		}
	}
	
	/// <summary>
	/// Sub-buttons are only touched while epMenuOpen. An unsupported feature hides both buttons of
	/// its pair; otherwise exactly one shows, matching the enabled state.
	/// </summary>
	void UpdateRecordingUI() {
		if ( !RecordingManager.Instance.IsEveryplaySupported() ) {
			everyplayAnim.gameObject.SetActive(false);
			cameraButton.SetActive(false);
		} 
		else {
			cameraButton.SetActive(true);
			if ( epMenuOpen ) {
				socialVideosButton.SetActive(true);
			
				if ( !RecordingManager.Instance.IsFaceCamSupported() ) {
					faceCamButton.SetActive(false);
					faceCamOffButton.SetActive(false);
				} 
				else {
					if ( RecordingManager.Instance.IsFaceCamEnabled() ) {
						faceCamButton.SetActive(true);
						faceCamOffButton.SetActive(false);
					} 
					else {
						faceCamButton.SetActive(false);
						faceCamOffButton.SetActive(true);
					}
				}
			
			
			
			
			
				if ( !RecordingManager.Instance.IsRecordingSupported() ) {
					recordingButton.SetActive(false);
					recordingOffButton.SetActive(false);
				} 
				else {
					if ( RecordingManager.Instance.IsRecordingEnabled() ) {
						recordingButton.SetActive(true);
						recordingOffButton.SetActive(false);
					} 
					else {
						recordingButton.SetActive(false);
						recordingOffButton.SetActive(true);
					}
				}
			}
		}
	}
	public void ToggleRecordingButton() {
		RecordingManager.Instance.ToggleRecording();
	}

	public void ToggleFaceCamButton() {
		RecordingManager.Instance.ToggleFaceCam();
	}
	/// <summary>
	/// Toggles the sub-menu. Buttons are refreshed before the in animation, while closing only
	/// plays the out animation.
	/// </summary>
	public void OpenEPMenu () {
		if (!epMenuOpen) {
			epMenuOpen = true;
			
			UpdateRecordingUI();
			
			everyplayAnim.Play ("everyPlayuiIn");
		} else {
			epMenuOpen = false;
			everyplayAnim.Play ("everyPlayuiOut");
		}
	}
	
	public void OpenSocialMenu () {
		if (!socialMenuOpen) {
			socialMenuOpen = true;
			socialAnim.Play ("socialUiIn");
		} else {
			socialMenuOpen = false;
			socialAnim.Play ("socialUiOut");
		}
	}

	void Update () {

	}

	/// <summary>
	/// Every show starts with the sub-menu closed and its buttons hidden, and the heart button
	/// appears only if a rewarded ad is loaded at this moment.
	/// </summary>
	public void Run () {
		if ( !RecordingManager.Instance.IsEveryplaySupported() ) {
			everyplayAnim.gameObject.SetActive(false);
			cameraButton.SetActive(false);
		} 
		else {
			cameraButton.SetActive(true);
			socialVideosButton.SetActive(false);
			recordingButton.SetActive(false);
			recordingOffButton.SetActive(false);
			faceCamButton.SetActive(false);
			faceCamOffButton.SetActive(false);
		
			everyplayAnim.gameObject.SetActive(true);
		}

		epMenuOpen = false;

		AdController.Instance ().ShowBannerAd ();
		heartButton.SetActive (AdController.IsRewardedLoaded());
	}

	/// <summary>
	/// Plays the intro, sets up the menu, then loads the Play scene by name.
	/// </summary>
	public void RunWithIntro () {
		anim.Play ("TitleIn");
		doneInitialTitle = true;
		
		Run ();

		Application.LoadLevel ("Play");
	}

	public void Dismiss () {
		Disable ();
	}

	/// <summary>
	/// The object stays active for 0.26 seconds so TitleOut can start playing before it is switched
	/// off.
	/// </summary>
	public void Disable () {
		anim.Play ("TitleOut");
		AdController.Instance ().HideBannerAd ();
		StartCoroutine (SetInactiveTimed ());
	}

	IEnumerator SetInactiveTimed () {
		yield return new WaitForSeconds (0.26f);
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Sends a submit event to the stored dismiss button, running its submit handlers; does nothing
	/// if no button was stored.
	/// </summary>
	public static void DismissOverlay () {
		if (db == null) {
			return;
		}
		Debug.Log ("dismiss");
		PointerEventData p = new PointerEventData (EventSystem.current);
		ExecuteEvents.Execute (db, p, ExecuteEvents.submitHandler);
	}
}
