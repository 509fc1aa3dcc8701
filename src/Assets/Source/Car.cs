/*
 * An obstacle that can drive, flip and crush. Any Enemy entering its trigger takes 999 damage,
 * pushed along the car's facing, with an optional thud. Drive and Flip play their animations only
 * when the names are set. FadeInAudio and FadeOutAudio start a volume ramp that Update advances.
 */
using UnityEngine;

public class Car : Obstacle {
	
	public string driveAnimation = string.Empty;
	public string flipAnimation = string.Empty;
	public AudioClip thudAudio;
	public AudioClip flipAudio;
	private bool fading;
	private float volumeTarget;
	private const float fadeSpeed = 2.0f;
	private float speed;
	
	public void FadeInAudio()
	{
		fading = true;
		GetComponent<AudioSource>().volume = 0.0f;
		volumeTarget = 1.0f;
	}
	public void FadeOutAudio()
	{
		fading = true;
		GetComponent<AudioSource>().volume = 1.0f;
		volumeTarget = 0.0f;
	}
	void OnTriggerEnter(Collider other)
	{
		Enemy enemy = other.GetComponent<Enemy>();
		if(enemy!=null){
			enemy.Damage(999, transform.position, transform.forward * 200.0f, DestructionEffect.None, false);
			if(thudAudio != null){
				GetComponent<AudioSource>().PlayOneShot(thudAudio);
			}
		}
	}
	public void StopParticles()
	{
		foreach(ParticleFix pf in GetComponentsInChildren<ParticleFix>()){
			pf.Stop(true);
		}
	}
	public void PlayParticles()
	{
		foreach(ParticleFix pf in GetComponentsInChildren<ParticleFix>()){
			pf.Play(true);
		}
	}
	public void SetSpeed(float speed)
	{
		this.speed = speed;
	}
	public void Drive()
	{
		if(driveAnimation != string.Empty){
			GetComponent<Animation>().Play(driveAnimation);
		}
	}
	public void Flip()
	{
		if(flipAnimation != string.Empty){
			GetComponent<Animation>().Play(flipAnimation);
			if(flipAudio != null){
				GetComponent<AudioSource>().PlayOneShot(flipAudio);
			}
		}
	}
	/// <summary>
	/// Gives a signed speed along x, negated when the car faces negative x.
	/// </summary>
	public float Speed()
	{
		if(transform.forward.x < 0.0f){
			return -speed;
		}else{
			return speed;
		}
	}
	void Update()
	{
		if(fading){
			GetComponent<AudioSource>().volume = Mathf.MoveTowards(GetComponent<AudioSource>().volume, volumeTarget, Time.deltaTime * fadeSpeed);
			// MoveTowards lands exactly on the target, so this equality ends the fade. At 2 per
			// second, a full fade takes half a second.
			if(GetComponent<AudioSource>().volume == volumeTarget){
				fading = false;
			}
		}
	}
}
