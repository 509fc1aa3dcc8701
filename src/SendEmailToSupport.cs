/*
 * Opens a mail draft to support with the app name in the subject.
 */
using UnityEngine;

public class SendEmailToSupport : MonoBehaviour {
	
	public string appName = "appName";
	
	public void SendEmail()
	{
		string email = "support@studio.example";
		string subject = MyEscapeURL("Feedback on " + appName);
		string body = MyEscapeURL("");

		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url) {
		// EscapeURL encodes spaces as +, which mailto readers keep literally, so they become %20.
		return WWW.EscapeURL (url).Replace ("+", "%20");
	}
}
