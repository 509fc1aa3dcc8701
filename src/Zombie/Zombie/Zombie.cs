/*
 * An enemy that sheds its arms as health falls and then bursts into gibs. Damage subtracts from
 * health and acts on what remains: at or below 0 it explodes, at 1 the right arm falls, and at 2
 * the left arm falls. Fire, laser and plain hits each treat the falling pieces differently. Create
 * does not build this type; it returns a Raptor or a Dilophosaurus at random.
 */
using UnityEngine;

public class Zombie : Enemy {
	
	public Gibs leftArm;
	public Gibs rightArm;
	public Transform headTransform;
	
	private bool isScoreZombie = false;
	private bool isFriendZombie = false;
	
	private const float scoreGibsTTLMultiplier = 2f;
	
	
	public Transform HeadTransform() {
		return headTransform;
	}
	
	public static Enemy Create(Slice slice, int x, MainPlayer player = null) {
		
		if(UnityEngine.Random.Range(0, 2) == 0) {
			return Raptor.Create(slice, x);
		} else {
			return Dilophosaurus.Create(slice, x);
		}
	}
	
	new void Awake() {
	}
	
	public override bool Damage(int damage, Vector3 position, Vector3 force, DestructionEffect effect, bool isWeapon = false) {
		// A zombie that is already dead reports true again without exploding a second time.
		if(health <= 0) {
			return true;
		}
		
		// For example, health 3 hit for 1 leaves 2 and drops the left arm, and a second hit leaves
		// 1 and drops the right. Health 3 hit for 2 drops only the right arm.
		health -= damage;
		
		if(health <= 0) {
			
			explode(force, effect, isWeapon);
			
			return true;
			
		} else if(health <= 1) {
			if (isScoreZombie) {
				rightArm.ttl *= scoreGibsTTLMultiplier;
			}
			rightArm.StartGibbing();
			if (effect == DestructionEffect.Fire) {
				Burner burner = rightArm.gameObject.GetComponent<Burner>();
				if (burner != null) {
					burner.Ignite();
				}
				rightArm.AddForce(force);
			}
			else if (effect == DestructionEffect.Laser) {
				Melter melter = rightArm.gameObject.GetComponent<Melter>();
				if (melter != null) {
					melter.Melt();
				}
				rightArm.ZeroGravity();
				rightArm.AddForce(Vector3.up * 12.0f);
			}
			else {
				rightArm.AddForce(force);
			}
		} else if(health <= 2) {
			if (isScoreZombie) {
				leftArm.ttl *= scoreGibsTTLMultiplier;
			}
			leftArm.StartGibbing();
			if (effect == DestructionEffect.Fire) {
				Burner burner = leftArm.gameObject.GetComponent<Burner>();
				if (burner != null) {
					burner.Ignite();
				}
				leftArm.AddForce(force);
			}
			else if (effect == DestructionEffect.Laser) {
				Melter melter = leftArm.gameObject.GetComponent<Melter>();
				if (melter != null) {
					melter.Melt();
				}
				leftArm.ZeroGravity();
				leftArm.AddForce(Vector3.up * 12.0f);
			}
			else {
				leftArm.AddForce(force);
			}
		}
		return false;
	}
	
	/// <summary>
	/// Electricity spawns a shock effect instead of gibbing. Every other effect gibs all child Gibs
	/// the same way Damage treats arms, and both paths end in the base explode.
	/// </summary>
	protected override void explode(Vector3 force, DestructionEffect effect, bool isWeapon = false) {
		if (effect == DestructionEffect.Electricity) {
			ZombieShockEffect.Create(transform);
		}
		else {
			Gibs[] gibs = gameObject.GetComponentsInChildren<Gibs>();
			foreach (Gibs gib in gibs) {
				if (isScoreZombie) {
					gib.ttl *= scoreGibsTTLMultiplier;
				}
				gib.StartGibbing();
				if (effect == DestructionEffect.Fire) {
					Burner burner = gib.gameObject.GetComponent<Burner>();
					if (burner != null) {
						burner.Ignite();
					}
					gib.AddForce(force);
				}
				else if (effect == DestructionEffect.Laser) {
					Melter melter = gib.gameObject.GetComponent<Melter>();
					if (melter != null) {
						melter.Melt();
					}
					gib.ZeroGravity();
					gib.AddForce(Vector3.up * 12.0f);
				}
				else {
					gib.AddForce(force);
				}
			}
		}
		base.explode(force, effect, isWeapon);
	}
	
	protected int ActivationRange() {
		return 3;
	}
}
