/*
 * A Weapon whose ammo acts as fuel: Advance burns idleBurnRate per unit of t and each attack burns
 * attackBurnRate, and both return true when it runs out so the caller removes the weapon. Attacks
 * sphere-cast on layer 9 and hit each Enemy once, nearest first. Advance also starts the audio on
 * its first call and fades the attack sound toward on or off settings with the trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeleeWeapon : Weapon {
	public Object hitObject;
	public float radius;
	public float stoppingPower;
	public float idleBurnRate;
	public float attackBurnRate;

	public AudioSource idleAudioSource;
	public AudioSource attackingAudioSource;

	float attackAudioIntensity;
	const float attackAudioSpeed = 2f;
	float offAttackPitch;
	float onAttackPitch;

	bool isInitialized;

	public override void IncrementKills() {
		kills++;
	}

	protected override bool attack(Vector3 visualOrigin, Vector3 shotOrigin, Vector3 direction) {
		if(ammo > 0f) {
			List<Enemy> hitEnemies = new List<Enemy>();
			RaycastHit[] hits;
			List<RaycastHit> sortedHits = new List<RaycastHit>();
			int layerMask = 1 << 9;
			hits = Physics.SphereCastAll(shotOrigin, radius, direction, range, layerMask);
			foreach(RaycastHit h in hits) {
				sortedHits.Add(h);
			}
			// Repeatedly extracts the nearest hit, so damage and knockback apply in distance
			// order; hitEnemies keeps an enemy with several colliders from being hit twice.
			while(sortedHits.Count > 0){
				RaycastHit nearest = sortedHits[0];
				foreach(RaycastHit sh in sortedHits){
					if(sh.distance<nearest.distance){
						nearest = sh;
					}
				}
				Enemy enemy = nearest.collider.gameObject.GetComponent<Enemy>();
				if(enemy != null && !hitEnemies.Contains(enemy)) {
					hitEnemies.Add(enemy);
					bool killed = enemy.Damage(damage, nearest.point, direction*500f * stoppingPower, destructionEffect, true);
					if(killed) {
					    IncrementKills();
					}
					PlayFleshImpactSound();
				}
				sortedHits.Remove(nearest);
			}
		}
		// Fuel is spent on every attack call, even with none left or nothing hit.
		ammo -= attackBurnRate;
		if(ammo <= 0f && GetComponent<AudioSource>() != null) {
			GetComponent<AudioSource>().volume = 0f;
		}
		return ammo <= 0f; // remove weapon
	}

	public override void TriggerDown() {
		base.TriggerDown();
		if(playerWeaponModel != null) {
			playerWeaponModel.PlayEffects();
		}
	}

	public override void TriggerUp() {
		base.TriggerUp();
		if(playerWeaponModel != null) {
			playerWeaponModel.StopEffects();
		}
	}

	public override bool Advance(float t) {
		if(!isInitialized){
			Init();
		}
		if(attackingAudioSource != null){
			// At 2 per second, volume goes from 0 to 1 in half a second.
			attackingAudioSource.volume = Mathf.MoveTowards(attackingAudioSource.volume, triggerDown ? 1 : 0, Time.deltaTime * attackAudioSpeed);
			attackingAudioSource.pitch = Mathf.MoveTowards(attackingAudioSource.pitch, triggerDown ? onAttackPitch : offAttackPitch, Time.deltaTime * attackAudioSpeed);
		}
		ammo -= idleBurnRate * t;
		return ammo <= 0f; // remove weapon
	}

	void Init() {
		if(idleAudioSource != null){
			idleAudioSource.Play();
		}
		if(attackingAudioSource != null) {
			onAttackPitch = attackingAudioSource.pitch;
			// Off pitch is a quarter of the authored pitch: 1 idles at 0.25 and ramps back to 1
			// while the trigger is held.
			offAttackPitch = attackingAudioSource.pitch / 4f;
			attackingAudioSource.volume = 0f;
			attackingAudioSource.pitch = offAttackPitch;
			attackingAudioSource.Play();
		}
		isInitialized = true;
	}

	protected override void TearDown() {
		Debug.Log("chainsaw teardown");
		if(idleAudioSource != null) {
			idleAudioSource.Stop();
			idleAudioSource.volume = 0f;
			Destroy(idleAudioSource);
			Debug.Log("stopped idle");
		}
		if(attackingAudioSource != null) {
			attackingAudioSource.Stop();
			attackingAudioSource.volume = 0f;
			Destroy(attackingAudioSource);
			Debug.Log("stopped attack");
		}
		base.TearDown();
	}



}
