/*
 * Fires one ray that damages each enemy on it, nearest first. From every enemy the ray hits, a
 * chain of arcs reaches other enemies within maxArcArea, and each arc lands after a longer delay
 * than the last. Kills from the delayed arcs are counted at fire time from current health.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightningWeapon : Weapon {
	
	public Object hitObject;
	
	public Color tracerStartColor;
	public Color tracerEndColor;
	public float tracerDuration;
	public float stoppingPower;
	
	public int maxArcs;
	public float maxArcLength;
	public float maxArcArea;
	public float arcDelay;
	
	public SoundType shootSoundType;
	
	protected override bool attack(Vector3 visualOrigin, Vector3 shotOrigin, Vector3 direction) {
		
		int numDamagedEnemies = 0;
		if (ammo > 0) {
			SoundsManager.PlaySound(shootSoundType, 1f);

			List<Enemy> hitEnemies = new List<Enemy>();
			Vector3 tracerDirection = direction;
			// If the ray hits no enemy, the bolt is drawn 3.5 units long. Otherwise it ends at the
			// last, farthest enemy struck.
			Vector3 tracerEnd = visualOrigin + tracerDirection * 3.5f;
			RaycastHit[] hits;
			List<RaycastHit> hitsList = new List<RaycastHit>();
			int layerMask = (1 << 9);
			layerMask = layerMask | (1 << 10);
			layerMask = layerMask | (1 << 11);
			hits = Physics.RaycastAll(shotOrigin, tracerDirection, range, layerMask);
			foreach (RaycastHit hit in hits) {
				hitsList.Add(hit);
			}
			bool stop = false;
			while (hitsList.Count > 0 && !stop) {
				RaycastHit nearestHit = hitsList[0];
				foreach (RaycastHit hit in hitsList) {
					if (hit.distance < nearestHit.distance) {
						nearestHit = hit;
					}
				}
				Enemy enemy = nearestHit.collider.gameObject.GetComponent<Enemy>();
				// hitEnemies is shared with expandArea, so an enemy already reached by an arc is
				// skipped when the ray gets to it.
				if (enemy != null && !hitEnemies.Contains(enemy)) {
					hitEnemies.Add(enemy);
					bool killed = enemy.Damage(damage, nearestHit.point, tracerDirection * 500f * stoppingPower, destructionEffect, true);
					if (killed) {
						numDamagedEnemies++;
					}
					PlayFleshImpactSound();
					tracerEnd = nearestHit.point;
					// Chaining starts from each enemy the ray hits, using the same layers as the
					// ray.
					numDamagedEnemies += expandArea(tracerEnd, hitEnemies, layerMask);
				}
				hitsList.Remove(nearestHit);
			}
			LightningEffect.Create(visualOrigin, tracerEnd, Mathf.Max(tracerDuration, 0.05f), tracerStartColor, tracerEndColor);
		}
		
		return (--ammo <= 0);
	}
	
	private int expand(Vector3 origin, List<Enemy> hitEnemies, int layerMask) {
		int killedEnemies = 0;
		Collider[] colliders;
		List<Collider> collidersList = new List<Collider>();
		colliders = Physics.OverlapSphere(origin, maxArcLength, layerMask);
		foreach (Collider collider in colliders) {
			collidersList.Add(collider);
		}
		while (collidersList.Count > 0 && hitEnemies.Count < maxArcs) {
			Collider nearestCollider = collidersList[0];
			foreach (Collider collider in collidersList) {
				if ((collider.transform.position - origin).sqrMagnitude < (nearestCollider.transform.position - origin).sqrMagnitude) {
					nearestCollider = collider;
				}
			}
			Enemy enemy = nearestCollider.gameObject.GetComponent<Enemy>();
			if (enemy != null && !hitEnemies.Contains(enemy)) {
				hitEnemies.Add(enemy);
				bool killed = enemy.Damage(damage, nearestCollider.transform.position,
					(nearestCollider.transform.position - origin).normalized * 500f * stoppingPower, destructionEffect, true);
				if (killed) {
					killedEnemies++;
				}
				PlayFleshImpactSound();
				
				LightningEffect.Create(origin, nearestCollider.transform.position, Mathf.Max(tracerDuration, 0.05f), tracerStartColor, tracerEndColor);

				if (hitEnemies.Count < maxArcs) {
					return killedEnemies + expand(nearestCollider.transform.position, hitEnemies, layerMask);
				} else {
					return killedEnemies;
				}
			}
			collidersList.Remove(nearestCollider);
		}
		return 0;
	}
	
	/// <summary>
	/// One sphere query around the hit point collects the candidates. The search origin then moves
	/// to each chained enemy, so the next pick is the candidate nearest the previous link, not
	/// nearest the hit point.
	/// </summary>
	private int expandArea(Vector3 origin, List<Enemy> hitEnemies, int layerMask) {
		int killedEnemies = 0;
		Collider[] colliders;
		List<Collider> collidersList = new List<Collider>();
		colliders = Physics.OverlapSphere(origin, maxArcArea, layerMask);
		foreach (Collider collider in colliders) {
			collidersList.Add(collider);
		}
		while (collidersList.Count > 0) {
			Collider nearestCollider = collidersList[0];
			foreach (Collider collider in collidersList) {
				if ((collider.transform.position - origin).sqrMagnitude < (nearestCollider.transform.position - origin).sqrMagnitude) {
					nearestCollider = collider;
				}
			}
			Enemy enemy = nearestCollider.gameObject.GetComponent<Enemy>();
			if (enemy != null && !hitEnemies.Contains(enemy)) {
				// Damage lands later, so a kill is counted now when current health is at or below
				// the damage.
				bool killed = enemy.Health() <= damage;
				if (killed) {
					killedEnemies++;
				}
				
				// The delay grows with the number of enemies already hit. With arcDelay 0.1 and
				// the ray target already listed, the first arc waits 0.1 seconds and the next 0.2.
				// Each arc aims 0.2 units above the enemy's position.
				StartCoroutine(WaitThenDamage(origin, enemy.transform.position + Vector3.up * 0.2f, enemy, arcDelay * hitEnemies.Count));
				origin = nearestCollider.transform.position;
				hitEnemies.Add(enemy);
			}
			collidersList.Remove(nearestCollider);
		}
		return killedEnemies;
	}
	
	/// <summary>
	/// After the delay, applies the damage, plays the impact sound and draws the arc from the
	/// previous link to this enemy.
	/// </summary>
	IEnumerator WaitThenDamage(Vector3 origin, Vector3 position, Enemy enemy, float waitTime) {
		yield return new WaitForSeconds(waitTime);
		enemy.Damage(damage, position, (position - origin).normalized * 500f * stoppingPower, destructionEffect, true);
		PlayFleshImpactSound();
		LightningEffect.Create(origin, position, Mathf.Max(tracerDuration, 0.05f), tracerStartColor, tracerEndColor);
	}
	
}
