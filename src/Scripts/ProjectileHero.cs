/*
 * Hero whose primary attack spawns primaryAttackEffect at the hero. When that object carries a
 * Projectile, it is initialised from the primary attack transform's position with the primary
 * damage, force and impact values, and the primary sound plays. The secondary attack does nothing.
 */
using UnityEngine;

public class ProjectileHero : Hero {

	public GameObject primaryAttackEffect;
	public GameObject secondaryAttackEffect;

	public Piercing primaryAttackPiercing;
	public Piercing secondaryAttackPiercing;

	protected override void primaryAttack(Vector3 shotOrigin, Vector3 direction) {
		Debug.Log("primary");
		if(primaryAttackEffect != null) {
			GameObject p = Instantiate(primaryAttackEffect, transform.position, transform.rotation);
			Projectile proj = p.GetComponent<Projectile>();
			if(proj != null) {
				Vector3 origin = PrimaryAttackTransform().position;
				proj.Init(origin, direction, primaryAttackDamage, primaryAttackForceMultiplier, primaryAttackImpactStrength);

				PlayPrimaryAttackSound();
			}
		}
	}
	
	protected override void secondaryAttack(Vector3 shotOrigin, Vector3 direction) {

	}
}
