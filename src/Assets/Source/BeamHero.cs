/*
 * Fires an instant beam. primaryAttack spawns the attack effect, raycasts along the aim direction
 * and walks the hits nearest-first, damaging each enemy or turret once, until one of them stops
 * the beam under the piercing setting. The beam effect is then stretched from the attack transform
 * to the stopping point, and an impact effect is placed there. The secondary attack does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BeamHero : Hero {
	public GameObject primaryAttackEffect;
	public GameObject secondaryAttackEffect;
	public Piercing primaryAttackPiercing;
	public Piercing secondaryAttackPiercing;
	public GameObject primaryImpactEffect;
	public GameObject secondaryImpactEffect;
	/// <summary>
	/// Combines physics layers 9, 10, 11, 27 and 28, so the raycast ignores colliders on any other
	/// layer.
	/// </summary>
	private const int layerMask = 1 << 28 | 1 << 27 | 1 << 11 | 1 << 10 | 1 << 9;
	protected override void primaryAttack (Vector3 shotOrigin, Vector3 direction)
	{
		Debug.Log("primary");
		if(primaryAttackEffect != null){
			GameObject effectObj = Instantiate(primaryAttackEffect, transform.position, transform.rotation);
			if(effectObj != null){
				Beam beam = effectObj.GetComponent<Beam>();
				if(beam != null){
					Vector3 beamStart = PrimaryAttackTransform().position;
					// Hit distances are measured from shotOrigin, so this offset turns them into
					// lengths from beamStart. For example, with the start 1 unit ahead and a hit
					// at 6, the beam ends 5 units past beamStart.
					float distAlongDir = Vector3.Project(beamStart - shotOrigin, direction).magnitude;
					List<GameObject> hitGos = new List<GameObject>();
					int numHits = 0;
					PlayPrimaryAttackSound();
					List<GameObject> damaged = new List<GameObject>();
					Vector3 beamDir = direction;
					// If nothing stops the beam, it keeps full range.
					Vector3 beamEnd = beamStart + beamDir * primaryAttackRange;
					RaycastHit[] hits = Physics.RaycastAll(shotOrigin, beamDir, primaryAttackRange, layerMask);
					// RaycastAll returns hits in no guaranteed order. A list lets each pass pick
					// the nearest remaining hit and remove it.
					List<RaycastHit> hitsList = new List<RaycastHit>();
					foreach(RaycastHit rh in hits){
						hitsList.Add(rh);
					}
					bool done = false;
					while(hitsList.Count > 0 && !done){
						RaycastHit closestHit = hitsList[0];
						foreach(RaycastHit rh in hitsList){
							if(rh.distance < closestHit.distance){
								closestHit = rh;
							}
						}
						Enemy enemy = closestHit.collider.gameObject.GetComponent<Enemy>();
						// Checks the collider's parents first, then the collider itself.
						Turret turret = closestHit.collider.gameObject.GetComponentInParent<Turret>();
						if(turret == null){
							turret = closestHit.collider.GetComponent<Turret>();
						}
						// Enemies take precedence over turrets. The damaged list keeps an object
						// with several colliders from being hit twice.
						if(enemy != null && !damaged.Contains(enemy.gameObject)){
							damaged.Add(enemy.gameObject);
							bool dealt = enemy.Damage(primaryAttackDamage, closestHit.point, beamDir * 100.0f * primaryAttackForceMultiplier, primaryAttackDestructionEffect, true);
							if(dealt && !hitGos.Contains(enemy.gameObject)){
								hitGos.Add(enemy.gameObject);
								numHits++;
							}
							// Enemies stop the beam only under None or Flesh piercing.
							if(primaryAttackPiercing == Piercing.None || primaryAttackPiercing == Piercing.Flesh){
								beamEnd = beamStart + beamDir * (closestHit.distance - distAlongDir);
								done = true;
							}
						}else if(turret != null && !damaged.Contains(turret.gameObject)){
							
							damaged.Add(turret.gameObject);
							bool dealt = turret.Damage(primaryAttackDamage);
							if(dealt && !hitGos.Contains(turret.gameObject)){
								hitGos.Add(turret.gameObject);
								numHits++;
							}
							// Turrets stop the beam only when piercing is None.
							if(primaryAttackPiercing == Piercing.None){
								beamEnd = beamStart + beamDir * (closestHit.distance - distAlongDir);
								done = true;
							}
						}else{
							// Only an Obstacle reacts here. Other colliders on the mask neither
							// take damage nor stop the beam.
							Obstacle obstacle = closestHit.collider.gameObject.GetComponent<Obstacle>();
							if(obstacle != null){
								obstacle.Hit(primaryAttackDamage, primaryAttackImpactStrength);
								if(!obstacle.CanPierce(primaryAttackPiercing)){
									beamEnd = beamStart + beamDir * (closestHit.distance - distAlongDir);
									done = true;
								}
							}
						}
						hitsList.Remove(closestHit);
					}
					
					beam.Init(beamStart, beamEnd, 0);
					if(primaryImpactEffect != null){
						Instantiate (primaryImpactEffect, beamEnd, Quaternion.LookRotation(beamDir));
					}
				}
			}
		}
	}
	protected override void secondaryAttack (Vector3 shotOrigin, Vector3 direction)
	{
		
	}
}
