using UnityEngine;

public class Beam : MonoBehaviour {

	public Color color = Color.white;
	public float fadeTime = 0.3f;

	LineRenderer lineRenderer;
	float fadeStart;

	public void Init(Vector3 start, Vector3 end, float delay) {
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, start);
		lineRenderer.SetPosition(1, end);
		lineRenderer.SetColors(color, color);
		fadeStart = Time.time + delay;
		Destroy(gameObject, delay + fadeTime);
	}

	void Update () {
		if (Time.time < fadeStart) {
			return;
		}
		Color c = new Color(color.r, color.g, color.b, color.a * Mathf.Clamp01(1f - (Time.time - fadeStart) / fadeTime));
		lineRenderer.SetColors(c, c);
	}
}
