/*
 * Turns off shadows on this object's light when low-quality mode equals 1.
 */
using UnityEngine;

public class ShadowDisabler : MonoBehaviour {

	void Start() {
		if (GameData.lowQualityMode == 1 && GetComponent<Light>() != null) {
			GetComponent<Light>().shadows = LightShadows.None;
		}
	}

}
