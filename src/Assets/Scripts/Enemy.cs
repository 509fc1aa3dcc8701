using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {

	public int health = 1;

	public float hopDuration = 0.2f;
	public float hopHeight = 0.3f;
	public float minHopPeriod = 0.5f;
	public float maxHopPeriod = 1f;
	public float turnSpeed = 720f;

	public int primaryAttackDamage = 1;
	public float minPrimaryAttackRange = 0f;
	public float maxPrimaryAttackRange = 1.5f;
	public float primaryAttackWarningPeriod = 0.5f;
	public float primaryAttackDuration = 0.5f;
	public float minPrimaryAttackPeriod = 1f;
	public float maxPrimaryAttackPeriod = 2f;
	public string primaryAttackPose = string.Empty;
	public string primaryAttackAnimation = string.Empty;

	public int secondaryAttackDamage = 1;
	public float minSecondaryAttackRange = 0f;
	public float maxSecondaryAttackRange = 1.5f;
	public float secondaryAttackWarningPeriod = 0.5f;
	public float secondaryAttackDuration = 0.5f;
	public float minSecondaryAttackPeriod = 1f;
	public float maxSecondaryAttackPeriod = 2f;
	public string secondaryAttackPose = string.Empty;
	public string secondaryAttackAnimation = string.Empty;

	protected MainPlayer player;
	protected Slice slice;
	protected Slice targetSlice;
	protected Vector3 groundPosition;
	protected Vector3 groundTarget;
	protected int curClaim = -1;
	protected Floater curFloater;
	protected List<Direction> failedDirections = new List<Direction>();

	protected bool isAttacking;
	protected bool isTurning;
	protected Vector3 turnDirection;

	protected float movementCoolDownRemaining;
	protected bool movementCoolingDown;
	protected float primaryAttackCoolDownRemaining;
	protected bool primaryAttackCoolingDown;
	protected float secondaryAttackCoolDownRemaining;
	protected bool secondaryAttackCoolingDown;

	private bool tutorialEnemy;
	private Vector3 hopFrom;
	private float hopParam = 1f;

	protected void Awake () {
		groundPosition = transform.position;
		groundTarget = groundPosition;
		turnDirection = transform.forward;
	}

	protected virtual void Start () {
		player = MainPlayer.Instance;
	}

	void Update () {
		if (GameData.gameState == GameState.PAUSED) {
			return;
		}
		float dt = Time.deltaTime;
		if (primaryAttackCoolingDown && (primaryAttackCoolDownRemaining -= dt) <= 0f) {
			primaryAttackCoolingDown = false;
		}
		if (secondaryAttackCoolingDown && (secondaryAttackCoolDownRemaining -= dt) <= 0f) {
			secondaryAttackCoolingDown = false;
		}
		if (movementCoolingDown && (movementCoolDownRemaining -= dt) <= 0f) {
			movementCoolingDown = false;
		}
		if (isTurning) {
			Turn();
		}
		if (hopParam < 1f) {
			AdvanceHop();
			return;
		}
		if (curFloater != null && (groundPosition.x < -0.5f || groundPosition.x > 9.5f)) {
			explode(Vector3.zero, DestructionEffect.None);
			return;
		}
		if (isAttacking || (!tutorialEnemy && Attack()) || movementCoolingDown || player == null) {
			return;
		}
		Vector3 dir = ChooseDirection();
		if (dir == Vector3.zero) {
			failedDirections.Clear();
			movementCoolDownRemaining = Random.Range(minHopPeriod, maxHopPeriod);
			movementCoolingDown = true;
		} else if (!Hop(dir)) {
			Direction d = DirectionOf(dir);
			if (!failedDirections.Contains(d)) {
				failedDirections.Add(d);
			}
		}
	}

	void Turn () {
		if (turnDirection == Vector3.zero) {
			isTurning = false;
			return;
		}
		Quaternion target = Quaternion.LookRotation(turnDirection);
		transform.rotation = Quaternion.RotateTowards(transform.rotation, target, turnSpeed * Time.deltaTime);
		if (Quaternion.Angle(transform.rotation, target) < 0.5f) {
			transform.rotation = target;
			isTurning = false;
		}
	}

	bool Hop (Vector3 dir) {
		Vector3 target = groundPosition + dir;
		int x = Mathf.RoundToInt(target.x);
		Slice s = dir.z == 0f ? slice : MapGenerator.Instance.SliceAt(target.z);
		Vector3 p = player.GroundTarget();
		if (s == null || !s.Walkable(x) || (Mathf.RoundToInt(p.x) == x && Mathf.RoundToInt(p.z) == s.Index())) {
			return false;
		}
		Floater f = null;
		int claim = x;
		if (s.Death(x)) {
			f = s.FloaterAt(target.x);
			if (f == null || !f.Claim(claim = f.IndexAt(target.x))) {
				return false;
			}
			target = f.PositionAt(claim);
		} else if (s.Claim(x)) {
			target = new Vector3(x, s.SurfaceHeight(), s.Index());
		} else {
			return false;
		}
		Unclaim();
		curClaim = claim;
		curFloater = f;
		if (f != null) {
			f.BindEnemy(this);
		}
		targetSlice = s;
		hopFrom = groundPosition;
		groundTarget = target;
		hopParam = 0f;
		turnDirection = dir;
		isTurning = true;
		failedDirections.Clear();
		return true;
	}

	void AdvanceHop () {
		hopParam = Mathf.Min(1f, hopParam + Time.deltaTime / hopDuration);
		groundPosition = Vector3.Lerp(hopFrom, groundTarget, hopParam);
		transform.position = groundPosition + Vector3.up * Mathf.Sin(hopParam * Mathf.PI) * hopHeight;
		if (hopParam < 1f) {
			return;
		}
		transform.position = groundPosition;
		if (targetSlice != slice) {
			if (slice != null) {
				slice.RemoveEnemy(this);
			}
			if (targetSlice != null) {
				targetSlice.AddEnemy(this);
			}
			slice = targetSlice;
		}
		if (curFloater != null) {
			curFloater.Bump();
		}
		movementCoolDownRemaining = Random.Range(minHopPeriod, maxHopPeriod);
		movementCoolingDown = true;
	}

	void Unclaim () {
		if (curFloater != null) {
			curFloater.Unclaim(curClaim);
			curFloater.UnbindEnemy(this);
		} else if (curClaim >= 0 && targetSlice != null) {
			targetSlice.Unclaim(curClaim);
		}
		curFloater = null;
		curClaim = -1;
	}

	public void Shift (Vector3 shift) {
		transform.position += shift;
		groundPosition += shift;
		groundTarget += shift;
		hopFrom += shift;
	}

	protected virtual bool Attack () {
		return false;
	}

	protected virtual Vector3 ChooseDirection () {
		Vector3 toPlayer = player.transform.position - groundPosition;
		Vector3 across = toPlayer.x < 0f ? Vector3.left : Vector3.right;
		Vector3 along = toPlayer.z < 0f ? Vector3.back : Vector3.forward;
		Vector3[] order = Mathf.Abs(toPlayer.x) > Mathf.Abs(toPlayer.z)
			? new Vector3[] { across, along, -along, -across }
			: new Vector3[] { along, across, -across, -along };
		foreach (Vector3 v in order) {
			if (!failedDirections.Contains(DirectionOf(v))) {
				return v;
			}
		}
		return Vector3.zero;
	}

	static Direction DirectionOf (Vector3 v) {
		return v.x < 0f ? Direction.Left : v.x > 0f ? Direction.Right : v.z > 0f ? Direction.Forward : Direction.Back;
	}

	public virtual bool Damage (int damage, Vector3 position, Vector3 force, DestructionEffect effect = DestructionEffect.None, bool isWeapon = false) {
		if (health <= 0) {
			return true;
		}
		health -= damage;
		if (health <= 0) {
			explode(force, effect, isWeapon);
			return true;
		}
		return false;
	}

	protected virtual void explode (Vector3 force, DestructionEffect effect, bool isWeapon = false) {
		foreach (Gibs gib in GetComponentsInChildren<Gibs>()) {
			if (!gib.IsGibbing()) {
				gib.StartGibbing();
				gib.AddForce(force);
			}
		}
		Destroy(gameObject);
	}

	public int Health () {
		return health;
	}

	public void MakeTutorialEnemy () {
		tutorialEnemy = true;
	}

	protected virtual void OnDestroy () {
		Unclaim();
		if (slice != null) {
			slice.RemoveEnemy(this);
		}
	}
}
