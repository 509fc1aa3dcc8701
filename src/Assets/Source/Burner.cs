/*
 * Ignite starts every particle effect and light and marks the object as burning for IsBurning.
 */
using UnityEngine;

public class Burner : MonoBehaviour {
	public ParticleFix[] particles;
	public Light[] lights;
	private bool isBurning;
	
	public void Ignite()
	{
		foreach(ParticleFix pf in particles){
			pf.Play(true);
		}
		foreach(Light lit in lights){
			lit.enabled = true;
		}
		isBurning = true;
	}
	public bool IsBurning()
	{
		return isBurning;
	}
}
