using UnityEngine;

public class DeathCamera : MonoBehaviour {

	public static DeathCamera Instance;

	public int width = 512;
	public int height = 512;

	void Awake () {
		Instance = this;
	}

	public void TakeScreenshot() {
		Camera cam = GetComponent<Camera>();
		if (cam.targetTexture == null) {
			cam.targetTexture = new RenderTexture(width, height, 24);
		}
		cam.enabled = true;
	}
}
