/*
 * Melt starts each listed particle effect, turns on each listed light, and sets the flag IsMelting
 * reports.
 */
using UnityEngine;

public class Melter : MonoBehaviour {

	public ParticleFix[] particles;
	public Light[] lights;

	bool isMelting;
	
	public void Melt() {
		foreach(ParticleFix pf in particles) {
			pf.Play();
		}
		foreach(Light l in lights) {
			l.enabled = true;
		}
		isMelting = true;
	}

	public bool IsMelting() {
		return isMelting;
	}

	

}
