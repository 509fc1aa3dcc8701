using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;

public class PromoButton : MonoBehaviour {

	public GameObject objectToTexture;
	public string textureQueryUrl = "http://www.promo-host.example/crossPromo/icon_ch.png";
	public string destinationQueryUrl_and = "http://www.promo-host.example/crossPromo/url_ch_and.txt";
	public string destinationQueryUrl_ios = "http://www.promo-host.example/crossPromo/url_ch_ios.txt";
	public string destinationQueryUrl_amz = "http://www.promo-host.example/crossPromo/url_ch_amz.txt";

	string destinationUrl = string.Empty;
	
	void Start() {
		if(objectToTexture == null || GameData.numSessions <= 1) {
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);

		foreach(Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = false;
		}

		StartCoroutine( FetchInfo() );
	}

	IEnumerator FetchInfo() {
		string destUrl = destinationQueryUrl_and;
		if(GameData.platform == Platform.AMAZON_TV) {
			destUrl = destinationQueryUrl_amz;
		}

#if UNITY_IOS
		destUrl = destinationQueryUrl_ios;
#endif

		WWW wwwTexture = new WWW (textureQueryUrl);
		yield return wwwTexture;

		if(wwwTexture.error == null || wwwTexture.error == string.Empty) {
			if(wwwTexture.texture != null) {
				// WORKED! Access information
				objectToTexture.GetComponent<Renderer>().material.mainTexture = wwwTexture.texture;

				WWW wwwDestination = new WWW(destUrl);
				yield return wwwDestination;

				if(wwwDestination.error == null || wwwDestination.error == string.Empty) {
					if(wwwDestination.text != string.Empty) {
						destinationUrl = wwwDestination.text;

						if(GameData.promoLink != destinationUrl) {
							GameData.promoLink = destinationUrl;
							GameData.promoPressed = 0;
						} else {
							if(GameData.promoPressed == 1) {
								Destroy(gameObject);
								yield return true;
							}
						}

						foreach(Renderer r in GetComponentsInChildren<Renderer>()) {
							r.enabled = true;
						}
						
					} else {
						Destroy(gameObject);
					}
				} else {
					Destroy(gameObject);
				}
			} else {
				Destroy (gameObject);
			}
		} else {
			Destroy (gameObject);
		}
	}

	public void OnClick() {
		if(destinationUrl == string.Empty) {
			return;
		}
		Analytics.CustomEvent("PressedCrossPromoButton", null);
		Application.OpenURL(destinationUrl);

		GameData.promoPressed = 1;
		Destroy(gameObject);
	}

	public void OnKill() {
		Destroy(gameObject);
	}

}
