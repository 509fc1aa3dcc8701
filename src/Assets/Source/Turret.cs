using UnityEngine;

public class Turret : MonoBehaviour {

	public int health = 3;

	public bool Damage(int damage) {
		if (health <= 0) {
			return false;
		}
		health -= damage;
		if (health <= 0) {
			foreach (Gibs g in GetComponentsInChildren<Gibs>()) {
				g.StartGibbing();
			}
			Destroy(gameObject);
		}
		return true;
	}
}
