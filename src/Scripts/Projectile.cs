using UnityEngine;
using System.Collections.Generic;

public class Projectile : MonoBehaviour {

	public float speed = 20f;
	public float range = 20f;

	private const int layerMask = 1 << 28 | 1 << 27 | 1 << 11 | 1 << 10 | 1 << 9;

	Vector3 direction;
	int damage;
	float forceMultiplier;
	ImpactStrength impactStrength;
	float travelled;
	List<Obstacle> hitObstacles = new List<Obstacle>();

	public void Init(Vector3 origin, Vector3 direction, int damage, float forceMultiplier, ImpactStrength impactStrength) {
		transform.position = origin;
		this.direction = direction.normalized;
		transform.forward = this.direction;
		this.damage = damage;
		this.forceMultiplier = forceMultiplier;
		this.impactStrength = impactStrength;
	}

	void Update () {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		float step = Mathf.Min(speed * Time.deltaTime, range - travelled);
		RaycastHit[] hits = Physics.RaycastAll(transform.position, direction, step, layerMask);
		System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
		foreach (RaycastHit hit in hits) {
			Enemy enemy = hit.collider.gameObject.GetComponent<Enemy>();
			if (enemy != null) {
				enemy.Damage(damage, hit.point, direction * 100.0f * forceMultiplier, DestructionEffect.None, true);
				Stop(hit.point);
				return;
			}
			Obstacle obstacle = hit.collider.gameObject.GetComponent<Obstacle>();
			if (obstacle != null && !hitObstacles.Contains(obstacle)) {
				hitObstacles.Add(obstacle);
				obstacle.Hit(damage, impactStrength);
				if (!obstacle.CanPierce(Piercing.None)) {
					Stop(hit.point);
					return;
				}
			}
		}
		transform.position += direction * step;
		travelled += step;
		if (travelled >= range) {
			Stop(transform.position);
		}
	}

	void Stop(Vector3 point) {
		transform.position = point;
		Destroy(gameObject);
	}
}
