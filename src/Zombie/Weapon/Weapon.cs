/*
 * The base weapon holds stats, an optional model spawned under the player, and a fire cooldown.
 * Attack fires only while the trigger is held and the cooldown has reached period. It passes a
 * muzzle-based visual origin and a player-based shot origin to the virtual attack that subclasses
 * override. Update advances the cooldown on each unpaused frame.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	
	public WeaponType weaponType;
	
	public UnityEngine.Object playerWeaponObject;
	
	public float range;
	
	public int damage;
	
	public float period;
	
	public Piercing piercing;
	
	public DestructionEffect destructionEffect;
	
	/// <summary>
	/// Counts up to period and resets to 0 after each shot; because it starts at 0, with a positive
	/// period the first shot waits a full period.
	/// </summary>
	float timeSinceAttack = 0f;
	
	public float ammo;
	
	protected bool triggerDown = false;
	
	protected PlayerWeaponModel playerWeaponModel;
	
	protected int kills = 0;
	
	public AudioClip fleshImpactSound;
	
	/// <summary>
	/// Parents the spawned model to the player; without playerWeaponObject, playerWeaponModel stays
	/// unset and Attack uses the player position for both origins.
	/// </summary>
	public void StartHolding(MainPlayer p) {
		if (playerWeaponObject != null) {
			GameObject model = Instantiate(playerWeaponObject, p.transform.position, p.transform.rotation) as GameObject;
			model.transform.parent = p.transform;
			playerWeaponModel = model.GetComponent<PlayerWeaponModel>();
		}
	}
	
	/// <summary>
	/// Runs the TearDown hook first, then throws the model off with a fixed force and spin.
	/// </summary>
	public void Discard() {
		TearDown();
		if (playerWeaponModel != null) {
			playerWeaponModel.StopEffects();
			playerWeaponModel.StartGibbing();
			playerWeaponModel.AddForce(
				playerWeaponModel.transform.up * 100.0f +
				playerWeaponModel.transform.right * 40.0f +
				playerWeaponModel.transform.forward * -10.0f
			);
			playerWeaponModel.AddTorque(playerWeaponModel.transform.right * -500.0f);
		}
	}
	
	public virtual void IncrementKills() {
		kills++;
	}
	
	public bool IsAttacking() {
		return triggerDown;
	}
	
	public virtual void TriggerDown() {
		triggerDown = true;
	}
	
	public virtual void TriggerUp() {
		triggerDown = false;
	}
	
	public bool Attack(Vector3 offset, Vector3 direction) {
		bool spent = false;
		
		if (!triggerDown) {
			return spent;
		}
		
		Vector3 visualOrigin, shotOrigin;
		
		// With a muzzle, effects start there, while hits are still computed from the player
		// position plus offset.
		if (playerWeaponModel != null && playerWeaponModel.muzzleTransform != null) {
			visualOrigin = playerWeaponModel.muzzleTransform.position;
			shotOrigin = MainPlayer.Instance.transform.position + offset;
		}
		else {
			visualOrigin = MainPlayer.Instance.transform.position + offset;
			shotOrigin = visualOrigin;
		}
		
		if (timeSinceAttack >= period) {
			spent = attack(
				visualOrigin,
				shotOrigin,
				direction
				);
			timeSinceAttack = 0;
		}
		
		return spent;
	}
	
	
	protected virtual bool attack(Vector3 visualOrigin, Vector3 shotOrigin, Vector3 direction) {
		Debug.Log("Base attack");
		return true;
	}
	
	
	public virtual void Update() {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		// MoveTowards stops at period, so the timer never overshoots it.
		if (timeSinceAttack != period) {
			timeSinceAttack = Mathf.MoveTowards(timeSinceAttack, period, Time.deltaTime);
		}
	}
	
	public virtual bool Advance(float t) {
		return false;
	}
	
	protected void PlayFleshImpactSound() {
		if (this.GetComponent<AudioSource>() != null && fleshImpactSound != null) {
			this.GetComponent<AudioSource>().PlayOneShot(fleshImpactSound);
		}
	}
	
	protected virtual void TearDown() {
		
	}
	
}
