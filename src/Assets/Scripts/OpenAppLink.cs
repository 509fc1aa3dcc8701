/*
 * Opens store and social links. The social button tries the app link first and falls back to the
 * web page, unless the app is left and resumed within one second.
 */
using UnityEngine;
using System.Collections;

public class OpenAppLink : MonoBehaviour {

	private bool gotPressed = false;
	private bool leftApp = false;

	private string iosAppUrl = "https://itunes.apple.com/app/jurassic-hopper/idYOUR_APPSTORE_ID";
	private string andAppUrl = "market://details?id=com.garsarel.jurassichopper";
	private string amzAppUrl = "http://www.amazon.com/gp/mas/dl/android?p=YOUR_PACKAGE_NAME";
	private string fbId = "YOUR_FACEBOOK_PAGE_ID";
	private string twitterUrl = "";
	private string youtubeUrl = "";

	// Use this for initialization
	void Start () {
	}

	public void OpenAppUrl() {
		Application.OpenURL(andAppUrl);
	}

	public void OpenFBUrl() {
		leftApp = false;
		StartCoroutine(OpenFacebookPage());
		gotPressed = true;
	}

	void OnApplicationPause(bool pauseStatus) {
		// Resuming after a press means the app link took the user away, which tells the coroutine
		// to skip the web fallback.
		if(pauseStatus == false && gotPressed == true) {
			gotPressed = false;
			leftApp = true;
		}
	}

	private IEnumerator OpenFacebookPage() {
		Application.OpenURL("fb://profile/"+fbId);

		// Waits one second to give the pause and resume callbacks a chance to set leftApp before
		// the fallback is decided.
		yield return new WaitForSeconds(1);

		if(leftApp) {
			leftApp = false;
		}
		else {
			Application.OpenURL("https://www.facebook.com/"+fbId);
		}
	}

	public void OpenTwitterUrl() {
		Application.OpenURL(twitterUrl);
	}

	public void OpenYoutubeUrl() {
		Application.OpenURL(youtubeUrl);
	}
}
