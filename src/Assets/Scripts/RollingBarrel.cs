using UnityEngine;

public class RollingBarrel : MonoBehaviour {

	public int damage = 1;
	public float range = 20f;

	private float speed;
	private float travelled;

	public void SetSpeed(float speed) {
		this.speed = speed;
	}

	void Update () {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		float step = speed * Time.deltaTime;
		transform.position += transform.forward * step;
		travelled += Mathf.Abs(step);
		if (travelled >= range) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider other) {
		MainPlayer player = other.GetComponent<MainPlayer>();
		if (player != null) {
			player.Damage(damage, false);
		}
	}
}
