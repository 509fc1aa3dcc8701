/*
 * Plays the obstacle's animation on every hit. It plays the shake sound only if the obstacle
 * survives, sits within an x range and has a clip.
 */
using UnityEngine;

public class ShakeObstacle : Obstacle {
	
	public AudioClip shakeAudio;
	
	public override void Hit(int damage, ImpactStrength impactStrength) {
		
		this.GetComponent<Animation>().Play();
		base.Hit(damage, impactStrength);
		
		if(this.transform.position.x >= -1f    &&
		   this.transform.position.x < 10.5f &&
		   health > 0  && shakeAudio != null)
		{
			this.GetComponent<AudioSource>().PlayOneShot(shakeAudio);
		}
	}
	
}
