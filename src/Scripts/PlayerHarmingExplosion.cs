/*
 * Self-destructing explosion: Start plays the grenade sound, removes the light at half of duration
 * and the object at full duration. Force pushes a target outward horizontally and upward, and
 * Damage gives directDamage within one unit of the centre, else splashDamage.
 */
using UnityEngine;

public class PlayerHarmingExplosion : MonoBehaviour {

	public float duration;
	public int directDamage;
	public int splashDamage;

	public Vector3 Force(Vector3 pos) {
		Vector3 temp = pos - transform.position;
		temp.y = 0.0f;
		return temp.normalized * Mathf.Min(200.0f) + (Vector3.up * 250.0f);
	}

	public int Damage(Vector3 position) {
		if( (transform.position - position).sqrMagnitude <= 1.0f ) {
			return directDamage;
		} else {
			return splashDamage;
		}
	}

	// Use this for initialization
	void Start () {
		SoundsManager.PlaySound( SoundType.GRENADE, 1.0f );

		Destroy(gameObject, duration);
		Destroy(GetComponent<Light>(), duration / 2.0f);
	}

}
