using UnityEngine;

public class PlayerWeaponModel : Gibs {

	public Transform muzzleTransform;

	public void PlayEffects() {
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
			ps.Play();
		}
	}

	public void StopEffects() {
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
			ps.Stop();
		}
	}
}
