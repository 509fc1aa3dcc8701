/*
 * A prompt that starts hidden, shows for the countdown given to Show, and hides itself when the
 * countdown runs out. Pausing freezes both the countdown and the optional sideways sway.
 */
using UnityEngine;

public class TutorialGUI : MonoBehaviour {

	public bool sideToSide;
	public float sideToSideDist = 1.0f;
	public float sideToSideSpeed = 1.0f;
	
	private float hideTimer;
	private Vector3 basePos;
	private float sideToSideParam = 0;

	void Start() {
		basePos = transform.position;
		Hide();
	}

	public void Show(float showTime) {
		gameObject.SetActive(true);
		hideTimer = showTime;
	}

	public void Hide() {
		gameObject.SetActive(false);
		hideTimer = 0.0f;
	}

	void Update() {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		if (sideToSide) {
			sideToSideParam = (sideToSideParam + Time.deltaTime * sideToSideSpeed) % (2 * Mathf.PI);
			// Sin spans -1 to 1, so the offset runs from -1.5 to 0.5 times sideToSideDist around
			// basePos.
			transform.position = basePos + Vector3.right * (Mathf.Sin(sideToSideParam) - 0.5f) * sideToSideDist;
		}
		if (hideTimer > 0) {
			hideTimer -= Time.deltaTime;
			if (hideTimer <= 0) {
				Hide();
			}
		}
	}
}
