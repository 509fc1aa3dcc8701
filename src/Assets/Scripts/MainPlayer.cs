using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InControl;

public class MainPlayer : MonoBehaviour {

	public static MainPlayer Instance;

	public float hopPeriod = 0.15f;
	public float hopHeight = 0.5f;
	public float deathMenuDelay = 1.5f;
	public Vector3 attackOffset = new Vector3(0f, 0.5f, 0f);

	private Hero hero;
	private List<Weapon> weapons = new List<Weapon>();
	private Floater floater;
	private Vector3 hopFrom;
	private Vector3 hopTo;
	private float hopParam = 1f;
	private float curHopPeriod;
	private Vector3 lift;
	private bool dead;
	private bool hasHopped;
	private bool stickHeld;
	private bool triggerHeld;

	void Awake () {
		Instance = this;
	}

	void Start () {
		hero = Hero.LoadHero(GameData.curCharacter, transform.position, transform.rotation);
		hero.transform.parent = transform;
		foreach (Object pickup in hero.startPickups) {
			GameObject pickupObj = Instantiate(pickup, transform.position, transform.rotation) as GameObject;
			pickupObj.transform.parent = transform;
			Weapon weapon = pickupObj.GetComponent<Weapon>();
			if (weapon != null) {
				weapon.StartHolding(this);
				weapons.Add(weapon);
			}
		}
		GameData.playerHealth = 5;
	}

	void Update () {
		if (dead || GameData.gameState == GameState.PAUSED) {
			return;
		}
		InputDevice device = InputManager.ActiveDevice;
		Vector2 stick = device.DPad.Vector + device.LeftStick.Vector;
		if (stick.magnitude < 0.5f) {
			stickHeld = false;
		} else if (!stickHeld) {
			stickHeld = true;
			if (hopParam >= 1f) {
				if (Mathf.Abs(stick.x) > Mathf.Abs(stick.y)) {
					Hop(stick.x > 0 ? Vector3.right : Vector3.left);
				} else {
					Hop(stick.y > 0 ? Vector3.forward : Vector3.back);
				}
			}
		}
		if (hopParam < 1f) {
			AdvanceHop();
		}
		if (!dead) {
			Attack(device.Action1.IsPressed);
		}
		if (floater != null && (transform.position.x < -0.5f || transform.position.x > 9.5f)) {
			Die(DeathState.None);
		}
	}

	void Hop (Vector3 dir) {
		transform.forward = dir;
		Vector3 to = GroundPosition() + dir;
		Slice slice = MapGenerator.Instance.SliceAt(to.z);
		int x = Mathf.RoundToInt(to.x);
		if (slice == null || !slice.Walkable(x)) {
			return;
		}
		if (!slice.Death(x) || floater == null) {
			to.x = x;
		}
		to.y = slice.SurfaceHeight();
		to.z = slice.Index();
		if (floater != null) {
			floater.UnbindPlayer();
			floater = null;
		}
		if (!hasHopped) {
			hasHopped = true;
			StartMenuController.DismissOverlay();
		}
		PlayClip(hero.HopAudio(false));
		PlayClip(hero.AdditionalMovementSound());
		hopFrom = transform.position;
		hopTo = to;
		hopParam = 0f;
		curHopPeriod = hopPeriod / hero.hopSpeedMultipler;
	}

	void AdvanceHop () {
		hopParam = Mathf.Min(1f, hopParam + Time.deltaTime / curHopPeriod);
		lift = Vector3.up * Mathf.Sin(hopParam * Mathf.PI) * hopHeight * hero.HopMultiplier();
		transform.position = Vector3.Lerp(hopFrom, hopTo, hopParam) + lift;
		if (hopParam >= 1f) {
			Land();
		}
	}

	void Land () {
		lift = Vector3.zero;
		Slice slice = MapGenerator.Instance.SliceAt(hopTo.z);
		Floater f = slice.FloaterAt(hopTo.x);
		if (f != null) {
			floater = f;
			floater.BindPlayer(this);
			floater.Bump();
			transform.position = floater.PositionAt(floater.IndexAt(hopTo.x));
		} else if (slice.Death(Mathf.RoundToInt(hopTo.x))) {
			Die(DeathState.None);
		}
		if (slice.Index() > GameData.GetScore()) {
			GameData.SetScore(slice.Index());
			MapGenerator.Instance.UpdateProgress(slice.Index());
		}
	}

	void Attack (bool pressed) {
		Weapon weapon = weapons.Count > 0 ? weapons[0] : null;
		if (pressed && weapon != null) {
			if (!weapon.IsAttacking()) {
				weapon.TriggerDown();
			}
			if (weapon.Attack(attackOffset, transform.forward)) {
				Discard(weapon);
			}
		} else if (pressed) {
			hero.TriggerDown();
			hero.PrimaryAttack(attackOffset, transform.forward);
		} else if (triggerHeld) {
			hero.TriggerUp();
			if (weapon != null) {
				weapon.TriggerUp();
			}
		}
		triggerHeld = pressed;
		if (weapon != null && weapons.Contains(weapon) && weapon.Advance(Time.deltaTime)) {
			Discard(weapon);
		}
	}

	void Discard (Weapon weapon) {
		weapons.Remove(weapon);
		weapon.Discard();
		Destroy(weapon.gameObject);
	}

	void PlayClip (AudioClip clip) {
		if (clip != null) {
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	void OnTriggerEnter (Collider other) {
		PlayerDamagingCollider damager = other.GetComponent<PlayerDamagingCollider>();
		if (damager != null) {
			Damage(damager.damage);
			return;
		}
		PlayerHarmingExplosion explosion = other.GetComponent<PlayerHarmingExplosion>();
		if (explosion != null) {
			Damage(explosion.Damage(transform.position));
		}
	}

	public bool Damage (int damage, bool fatal = false) {
		if (dead) {
			return false;
		}
		GameData.playerHealth = fatal ? 0 : Mathf.Max(0, GameData.playerHealth - damage);
		if (GameData.playerHealth > 0) {
			GameCamera.DoDamageEffect();
			return false;
		}
		Die(DeathState.Crumble);
		return true;
	}

	public void Squash () {
		Damage(0, true);
	}

	void Die (DeathState state) {
		if (dead) {
			return;
		}
		dead = true;
		GameData.playerHealth = 0;
		if (floater != null) {
			floater.UnbindPlayer();
			floater = null;
		}
		hero.TriggerUp();
		hero.Die(state);
		if (state == DeathState.None) {
			hero.Hide();
		}
		PlayClip(hero.DeathAudio());
		GameCamera.DoDeathEffect();
		RecordingManager.Instance.TakeScreenshot(DeathCamera.Instance);
		GameData.Save();
		StartCoroutine(WaitThenOpenDeathMenu());
	}

	IEnumerator WaitThenOpenDeathMenu () {
		yield return new WaitForSeconds(deathMenuDelay);
		GameController.GetGameController().OpenDeathMenu();
	}

	public void Shift (Vector3 shift) {
		transform.position += shift;
	}

	public Vector3 GroundPosition () {
		return transform.position - lift;
	}

	public Vector3 GroundTarget () {
		return hopParam < 1f ? hopTo : GroundPosition();
	}

	public int SliceIndex () {
		return Mathf.RoundToInt(transform.position.z);
	}

	public bool IsDead () {
		return dead;
	}
}
