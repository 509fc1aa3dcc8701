/*
 * Fires hitscan shots as one or more rays spread horizontally. Each ray damages enemies nearest
 * first and stops at obstacles it cannot pierce, or at the first enemy when piercing is SOLID.
 * Every ray leaves a fading tracer.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstantWeapon : Weapon {
	
	public Object hitObject;
	
	public Color tracerStartColor;
	public Color tracerEndColor;
	public int concurrentShots;
	public float spreadAngle;
	public float tracerDuration;
	public float stoppingPower;
	
	public SoundType shootSoundType;
	
	protected override bool attack(Vector3 visualOrigin, Vector3 shotOrigin, Vector3 direction) {
		
		float visualShotOriginDiff;
		// Several pellets all start at the visual origin. A single shot measures the offset from
		// the shot origin along the ray, which pulls tracer ends back to match hit distances taken
		// from the shot origin.
		if (concurrentShots > 1) {
			shotOrigin = visualOrigin;
			visualShotOriginDiff = 0;
		} else {
			visualShotOriginDiff = Vector3.Project(visualOrigin - shotOrigin, direction).magnitude;
		}
		
		List<Enemy> damagedEnemies = new List<Enemy>();
		int numDamagedEnemies = 0;
		if (ammo > 0) {
			SoundsManager.PlaySound(shootSoundType, 1f);
			for (int i = 0; i < concurrentShots; i++) {
				List<Enemy> tickDamagedEnemies = new List<Enemy>();
				Vector3 tracerDirection;
				if (concurrentShots == 1) {
					tracerDirection = Quaternion.AngleAxis(Random.Range(0, 1f) * spreadAngle - spreadAngle * 0.5f, Vector3.up) * direction;
				} else {
					// Pellets spread evenly, so three pellets over 30 degrees point at -10, 0 and
					// 10. A single shot gets a random angle up to half the spread either side.
					tracerDirection = Quaternion.AngleAxis((i + 0.5f) / concurrentShots * spreadAngle - spreadAngle * 0.5f, Vector3.up) * direction;
				}
				Vector3 tracerEnd = visualOrigin + tracerDirection * range;
				RaycastHit[] hits;
				List<RaycastHit> hitsList = new List<RaycastHit>();
				// Rays test only layers 9, 10 and 11.
				int layerMask = (1 << 9);
				layerMask = layerMask | (1 << 10);
				layerMask = layerMask | (1 << 11);
				hits = Physics.RaycastAll(shotOrigin, tracerDirection, range, layerMask);
				foreach (RaycastHit hit in hits) {
					hitsList.Add(hit);
				}
				bool stop = false;
				// RaycastAll returns hits in no set order, so the loop repeatedly takes and
				// removes the nearest one.
				while (hitsList.Count > 0 && !stop) {
					RaycastHit nearestHit = hitsList[0];
					foreach (RaycastHit hit in hitsList) {
						if (hit.distance < nearestHit.distance) {
							nearestHit = hit;
						}
					}
					Enemy enemy = nearestHit.collider.gameObject.GetComponent<Enemy>();
					if (enemy != null && !tickDamagedEnemies.Contains(enemy)) {
						tickDamagedEnemies.Add(enemy);
						bool killed = enemy.Damage(damage, nearestHit.point, tracerDirection * 500f * stoppingPower, destructionEffect, true);
						if (killed && !damagedEnemies.Contains(enemy)) {
							damagedEnemies.Add(enemy);
							numDamagedEnemies++;
						}
						PlayFleshImpactSound();
						if (piercing == Piercing.SOLID) {
							tracerEnd = visualOrigin + tracerDirection * (nearestHit.distance - visualShotOriginDiff);
							stop = true;
						}
					} else {
						
						Obstacle obstacle = nearestHit.collider.gameObject.GetComponent<Obstacle>();
						if (obstacle != null) {
							if (hitObject != null) {
								Instantiate(hitObject, visualOrigin + tracerDirection * (nearestHit.distance - visualShotOriginDiff), Quaternion.LookRotation(tracerDirection));
							}
							if (!obstacle.CanPierce(piercing)) {
								tracerEnd = visualOrigin + tracerDirection * (nearestHit.distance - visualShotOriginDiff);
								stop = true;
							}
						}
					}
					hitsList.Remove(nearestHit);
				}
				LineFader.Create(visualOrigin, tracerEnd, Mathf.Max(tracerDuration, 0.05f), tracerStartColor, tracerEndColor);
			}
		}

		// Ammo drops on every call, even with none left to fire. The result is true once ammo
		// reaches zero, so a weapon holding 1 fires and reports empty.
		return (--ammo <= 0);
	}
	
}
