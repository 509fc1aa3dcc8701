using UnityEngine;

public class EnemyProjectile : MonoBehaviour {

	public float speed = 8f;
	public float range = 15f;

	private const int playerLayerMask = 1 << 8;

	Vector3 direction;
	float travelled;

	public void Init(Vector3 position, Vector3 direction) {
		transform.position = position;
		this.direction = direction.normalized;
		transform.forward = this.direction;
	}

	void Update () {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		float step = Mathf.Min(speed * Time.deltaTime, range - travelled);
		if (Physics.Raycast(transform.position, direction, step, playerLayerMask)) {
			MainPlayer.Instance.Damage(1);
			Destroy(gameObject);
			return;
		}
		transform.position += direction * step;
		travelled += step;
		if (travelled >= range) {
			Destroy(gameObject);
		}
	}
}
