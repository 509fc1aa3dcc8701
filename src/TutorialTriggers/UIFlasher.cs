using UnityEngine;
using UnityEngine.UI;

public class UIFlasher : MonoBehaviour {

	float period;
	float lastToggle;
	bool isFlashing;

	public void StartFlashing(float period) {
		this.period = period;
		isFlashing = true;
		lastToggle = Time.time;
		gameObject.SetActive(true);
		GetComponent<Image>().enabled = true;
	}

	public void StopFlashing() {
		isFlashing = false;
		gameObject.SetActive(false);
	}

	void Update () {
		if (!isFlashing || Time.time - lastToggle < period) {
			return;
		}
		Image image = GetComponent<Image>();
		image.enabled = !image.enabled;
		lastToggle = Time.time;
	}
}
