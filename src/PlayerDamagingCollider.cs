/*
 * Positions this damage holder, multiplies its local scale component-wise by scale, and destroys
 * it ttl seconds later.
 */
using UnityEngine;

public class PlayerDamagingCollider : MonoBehaviour {

	public int damage;
	
	public void Init (Vector3 position, Vector3 scale, float ttl)
	{
		transform.position = position;
		Vector3 tempScale = transform.localScale;
		tempScale.Scale(scale);
		transform.localScale = tempScale;
		Destroy(gameObject, ttl);
	}
	
}
