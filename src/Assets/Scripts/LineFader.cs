/*
 * Draws a straight two-point line that fades toward transparent and destroys itself after the
 * given duration.
 */
using UnityEngine;

public class LineFader : MonoBehaviour {

	private float fadeSpeed;
	private LineRenderer lineRenderer;
	private Color startColor;
	private Color endColor;

	public static void Create(Vector3 p0, Vector3 p1, float duration, Color startColor, Color endColor) {
		GameObject fadeLine = PrefabFactory.Instance.CreateLineFader();
		LineRenderer lineRenderer = fadeLine.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, p0);
		lineRenderer.SetPosition(1, p1);
		LineFader fader = fadeLine.GetComponent<LineFader>();
		// At this rate the more opaque end reaches zero at the duration; alpha 0.8 over 0.2
		// seconds drops by 4 per second.
		fader.fadeSpeed = Mathf.Max(startColor.a, endColor.a) / duration;
		fader.lineRenderer = lineRenderer;
		fader.startColor = startColor;
		fader.endColor = endColor;
		lineRenderer.SetColors(fader.startColor, fader.endColor);
		
		Destroy(fadeLine, duration);
	}

	void Update() {
		// Pausing stops the fade, but this check does not delay the timed Destroy from Create.
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		startColor = new Color(startColor.r, startColor.g, startColor.b, startColor.a - Time.deltaTime * fadeSpeed);
		endColor = new Color(endColor.r, endColor.g, endColor.b, endColor.a - Time.deltaTime * fadeSpeed);
		lineRenderer.SetColors(startColor, endColor);
	}
}
