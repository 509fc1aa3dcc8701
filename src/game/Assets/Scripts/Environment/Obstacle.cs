/*
 * Gives a scene object a pierce level and hit points: CanPierce tells callers whether a projectile
 * gets through, and Hit blocks, damages or breaks it with matching audio, breaking also freeing
 * its slice column for walking.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

	public bool clearSpaceOnBreak = true;

	public Piercing piercing;

	public bool breakable;
	public ImpactStrength minimumImpact;

	public AudioClip blockAudio;
	public AudioClip damageAudio;
	public AudioClip breakAudio;

	public int health;

	/// <summary>
	/// Levels run None, Flesh, Wood, Metal: true when p is at least this obstacle's level, so a
	/// Wood obstacle is pierced by Wood or Metal but not Flesh.
	/// </summary>
	public bool CanPierce(Piercing p) {
		switch(piercing){
			case Piercing.None :
				return true;
			case Piercing.Flesh :
				if(p == Piercing.None) {
					return false;
				}
				return true;
			case Piercing.Wood :
				if(p == Piercing.None || p == Piercing.Flesh) {
					return false;
				}
				return true;
			case Piercing.Metal :
				if(p == Piercing.None || p == Piercing.Flesh || p == Piercing.Wood) {
					return false;
				}
				return true;
		}
		return false;
	}

	/// <summary>
	/// Same idea for impact: true when strength is at least minimumImpact, with All always
	/// damaging; minimumImpact Medium takes Medium or High but not Low.
	/// </summary>
	public bool DoesImpactDamage(ImpactStrength strength) {
		switch(strength) {
			case ImpactStrength.Low :
				if(minimumImpact == ImpactStrength.None || minimumImpact == ImpactStrength.Low) {
					return true;
				}
				break;
			case ImpactStrength.Medium :
				if(minimumImpact == ImpactStrength.None || minimumImpact == ImpactStrength.Low || minimumImpact == ImpactStrength.Medium) {
					return true;
				}
				break;
			case ImpactStrength.High :
				if(minimumImpact == ImpactStrength.None || minimumImpact == ImpactStrength.Low || minimumImpact == ImpactStrength.Medium || minimumImpact == ImpactStrength.High) {
					return true;
				}
				break;
			case ImpactStrength.All :
				return true;
		}
		return false;
	}

	public virtual void Hit(int damage, ImpactStrength impactStrength) {
		// Destroy waits until end of frame, so this keeps further hits that frame from breaking it
		// again.
		if(health <= 0){
			return;
		}
		if(!breakable || !DoesImpactDamage(impactStrength)){
			if(blockAudio != null){
				GetComponent<AudioSource>().PlayOneShot(blockAudio);
			}
			return;
		}
		health -= damage;
		if(health <= 0) {
			Break();
		}
		else {
			if(damageAudio != null){
				GetComponent<AudioSource>().PlayOneShot(damageAudio);
			}
		}
	}

	protected virtual void Break() {
		if(breakAudio != null) {
			// PlayClipAtPoint is used because this object and its AudioSource are destroyed just
			// below.
			AudioSource.PlayClipAtPoint(breakAudio, transform.position);
		}
		foreach(Gibs g in GetComponentsInChildren<Gibs>()){
			g.StartGibbing();
		}
		MakeSpaceWalkable();
		Destroy(gameObject);
	}

	protected void MakeSpaceWalkable() {
		if(!clearSpaceOnBreak){
			return;
		}
		Slice s = GetComponentInParent<Slice>();
		if(s == null){
			return;
		}
		s.SetWalkability((int)Mathf.Round(transform.position.x), true);
	}

}
