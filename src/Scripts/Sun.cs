using UnityEngine;

public class Sun : MonoBehaviour {

	public Color sunnyColor = new Color(1f, 0.95f, 0.85f, 1f);
	public Color rainyColor = new Color(0.55f, 0.6f, 0.7f, 1f);
	public float sunnyIntensity = 1f;
	public float rainyIntensity = 0.4f;
	public float changeTime = 3f;

	static Sun instance;
	Light sunLight;
	float rainAmount;
	float targetRainAmount;

	public static void SetTargetState(SunStateType state) {
		instance.targetRainAmount = state == SunStateType.Rainy ? 1f : 0f;
	}

	void Awake () {
		instance = this;
		sunLight = GetComponent<Light>();
	}

	void Update () {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		rainAmount = Mathf.MoveTowards(rainAmount, targetRainAmount, Time.deltaTime / changeTime);
		sunLight.intensity = Mathf.Lerp(sunnyIntensity, rainyIntensity, rainAmount);
		sunLight.color = Color.Lerp(sunnyColor, rainyColor, rainAmount);
	}
}
