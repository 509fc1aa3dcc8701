/*
 * A playable character. It supplies hop, death and extra movement sounds, plays the hop animation
 * alternately backward and forward, and switches speed and shield trails on or off. On death it
 * spawns gibs and silences its audio. LoadCharacter instantiates a prefab chosen by index from the
 * static path list. Each unpaused frame, Update spins the shield trails around the character and
 * bobs them up and down. Subclasses override the virtual hooks, and overrides of Start and Update
 * should call the base versions to keep the trails off at start and keep the shield moving.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	
	/// <summary>
	/// Resources paths chosen by index in LoadCharacter, so their order decides which prefab an
	/// index loads.
	/// </summary>
	private static string[] characterPaths = new string[]{
		"Prefabs/Characters/Joe",
		"Prefabs/Characters/Jane",
		"Prefabs/Characters/Business",
		"Prefabs/Characters/Construction",
		"Prefabs/Characters/BBall",
		"Prefabs/Characters/Biker",
		"Prefabs/Characters/Cop",
		"Prefabs/Characters/Convict",
		"Prefabs/Characters/Cowboy",
		"Prefabs/Characters/Bishop",
		"Prefabs/Characters/Drummer",
		"Prefabs/Characters/Football",
		"Prefabs/Characters/Maid",
		"Prefabs/Characters/Fez",
		"Prefabs/Characters/Sailor",
		"Prefabs/Characters/HorseHead",
		"Prefabs/Characters/Hugs",
		"Prefabs/Characters/Nun",
		"Prefabs/Characters/Plumber",
		"Prefabs/Characters/PunkGirl",
		"Prefabs/Characters/Rasta",
		"Prefabs/Characters/SchoolGirl",
		"Prefabs/Characters/Clown",
		"Prefabs/Characters/Gardener",
		"Prefabs/Characters/Lumberjack",
		"Prefabs/Characters/Scientist",
		"Prefabs/Characters/Surgeon",
		"Prefabs/Characters/Soldier",
		"Prefabs/Characters/Undies",
		"Prefabs/Characters/Granny",
		"Prefabs/Characters/Fireman",
		"Prefabs/Characters/Hazmat",
		"Prefabs/Characters/Indy",
		"Prefabs/Characters/Mountie",
		"Prefabs/Characters/Wizard",
		"Prefabs/Characters/MoneyBags",
		"Prefabs/Characters/Rambo",
		"Prefabs/Characters/Jason",
		"Prefabs/Characters/Trucker",
		"Prefabs/Characters/Kryton",
		"Prefabs/Characters/Tesla",
		"Prefabs/Characters/RollerGirl",
		"Prefabs/Characters/DogWalker",
		"Prefabs/Characters/Pizza"
	};
	public Animation hopAnimation;
	public string hopAnimationName;
	public AudioClip[] hopAudios;
	public AudioClip[] fastHopAudios;
	public AudioClip deathSound;
	public AudioClip[] additionalMovementSounds;
	public float additionalMovementSoundProbability = 1.0f;
	public Transform handPosition;
	public TrailRenderer[] speedTrails;
	public TrailRenderer[] shieldTrails;
	public float hopMultiplier = 1.0f;
	public Object[] startPickups;
	public GameObject body;
	public GameObject[] extraBodyParts;
	public GameObject[] gibs;
	public int numEachGib;
	public float gibForceMultiplier = 1.0f;
	public bool parentGibsToCharacter;
	public bool randomlyRotateGibs = true;
	public Transform gibOrigin;
	public bool cycleHopAudio;
	/// <summary>
	/// The index advances on every matching call, even when a random clip is returned.
	/// </summary>
	private int hopAudioIndex;
	private int fastHopAudioIndex;
	private float shieldRotSpeed = 500.0f;
	private float shieldOscParam;
	private float shieldOscSpeed = 5.0f;
	/// <summary>
	/// When true, the next hop plays in reverse from the end.
	/// </summary>
	private bool animationDirection = true;

	public AudioClip AdditionalMovementSound()
	{
		// With a probability of 0.25, about one call in four returns a clip. An empty array always
		// gives null.
		if(additionalMovementSounds.Length > 0 && UnityEngine.Random.Range(0.0f, 1.0f) < additionalMovementSoundProbability){
			return additionalMovementSounds[UnityEngine.Random.Range(0, additionalMovementSounds.Length)];
		}else{
			return null;
		}
	}
	public AudioClip HopAudio(bool fast)
	{
		// Fast hops use only fastHopAudios. If that list is empty, the result is null and the
		// normal list is not used.
		if(fast && fastHopAudios.Length > 0){
			// With three clips, index 2 wraps to 0.
			fastHopAudioIndex = (fastHopAudioIndex + 1) % fastHopAudios.Length;
			return fastHopAudios[cycleHopAudio ? fastHopAudioIndex : UnityEngine.Random.Range(0, fastHopAudios.Length)];
		}else if(!fast && hopAudios.Length > 0){
			hopAudioIndex = (hopAudioIndex + 1) % hopAudios.Length;
			return hopAudios[cycleHopAudio ? hopAudioIndex : UnityEngine.Random.Range(0, hopAudios.Length)];
		}else{
			return null;
		}
	}
	public AudioClip DeathAudio()
	{
		return deathSound;
	}
	public virtual float HopMultiplier()
	{
		return hopMultiplier;
	}
	public virtual void PlayHopAnimation()
	{
		if(hopAnimation != null){
			AnimationState hopState = hopAnimation[hopAnimationName];
			if(hopState != null){
				// Speed −1 starting at the clip's length plays it end to start. The next call
				// plays forward from 0, so successive hops alternate.
				if(animationDirection){
					hopState.speed = -1.0f;
					hopState.time = hopState.length;
				}else{
					hopState.speed = 1.0f;
					hopState.time = 0.0f;
				}
				animationDirection = !animationDirection;
				hopAnimation.Play();
			}
		}
	}
	
	/// <summary>
	/// Falls back to the character's root transform when no hand is set.
	/// </summary>
	public Transform HandTransform()
	{
		if(handPosition != null){
			return handPosition;
		}else{
			return transform;
		}
	}
	
	public void Hide()
	{
		if(body != null){
			body.GetComponent<Renderer>().enabled = false;
		}
		// No null check, so each extra body part must have a Renderer. Toggle, unlike Hide, flips
		// only the body.
		for(int i = 0; i < extraBodyParts.Length; i++){
			extraBodyParts[i].GetComponent<Renderer>().enabled = false;
		}
	}
	public void Toggle()
	{
		if(body != null){
			body.GetComponent<Renderer>().enabled = !body.GetComponent<Renderer>().enabled;
		}
	}
	/// <summary>
	/// Going through .material gives each renderer its own material instance before blackening it.
	/// </summary>
	public void Char()
	{
		foreach(Renderer rend in gameObject.GetComponentsInChildren<Renderer>()){
			rend.material.color = Color.black;
		}
	}
	
	public virtual void SpeedEffect(bool on)
	{
		if(on){
			foreach(TrailRenderer trail in speedTrails){
				trail.enabled = true;
			}
		}else{
			foreach(TrailRenderer trail in speedTrails){
				trail.enabled = false;
			}
		}
	}
	public virtual void ShieldEffect(bool on)
	{
		if(on){
			foreach(TrailRenderer trail in shieldTrails){
				trail.enabled = true;
			}
		}else{
			foreach(TrailRenderer trail in shieldTrails){
				trail.enabled = false;
			}
		}
	}
	
	public virtual void Die(DeathState deathType)
 	{
		// Spawns gibs.Length × numEachGib pieces, e.g. 3 prefabs × 4 = 12. Nothing spawns without
		// a gibOrigin.
		if(gibs.Length > 0 && gibOrigin != null){
			for(int i = 0; i < gibs.Length; i++){
				for(int j = 0; j < numEachGib; j++){
					GameObject gibFab = Instantiate(gibs[i], gibOrigin.position, randomlyRotateGibs ? UnityEngine.Random.rotation : gibOrigin.rotation);
					if(parentGibsToCharacter){
						gibFab.transform.parent = transform;
					}
					Gibs g = gibFab.GetComponent<Gibs>();
					if(g != null){
						// Each piece is pushed up by 100 with a random sideways push of up to ±50,
						// all scaled by the multiplier.
						g.AddForce(new Vector3(UnityEngine.Random.Range(-50.0f, 50.0f), 100.0f, UnityEngine.Random.Range(-50.0f, 50.0f)) * gibForceMultiplier, ForceMode.Force);
					}
				}
			}
		}
		// Disables every AudioSource on the character and its children.
		foreach(AudioSource source in GetComponentsInChildren<AudioSource>()){
			source.enabled = false;
		}
	}
	
	public static Character LoadCharacter(int ind, Vector3 position, Quaternion rotation)
	{
		// Indices past the end fall back to the first character.
		if(ind >= characterPaths.Length){
			ind = 0;
		}
		GameObject obj = Instantiate(Resources.Load(characterPaths[ind]), position, rotation) as GameObject;
		Character c = obj.GetComponent<Character>();
		return c;
	}
	// Use this for initialization
	protected virtual void Start () {
		// Trails start off until a powerup turns them on.
		SpeedEffect(false);
		ShieldEffect(false);
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		if(GameData.gameState == GameState.PAUSED){
			return;
		}
		AdvancePowerupEffects(Time.deltaTime);
	}
	protected void AdvancePowerupEffects(float t)
	{
		shieldOscParam += t* shieldOscSpeed;
		// Keeps the phase within one turn. A single subtraction is enough while one frame's step
		// stays under 2π.
		if(shieldOscParam > 2 * Mathf.PI){
			shieldOscParam -= 2 * Mathf.PI;
		}
		foreach(TrailRenderer trail in shieldTrails){
			// Orbits each trail 500 degrees per second around the vertical through the character.
			trail.transform.RotateAround(transform.position, Vector3.up, t * shieldRotSpeed);
			// Bobs each trail ±0.5 around the character's height. At 5 radians per second, one bob
			// takes about 1.26 seconds.
			trail.transform.position = new Vector3(trail.transform.position.x, Mathf.Sin(shieldOscParam) * 0.5f + transform.position.y, trail.transform.position.z);
		}
	}
}
