/*
 * Loads one of fourteen hero prefabs and then drives its attacks, sounds, hovering and death
 * visuals. PrimaryAttack and SecondaryAttack pass through one gate that needs the trigger held and
 * the cooldown elapsed. Each then plays an attack animation and calls the overridable
 * primaryAttack or secondaryAttack. Playing an attack animation records which attack transform
 * matches it, so the transform getters reflect the most recent animation. Update bobs the model
 * and refills the cooldown unless the game is paused.
 */
using UnityEngine;
using System.Collections;

public class Hero : MonoBehaviour {

	/// <summary>
	/// Resources paths for LoadHero; the position in this array is the hero number.
	/// </summary>
	private static string[] heroPaths = new string[]{
		"Prefabs/Heroes/Grant",
		"Prefabs/Heroes/Ellie",
		"Prefabs/Heroes/Chaotician",
		"Prefabs/Heroes/Hammond",
		"Prefabs/Heroes/Sam",
		"Prefabs/Heroes/Lawyer",
		"Prefabs/Heroes/Nedry",
		"Prefabs/Heroes/Pratt",
		"Prefabs/Heroes/Merc",
		"Prefabs/Heroes/Muldoon",
		"Prefabs/Heroes/Pauly",
		"Prefabs/Heroes/Mandy",
		"Prefabs/Heroes/Claire",
		"Prefabs/Heroes/Geneticist",
	};
	
	/// <summary>
	/// An index at or past the end falls back to the first entry, so an index of 14 loads the first
	/// prefab. The Hero returned is the component on the new instance's root object.
	/// </summary>
	public static Hero LoadHero(int ind, Vector3 position, Quaternion rotation) {
		if (ind >= heroPaths.Length) {
			ind = 0;
		}
		GameObject heroModel = Instantiate(Resources.Load(heroPaths[ind]), position, rotation) as GameObject;
		Hero newHero = heroModel.GetComponent<Hero>();
		return newHero;
	}
	
	public string idlePose = string.Empty;

	public string[] primaryAttackAnimations;
	private int primaryAttackAnimationIndex;
	/// <summary>
	/// When set, attacks step through the array in order and wrap; when clear, each attack picks at
	/// random. Every cycle flag below works the same way, with its private index holding the next
	/// position.
	/// </summary>
	public bool cyclePrimaryAttackAnimations = false;
	public string[] secondaryAttackAnimations;
	private int secondaryAttackAnimationIndex;
	public bool cycleSecondaryAttackAnimations = false;

	public AudioClip[] primaryAttackAudios;
	private int primaryAttackAudioIndex;
	public bool cyclePrimaryAttackAudio = false;
	public AudioClip[] secondaryAttackAudios;
	private int secondaryAttackAudioIndex;
	public bool cycleSecondaryAttackAudio = false;

	public AudioClip[] primaryAttackMissAudios;
	private int primaryAttackMissAudioIndex;
	public bool cyclePrimaryAttackMissAudio = false;
	public AudioClip[] secondaryAttackMissAudios;
	private int secondaryAttackMissAudioIndex;
	public bool cycleSecondaryAttackMissAudio = false;
	
	public AudioClip[] hopAudios;
	public AudioClip[] fastHopAudios;
	public AudioClip deathSound;
	public AudioClip[] additionalMovementSounds;
	/// <summary>
	/// Chance from 0 to 1 that AdditionalMovementSound returns a clip.
	/// </summary>
	public float additionalMovementSoundProbability = 1f;

	public bool cycleHopAudio = false;
	private int hopAudioIndex;
	private int fastHopAudioIndex;
	
	public float hopSpeedMultipler = 1f;
	 public float hopHeightMultiplier = 1f;
	
	/// <summary>
	/// Parallel to the attack animation arrays: the index of the chosen animation selects the
	/// transform.
	/// </summary>
	public Transform[] primaryAttackTransforms;
	private int primaryAttackTransformIndex;
	public Transform[] secondaryAttackTransforms;
	private int secondaryAttackTransformIndex;

	public Object[] startPickups;

	public GameObject[] parts;
	public float hoverSpeed;
	public float hoverMagnitude;
	private float hoverParam;
	private Vector3 basePos;
	private bool hovering = false;
	
	public float primaryAttackRange;
	public int primaryAttackDamage;
	public ImpactStrength primaryAttackImpactStrength;
	public float primaryAttackPeriod;
	/// <summary>
	/// Moves toward primaryAttackPeriod in Update and never past it, so the gate in Attack opens
	/// once it equals the period. It starts at zero, so with a positive period the first attack
	/// waits one full period. Primary and secondary attacks share this cooldown.
	/// </summary>
	private float timeSinceAttack;

	public DestructionEffect primaryAttackDestructionEffect;

	public float primaryAttackForceMultiplier;
	
	public bool IsAttacking() {
		return triggerDown;
	}
	
	/// <summary>
	/// Attacks fire only while this is set, and IsAttacking reports it.
	/// </summary>
	private bool triggerDown = false;
	public virtual void TriggerDown() {
		triggerDown = true;
	}
	public virtual void TriggerUp() {
		triggerDown = false;
	}

	/// <summary>
	/// Shots start at the MainPlayer's position plus the offset, not at this model. The timer
	/// resets only when an attack fires, so calling this every frame with the trigger held fires
	/// once per period.
	/// </summary>
	private void Attack(Vector3 offset, Vector3 direction, bool primary) {
		if (!triggerDown) {
			return;
		}
		Vector3 shotOrigin = MainPlayer.Instance.transform.position + offset;
		if (timeSinceAttack >= primaryAttackPeriod) {
			if (primary) {
				PlayPrimaryAttackAnimation();
				primaryAttack(shotOrigin, direction);
			} else {
				PlaySecondaryAttackAnimation();
				secondaryAttack(shotOrigin, direction);
			}
			timeSinceAttack = 0;
		}
	}

	protected void PlayPrimaryAttackSound() {
		// An empty array plays nothing. In cycle mode three clips play 0, 1, 2, 0 and so on.
		// Otherwise the int overload of Random.Range picks an index from 0 to Length-1. The other
		// sound methods below use the same selection.
		if (primaryAttackAudios.Length > 0) {
			if (cyclePrimaryAttackAudio) {
				GetComponent<AudioSource>().PlayOneShot(primaryAttackAudios[primaryAttackAudioIndex]);
				primaryAttackAudioIndex = (primaryAttackAudioIndex + 1) % primaryAttackAudios.Length;
			} else {
				GetComponent<AudioSource>().PlayOneShot(primaryAttackAudios[Random.Range(0, primaryAttackAudios.Length)]);
			}
		}
	}

	protected void PlaySecondaryAttackSound() {
		if (secondaryAttackAudios.Length > 0) {
			if (cycleSecondaryAttackAudio) {
				GetComponent<AudioSource>().PlayOneShot(secondaryAttackAudios[secondaryAttackAudioIndex]);
				secondaryAttackAudioIndex = (secondaryAttackAudioIndex + 1) % secondaryAttackAudios.Length;
			} else {
				GetComponent<AudioSource>().PlayOneShot(secondaryAttackAudios[Random.Range(0, secondaryAttackAudios.Length)]);
			}
		}
	}

	protected void PlayPrimaryAttackMissSound() {
		if (primaryAttackMissAudios.Length > 0) {
			if (cyclePrimaryAttackMissAudio) {
				GetComponent<AudioSource>().PlayOneShot(primaryAttackMissAudios[primaryAttackMissAudioIndex]);
				primaryAttackMissAudioIndex = (primaryAttackMissAudioIndex + 1) % primaryAttackMissAudios.Length;
			} else {
				GetComponent<AudioSource>().PlayOneShot(primaryAttackMissAudios[Random.Range(0, primaryAttackMissAudios.Length)]);
			}
		}
	}

	protected void PlaySecondaryAttackMissSound() {
		if (secondaryAttackMissAudios.Length > 0) {
			if (cycleSecondaryAttackMissAudio) {
				GetComponent<AudioSource>().PlayOneShot(secondaryAttackMissAudios[secondaryAttackMissAudioIndex]);
				secondaryAttackMissAudioIndex = (secondaryAttackMissAudioIndex + 1) % secondaryAttackMissAudios.Length;
			} else {
				GetComponent<AudioSource>().PlayOneShot(secondaryAttackMissAudios[Random.Range(0, secondaryAttackMissAudios.Length)]);
			}
		}
	}

	public void PrimaryAttack(Vector3 offset, Vector3 direction) {
		Attack(offset, direction, true);
	}
	
	public void SecondaryAttack(Vector3 offset, Vector3 direction) {
		Attack(offset, direction, false);
	}
	
	/// <summary>
	/// Virtual hook that Attack calls after the animation starts; this base version only logs.
	/// </summary>
	protected virtual void primaryAttack(Vector3 shotOrigin, Vector3 direction) {
		Debug.Log("Base primary attack");
	}

	protected virtual void secondaryAttack(Vector3 shotOrigin, Vector3 direction) {
		Debug.Log("Base secondary attack");
	}

	public AudioClip AdditionalMovementSound() {
		// Returns null when there are no clips or the roll fails, so callers must handle null.
		if (additionalMovementSounds.Length > 0 && Random.Range(0f, 1f) < additionalMovementSoundProbability) {
			return additionalMovementSounds[Random.Range(0, additionalMovementSounds.Length)];
		}
		return null;
	}
	
	/// <summary>
	/// An empty chosen set returns null without falling back to the other set. The index advances
	/// before it is read, so in cycle mode three clips come back as 1, 2, 0 in turn.
	/// </summary>
	public AudioClip HopAudio(bool fast) {
		if (fast && fastHopAudios.Length > 0) {
			fastHopAudioIndex = (fastHopAudioIndex + 1) % fastHopAudios.Length;
			return fastHopAudios[cycleHopAudio ? fastHopAudioIndex : Random.Range(0, fastHopAudios.Length)];
		} else if (!fast && hopAudios.Length > 0) {
			hopAudioIndex = (hopAudioIndex + 1) % hopAudios.Length;
			return hopAudios[cycleHopAudio ? hopAudioIndex : Random.Range(0, hopAudios.Length)];
		}
		return null;
	}
	
	public AudioClip DeathAudio() {
		return deathSound;
	}

	public virtual float HopMultiplier() {
		return hopHeightMultiplier;
	}

	/// <summary>
	/// Uses the index stored by the last PlayPrimaryAttackAnimation call. An index past the end of
	/// this array falls back to the first transform, and with no transforms the hero's own
	/// transform is returned.
	/// </summary>
	public Transform PrimaryAttackTransform() {
		if (primaryAttackTransforms.Length > 0) {
			if (primaryAttackTransformIndex < primaryAttackTransforms.Length) {
				return primaryAttackTransforms[primaryAttackTransformIndex];
			} else {
				return primaryAttackTransforms[0];
			}
		}
		return transform;
	}

	public Transform SecondaryAttackTransform() {
		if (secondaryAttackTransforms.Length > 0) {
			if (secondaryAttackTransformIndex < secondaryAttackTransforms.Length) {
				return secondaryAttackTransforms[secondaryAttackTransformIndex];
			} else {
				return secondaryAttackTransforms[0];
			}
		}
		return transform;
	}
	
	public IEnumerator WaitThenPlayIdlePose(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		PlayIdlePose();
	}
	
	public void PlayIdlePose() {
		if (idlePose != string.Empty) {
			GetComponent<Animation>().Play(idlePose);
		}
	}
	
	/// <summary>
	/// In cycle mode the transform index is copied before the animation index advances, so both
	/// refer to the clip now playing. The idle pose is queued for that clip's length, so the clip
	/// name must exist on the Animation component.
	/// </summary>
	public void PlayPrimaryAttackAnimation() {
		if (primaryAttackAnimations.Length > 0) {
			string attackAnim;
			if (cyclePrimaryAttackAnimations) {
				attackAnim = primaryAttackAnimations[primaryAttackAnimationIndex];
				primaryAttackTransformIndex = primaryAttackAnimationIndex;
				primaryAttackAnimationIndex = (primaryAttackAnimationIndex + 1) % primaryAttackAnimations.Length;
			} else {
				primaryAttackTransformIndex = Random.Range(0, primaryAttackAnimations.Length);
				attackAnim = primaryAttackAnimations[primaryAttackTransformIndex];
			}				
			GetComponent<Animation>().Play(attackAnim);
			if (idlePose != string.Empty) {
				StartCoroutine(WaitThenPlayIdlePose(GetComponent<Animation>().GetClip(attackAnim).length));
			}
		}
	}
	
	public void PlaySecondaryAttackAnimation() {
		if (secondaryAttackAnimations.Length > 0) {
			string attackAnim;
			if (cycleSecondaryAttackAnimations) {
				attackAnim = secondaryAttackAnimations[secondaryAttackAnimationIndex];
				secondaryAttackTransformIndex = secondaryAttackAnimationIndex;
				secondaryAttackAnimationIndex = (secondaryAttackAnimationIndex + 1) % secondaryAttackAnimations.Length;
			} else {
				secondaryAttackTransformIndex = Random.Range(0, secondaryAttackAnimations.Length);
				attackAnim = secondaryAttackAnimations[secondaryAttackTransformIndex];
			}				
			GetComponent<Animation>().Play(attackAnim);
			// Unlike the primary path, this starts even when idlePose is empty; PlayIdlePose then
			// does nothing.
			StartCoroutine(WaitThenPlayIdlePose(GetComponent<Animation>().GetClip(attackAnim).length));
		}
	}
	
	public void Hide() {
		for (int i = 0; i < parts.Length; i++) {
			parts[i].GetComponent<Renderer>().enabled = false;
		}
	}
	
	public void Toggle() {
		for (int i = 0; i < parts.Length; i++) {
			parts[i].GetComponent<Renderer>().enabled = !parts[i].GetComponent<Renderer>().enabled;
		}
	}
	
	public virtual void Char() {
		for (int i = 0; i < parts.Length; i++) {
			parts[i].GetComponent<Renderer>().material.color = Color.black;
		}
	}
	
	/// <summary>
	/// Only Crumble deaths break parts apart, and only parts that carry Gibs. Each such part gets
	/// an upward force and a random torque between -50 and 50 on every axis. For every death type,
	/// the AudioSources on this object and its children are disabled and hovering stops. The ad
	/// manager's allowBanners flag is then set to true.
	/// </summary>
	public virtual void Die(DeathState deathType) {
		if (deathType == DeathState.Crumble) {
			for (int i = 0; i < parts.Length; i++) {
				Gibs gibsComponent = parts[i].GetComponent<Gibs>();
				if (gibsComponent != null) {
					gibsComponent.StartGibbing();
					gibsComponent.AddForce(Vector3.up * 100f, ForceMode.Force);
					gibsComponent.AddTorque(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * 50f);
				}
			}
		}
		AudioSource[] children = GetComponentsInChildren<AudioSource>();
		foreach (AudioSource child in children) {
			child.enabled = false;
		}
		hovering = false;
		hoverParam = 0;
		Tapdaq.AdManager.allowBanners = true;
	}
	
	// Use this for initialization
	protected virtual void Start () {
		hoverParam = 0;
		// The raised base makes the sine in Update swing between the placed height and twice
		// hoverMagnitude above it; a magnitude of 0.5 bobs between 0 and 1 unit up. A zero
		// magnitude leaves hovering off.
		basePos = transform.localPosition + Vector3.up * hoverMagnitude;
		if (hoverMagnitude != 0) {
			hovering = true;
		}
	}
		
	// Update is called once per frame
	protected virtual void Update () {
		// While paused, the hover phase and the attack cooldown both freeze.
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		if (hovering) {
			hoverParam += Time.deltaTime * hoverSpeed;
			// Wrapping to one full turn keeps the phase small, so float precision holds over long
			// sessions.
			hoverParam %= 2 * Mathf.PI;
			transform.localPosition = basePos + Vector3.up * hoverMagnitude * Mathf.Sin(hoverParam);
		}
		if (timeSinceAttack != primaryAttackPeriod) {
			timeSinceAttack = Mathf.MoveTowards(timeSinceAttack, primaryAttackPeriod, Time.deltaTime);
		}
	}
}
