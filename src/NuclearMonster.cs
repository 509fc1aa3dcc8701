/*
 * Drives an enemy that either spits a projectile or grabs at the player, and otherwise chooses
 * grid-aligned steps. Attack, an override of Enemy, tries the spit first, then the grab, and
 * starts a coroutine that plays a warning pose a quarter of the way into the warning period and
 * performs the attack at its end. Both attacks set cooldown, turning and attacking state inherited
 * from Enemy, and Grab and Spit clear isAttacking when they land. ChooseDirection picks one
 * axis-aligned step and records it in failedDirections so later calls fall through to other
 * directions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NuclearMonster : Enemy
{

	/// <summary>
	/// The grab linecast only hits colliders on layer 8; the spit check treats any collider on
	/// layer 10 as blocking the line to the player.
	/// </summary>
	const int grabLayerMask = 1<<8;
	const int spitLayerMask = 1<<10;

	public Transform mouthTransform;

	public AudioClip spitAudio;
	public AudioClip swipeHitAudio;
	public AudioClip swipeMissAudio;

	public GameObject spitProjectile;

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Returns true when an attack starts. Distance is measured flat, with y zeroed, and both range
	/// checks are strict, so a player exactly on a range bound is not attacked.
	/// </summary>
	protected override bool Attack()
	{
		if(player == null)
		{
			TurnToGrid();
			return false;
		}
		
		Vector3 toPlayer = player.GroundTarget() - groundPosition;
		toPlayer.y = 0f;
		float distance = toPlayer.magnitude;
		
		RaycastHit hitInfo;

		// The spit wins over the grab when both are ready, and it also needs a clear line between
		// points half a unit above the two ground positions.
		if(!primaryAttackCoolingDown && distance > minPrimaryAttackRange && distance < maxPrimaryAttackRange && 
		   !Physics.Linecast(groundPosition + Vector3.up*0.5f, player.GroundTarget() + Vector3.up*0.5f, out hitInfo, spitLayerMask))
		{
			// The cooldown covers the warning, the attack and a random rest: with warning 1,
			// duration 0.5 and a roll of 3 it is 4.5 seconds.
			primaryAttackCoolDownRemaining = primaryAttackWarningPeriod + primaryAttackDuration + Random.Range(minPrimaryAttackPeriod, maxPrimaryAttackPeriod);
			primaryAttackCoolingDown = true;
			movementCoolDownRemaining = 0.5f;
			movementCoolingDown = false;
			// Facing is aimed at the player now; Spit later fires along transform.forward, so the
			// shot goes wherever the turn has reached by the end of the warning.
			turnDirection = toPlayer.normalized;
			isTurning = true;
			isAttacking = true;
			StartCoroutine(WarnAndSpit());
			return true;
		}
		// The grab has no line-of-sight check here; its hit test happens later in Grab.
		if(!secondaryAttackCoolingDown && distance > minSecondaryAttackRange && distance < maxSecondaryAttackRange)
		{
			secondaryAttackCoolDownRemaining = secondaryAttackWarningPeriod + secondaryAttackDuration + Random.Range(minSecondaryAttackPeriod, maxSecondaryAttackPeriod);
			secondaryAttackCoolingDown = true;
			movementCoolDownRemaining = 0f;
			movementCoolingDown = false;
			turnDirection = toPlayer.normalized;
			isTurning = true;
			isAttacking = true;
			StartCoroutine(WarnAndGrab());
			return true;
		}
		
		// No attack started, so facing is snapped back to the nearest grid axis.
		TurnToGrid();
		
		return false;
	}

	/// <summary>
	/// Snaps turnDirection to the axis with the larger component, keeping its sign. Ties and a zero
	/// vector go to the z axis, with zero z giving forward. Example: (-0.8, 0, 0.3) becomes left,
	/// and (0.5, 0, -0.5) becomes back.
	/// </summary>
	void TurnToGrid()
	{
		if(Mathf.Abs(turnDirection.x) > Mathf.Abs(turnDirection.z))
		{
			if(turnDirection.x < 0f)
			{
				turnDirection = Vector3.left;
			}
			else
			{
				turnDirection = Vector3.right;
			}
		}
		else
		{
			if(turnDirection.z < 0f)
			{
				turnDirection = Vector3.back;
			}
			else
			{
				turnDirection = Vector3.forward;
			}
		}
		
		isTurning = true;
	}

	/// <summary>
	/// Warning pose at a quarter of the warning period, attack at its end: with a 2 second warning
	/// the pose plays at 0.5 s and Grab runs at 2 s.
	/// </summary>
	IEnumerator WarnAndGrab()
	{
		yield return new WaitForSeconds(secondaryAttackWarningPeriod * 0.25f);
		WarnGrab();
		
		yield return new WaitForSeconds(secondaryAttackWarningPeriod * 0.75f);
		Grab();
	}

	/// <summary>
	/// Same timing as WarnAndGrab, using the primary warning period.
	/// </summary>
	IEnumerator WarnAndSpit()
	{
		yield return new WaitForSeconds(primaryAttackWarningPeriod * 0.25f);
		WarnSpit();
		
		yield return new WaitForSeconds(primaryAttackWarningPeriod * 0.75f);
		Spit();
	}
	
	/// <summary>
	/// An empty pose name skips the animation.
	/// </summary>
	void WarnGrab()
	{
		if(secondaryAttackPose != string.Empty)
		{
			GetComponent<Animation>().Play(secondaryAttackPose);
		}
	}

	void WarnSpit()
	{
		if(primaryAttackPose != string.Empty)
		{
			GetComponent<Animation>().Play(primaryAttackPose);
		}
	}

	void Grab()
	{
		isAttacking = false;
	
		RaycastHit targetHit;
		
		// The swipe is a line from half a unit above the ground along the current facing for
		// maxSecondaryAttackRange. Any layer-8 hit damages MainPlayer.Instance rather than the
		// object hit and sets a 2 second movement cooldown, against 0.5 on a miss.
		if(Physics.Linecast(groundPosition + Vector3.up*0.5f, groundPosition + Vector3.up*0.5f + (transform.forward.normalized*maxSecondaryAttackRange), out targetHit, grabLayerMask))
		{
			MainPlayer.Instance.Damage(secondaryAttackDamage, false);
			movementCoolDownRemaining = 2f;
			movementCoolingDown = true;
			if(swipeHitAudio != null)
			{
				GetComponent<AudioSource>().PlayOneShot(swipeHitAudio);
			}
		}
		else
		{
			movementCoolDownRemaining = 0.5f;
			movementCoolingDown = true;
			if(swipeMissAudio != null)
			{
				GetComponent<AudioSource>().PlayOneShot(swipeMissAudio);
			}
		}
		
		if(secondaryAttackAnimation != string.Empty)
		{
			GetComponent<Animation>().Play(secondaryAttackAnimation);
		}
	}

	/// <summary>
	/// The projectile starts at the mouth and travels along the current facing. With no mouth or
	/// prefab nothing is fired, but the cooldown and isAttacking are still reset.
	/// </summary>
	void Spit()
	{
		Vector3 toPlayer = transform.forward;
		if(mouthTransform != null && spitProjectile != null)
		{
			GameObject p = Instantiate(spitProjectile);
			EnemyProjectile e = p.GetComponent<EnemyProjectile>();
			e.Init(mouthTransform.position, toPlayer);
			
			if (spitAudio != null)
			{
				GetComponent<AudioSource>().PlayOneShot(spitAudio);
			}
		}
		
		movementCoolDownRemaining = 0.5f;
		movementCoolingDown = true;
		isAttacking = false;
		
		if(primaryAttackAnimation != string.Empty)
		{
			GetComponent<Animation>().Play(primaryAttackAnimation);
		}
	}

	/// <summary>
	/// Returns one unit grid step, tried in a priority order that depends on where the player is
	/// and skipping any direction already in failedDirections. If no candidate in the chosen branch
	/// remains, it returns zero and records Direction.None.
	/// </summary>
	protected override Vector3 ChooseDirection()
	{
		Vector3 dir = Vector3.zero;
		Direction d = Direction.None;
		
		Vector3 toPlayer = player.transform.position - groundPosition;
		
		// With a floater present the step is always back, even if back already failed.
		if(curFloater != null)
		{
			dir = Vector3.back;
			d = Direction.Back;
		}
		else if(slice.Index() == player.SliceIndex() && !player.IsDead())
		{
			if(toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				dir = Vector3.left;
				d = Direction.Left;
			}
			else if(!failedDirections.Contains(Direction.Right))
			{
				dir = Vector3.right;
				d = Direction.Right;
			}
			else if(!failedDirections.Contains(Direction.Back))
			{
				dir = Vector3.back;
				d = Direction.Back;
			}
			else if(!failedDirections.Contains(Direction.Forward))
			{
				dir = Vector3.forward;
				d = Direction.Forward;
			}
		}
		else if(slice.Index() < player.SliceIndex() && !player.IsDead())
		{
			if(!failedDirections.Contains(Direction.Forward))
			{
				dir = Vector3.forward;
				d = Direction.Forward;
			}
			else if(toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				dir = Vector3.left;
				d = Direction.Left;
			}
			else if(!failedDirections.Contains(Direction.Right))
			{
				dir = Vector3.right;
				d = Direction.Right;
			}
			else if(!failedDirections.Contains(Direction.Back))
			{
				dir = Vector3.back;
				d = Direction.Back;
			}
		}
		else if(Mathf.Round(groundPosition.x) == Mathf.Round(player.transform.position.x) && !player.IsDead())
		{
			if(!failedDirections.Contains(Direction.Back))
			{
				dir = Vector3.back;
				d = Direction.Back;
			}
			else if(toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				dir = Vector3.left;
				d = Direction.Left;
			}
			else if(!failedDirections.Contains(Direction.Right))
			{
				dir = Vector3.right;
				d = Direction.Right;
			}
			else if(!failedDirections.Contains(Direction.Forward))
			{
				dir = Vector3.forward;
				d = Direction.Forward;
			}
		}
		else if(Mathf.Abs(toPlayer.x) > Mathf.Abs(toPlayer.z))
		{
			if(toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				dir = Vector3.left;
				d = Direction.Left;
			}
			else if(toPlayer.x > 0 && !failedDirections.Contains(Direction.Right))
			{
				dir = Vector3.right;
				d = Direction.Right;
			}
			else if(toPlayer.z < 0 && !failedDirections.Contains(Direction.Back))
			{
				dir = Vector3.back;
				d = Direction.Back;
			}
			else if(!failedDirections.Contains(Direction.Forward))
			{
				dir = Vector3.forward;
				d = Direction.Forward;
			}
		}
		else
		{
			if(toPlayer.z < 0 && !failedDirections.Contains(Direction.Back))
			{
				dir = Vector3.back;
				d = Direction.Back;
			}
			else if(toPlayer.z > 0 && !failedDirections.Contains(Direction.Forward))
			{
				dir = Vector3.forward;
				d = Direction.Forward;
			}
			else if(toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				dir = Vector3.left;
				d = Direction.Left;
			}
			else if(!failedDirections.Contains(Direction.Right))
			{
				dir = Vector3.right;
				d = Direction.Right;
			}
		}
		
		// Recording the pick, including None, makes later calls that share this list skip it.
		failedDirections.Add(d);
		
		return dir;
	}
}
