/*
 * Forwards play, stop, emit and emission calls to a ParticleSystem on the same GameObject, doing
 * nothing when none is attached. Play is skipped in low-quality mode when disableOnLowQuality is
 * set.
 */
using UnityEngine;

public class ParticleFix : MonoBehaviour {

	public bool playOnAwake;
	public bool clearOnEveryPlay;
	public bool disableOnLowQuality;

	const float smallInterval = 0.005f;

	bool firstPlay = true;

	void Awake() {
		if(GetComponent<ParticleSystem>() != null && playOnAwake){
			Play();
		}
	}

	public void Play(bool withChildren = true) {
		if(disableOnLowQuality && GameData.lowQualityMode == 1) {
			return;
		}
		if(GetComponent<ParticleSystem>() != null){
			if(firstPlay || clearOnEveryPlay) {
				// Simulate with restart clears old particles before a tiny step, on the first play
				// or on every play when clearOnEveryPlay is set.
				GetComponent<ParticleSystem>().Simulate(smallInterval, true, true);
			}
			GetComponent<ParticleSystem>().Play(withChildren);
			firstPlay = false;
		}
	}

	public void Stop(bool withChildren = true) {
		if(GetComponent<ParticleSystem>() != null){
			GetComponent<ParticleSystem>().Stop(withChildren);
		}
	}

	public void Emit(int n) {
		if(GetComponent<ParticleSystem>() != null){
			GetComponent<ParticleSystem>().Emit(n);
		}
	}

	public void SetEmission(int emission) {
		if(GetComponent<ParticleSystem>() != null){
			GetComponent<ParticleSystem>().emissionRate = emission;
		}
	}

	public bool IsPlaying() {
		if(GetComponent<ParticleSystem>() != null){
			return GetComponent<ParticleSystem>().isPlaying;
		}
		return false;
	}


}
