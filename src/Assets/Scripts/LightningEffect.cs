/*
 * Draws a jagged lightning line. Create lays out twelve points between two ends with random
 * horizontal jitter. Update fades both colours toward transparent over the duration and, every
 * perturbPeriod, jitters the inner points again.
 */
using UnityEngine;

public class LightningEffect : MonoBehaviour {

	private float fadeSpeed;
	private LineRenderer lineRenderer;
	private Color startColor;
	private Color endColor;
	/// <summary>
	/// The prefab's LineRenderer must hold at least this many positions for every SetPosition index
	/// to be valid.
	/// </summary>
	private const int numPositions = 12;
	private Vector3[] positions = new Vector3[numPositions];
	public float perturbPeriod;
	public float perturbAmount;
	private float nextPerturb;

	public static void Create(Vector3 p0, Vector3 p1, float duration, Color startColor, Color endColor) {
		GameObject fadeLine = PrefabFactory.Instance.CreateLightningEffect();
		LineRenderer lineRenderer = fadeLine.GetComponent<LineRenderer>();
		LightningEffect lightningEffect = fadeLine.GetComponent<LightningEffect>();
		
		for (int j = 0; j < numPositions; j++) {
			Vector3 position;
			if (j == 0) {
				position = p0;
			} else if (j == numPositions - 1) {
				position = p1;
			} else {
				// Inner points 1 to 10 sit at j/12 of the way, offset in x and z only, by up to
				// perturbAmount each.
				position = (Vector3.Lerp(p0, p1, ((float)j) / numPositions) +
					new Vector3(Random.Range(-lightningEffect.perturbAmount, lightningEffect.perturbAmount), 0,
							Random.Range(-lightningEffect.perturbAmount, lightningEffect.perturbAmount)));
			}
			lineRenderer.SetPosition(j, position);
			lightningEffect.positions[j] = position;
		}
		
		// At this rate the more opaque end reaches zero as the object is destroyed; alpha 1 over
		// 0.5 seconds drops by 2 per second.
		lightningEffect.fadeSpeed = Mathf.Max(startColor.a, endColor.a) / duration;
		lightningEffect.lineRenderer = lineRenderer;
		lightningEffect.startColor = startColor;
		lightningEffect.endColor = endColor;
		lineRenderer.SetColors(lightningEffect.startColor, lightningEffect.endColor);
		
		Destroy(fadeLine, duration);
		lightningEffect.nextPerturb = Time.time + lightningEffect.perturbPeriod;
	}

	void Update() {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		startColor = new Color(startColor.r, startColor.g, startColor.b, startColor.a - Time.deltaTime * fadeSpeed);
		endColor = new Color(endColor.r, endColor.g, endColor.b, endColor.a - Time.deltaTime * fadeSpeed);
		lineRenderer.SetColors(startColor, endColor);
		if (Time.time > nextPerturb) {
			// Offsets are added to the current points, so the jitter builds up like a random walk
			// while both ends stay fixed.
			for (int i = 1; i < numPositions - 1; i++) {
				positions[i] += new Vector3(Random.Range(-perturbAmount, perturbAmount), 0,
						Random.Range(-perturbAmount, perturbAmount));
				lineRenderer.SetPosition(i, positions[i]);
			}
			nextPerturb = Time.time + perturbPeriod;
		}
	}

}
