using UnityEngine;

public class SampleTimerWiz : MonoBehaviour {

	public float duration = 3600f;

	float endTime;

	void Awake () {
		endTime = Time.time + duration;
	}

	public string GetTimeLeftString() {
		int left = Mathf.CeilToInt(endTime - Time.time);
		if (left <= 0) {
			return "END";
		}
		return (left / 3600) + ":" + (left / 60 % 60).ToString("00") + ":" + (left % 60).ToString("00");
	}
}
