/*
 * Plays the assigned shake animation whenever a collider carrying a Shocker enters this trigger.
 */
using UnityEngine;

public class ObstacleShaker : MonoBehaviour{
	
	public Animation shakeAnimation;
	
	void OnTriggerEnter (Collider other) {
		
		Shocker shocker = other.gameObject.GetComponent<Shocker>();
		if(shocker != null && shakeAnimation != null)
		{
			shakeAnimation.Play();
		}
	}
	
}
