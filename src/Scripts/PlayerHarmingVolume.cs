/*
 * Trigger that damages any MainPlayer entering it by damage, passing false, and plays damageAudio
 * once through its AudioSource when a clip is set.
 */
using UnityEngine;

public class PlayerHarmingVolume : MonoBehaviour {

	public int damage;
	public AudioClip damageAudio;

	void OnTriggerEnter (Collider other) {
		MainPlayer player = other.GetComponent< MainPlayer >();
		if (player != null) {
			player.Damage(damage, false);
			if (damageAudio != null) {
				GetComponent<AudioSource>().PlayOneShot(damageAudio);
			}
		}
	}
}
