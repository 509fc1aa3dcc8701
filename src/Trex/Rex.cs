/*
 * Enemy limited to one living instance at a time. TryCreate spawns it only past a slice threshold
 * and after a minimum time gap, tracked in static fields that ResetRexState restores and OnDestroy
 * partly clears. Start switches off its bite colliders until EnableBiting is called. Bite uses no
 * line cast: it always plays the hit sound and picks a long or short animation by distance to the
 * player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Rex : Enemy 
{
	public Collider damageCollider;
	public Collider gibEaterCollider;

	public AudioClip biteHitAudio;
	public AudioClip biteMissAudio;

	public string shortAttackAnim = string.Empty;
	public string longAttackAnim = string.Empty;

	private const int biteLayerMask = (1 << 8);

	/// <summary>
	/// This is the lowest slice index at which TryCreate may spawn. ResetRexState resets it to 65,
	/// and each spawn moves it ahead.
	/// </summary>
	private static int nextRexIndex = 65;

	private static bool rexExists = false;
	private static float lastRexTime = 0;

	private const int minRexPhysicalSpacing = 50;
	private const int maxRexPhysicalSpacing = 80;

	private const float minRexTemporalSpacing = 15;

	public static void ResetRexState()
	{
		lastRexTime = 0;
		rexExists = false;
		nextRexIndex = 65;
	}

	/// <summary>
	/// Turns on both colliders and skips any left unassigned. DisableBiting mirrors it, and Start
	/// calls DisableBiting so both begin off.
	/// </summary>
	public void EnableBiting()
	{
		if (damageCollider != null)
		{
			damageCollider.enabled = true;
		}

		if (gibEaterCollider != null)
		{
			gibEaterCollider.enabled = true;
		}
	}

	public void DisableBiting()
	{
		if (damageCollider != null)
		{
			damageCollider.enabled = false;
		}

		if (gibEaterCollider != null)
		{
			gibEaterCollider.enabled = false;
		}
	}

    /* -------------
     * Static Creator
     * ------------- */
    public static Rex TryCreate(Slice slice)
    {
		// Returns null and creates nothing while a Rex is alive, while the slice is before
		// nextRexIndex, or when less than 15 s have passed since the last spawn.
		if (rexExists)
		{
			return null;
		}

		if (slice.Index() < nextRexIndex || Time.time - lastRexTime < minRexTemporalSpacing)
		{
			return null;
		}

		// Integer Range excludes the upper bound, so the column is -5 to 14.
		int xPos = UnityEngine.Random.Range(-5, 15);

		GameObject rexObject = PrefabFactory.Instance.CreateRex();
        Rex rex = rexObject.GetComponent<Rex>();
        
        rex.transform.position = new Vector3(xPos, slice.SurfaceHeight(), slice.Index());
		rex.groundPosition = rex.transform.position;
		rex.groundTarget = rex.groundPosition;
        rex.slice = slice;
        rex.targetSlice = slice;

        slice.AddEnemy(rex);

		rexExists = true;
		// The next allowed slice is 50 to 79 beyond this one; for example, a spawn at slice 70
		// moves the threshold to between 120 and 149.
		nextRexIndex = slice.Index() + Random.Range(minRexPhysicalSpacing, maxRexPhysicalSpacing);
		lastRexTime = Time.time;

        return rex;
    }

	protected override void OnDestroy()
	{
		// Frees the single-Rex slot so TryCreate can spawn again once the index and time spacing
		// allow.
		rexExists = false;
		base.OnDestroy();
	}

	protected override void Start() 
	{
		base.Start();
		
		DisableBiting();
	}

	protected override bool Attack() 
	{
		if (player == null)
		{
			TurnToGrid();
			return false;
		}
		
		Vector3 playerDiff = player.GroundTarget() - groundPosition;
		playerDiff.y = 0;

		float distance = playerDiff.magnitude;
		
		// Range bounds are exclusive. The cooldown is the warning period plus the attack duration
		// plus a random extra, and any movement cooldown is cleared.
		if (!primaryAttackCoolingDown && distance > minPrimaryAttackRange && distance < maxPrimaryAttackRange)
		{
			primaryAttackCoolDownRemaining = primaryAttackWarningPeriod + primaryAttackDuration + 
				Random.Range(minPrimaryAttackPeriod, maxPrimaryAttackPeriod);
			
			primaryAttackCoolingDown = true;
			
			movementCoolDownRemaining = 0f;
			movementCoolingDown = false;
			
			turnDirection = playerDiff.normalized;
			isTurning = true;
			isAttacking = true;

			StartCoroutine(WarnAndBite());
			
			return true;
		}
		else
		{
			TurnToGrid();
		}
		
		return false;
	}

	/// <summary>
	/// Snaps facing to the nearest axis, and ties or a zero vector go to the z axis; for example,
	/// (-0.9, 0, 0.4) becomes left.
	/// </summary>
	void TurnToGrid()
	{
		if (Mathf.Abs(turnDirection.x) > Mathf.Abs(turnDirection.z))
		{
			if (turnDirection.x < 0)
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
			if (turnDirection.z < 0)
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
	
	private IEnumerator WarnAndBite()
	{
		// The pose plays after a quarter of the warning period and the bite comes at its end; a 2
		// s warning gives 0.5 s and 2 s.
		yield return new WaitForSeconds(primaryAttackWarningPeriod*.25f);
		WarnBite();
		yield return new WaitForSeconds(primaryAttackWarningPeriod*.75f);
		Bite();
	}
	
	private void WarnBite()
	{
		if (primaryAttackPose != string.Empty)
		{
			GetComponent<Animation>().Play(primaryAttackPose);
		}
	}
	
	private void Bite()
	{
		// This method applies no damage itself, always plays the hit sound and holds movement for
		// 2 s.
		isAttacking = false;
		movementCoolDownRemaining = 2f;
		movementCoolingDown = true;
				
		if (biteHitAudio != null)
		{
			GetComponent<AudioSource>().PlayOneShot(biteHitAudio);
		}

		Vector3 playerDir = player.GroundPosition() - groundPosition;
		playerDir.y = 0f;

		string whichAttack = string.Empty;
		// Horizontal distance to the player's ground position picks the animation. A distance of
		// 2.0 gives longAttackAnim, and 1.6 or less gives shortAttackAnim. An empty name plays
		// nothing.
		if (playerDir.magnitude > 1.6f)
		{
			whichAttack = longAttackAnim;
		}
		else
		{
			whichAttack = shortAttackAnim;
		}

		if (whichAttack != string.Empty)
		{
			GetComponent<Animation>().Play(whichAttack);
		}
	}
	
	protected override Vector3 ChooseDirection()
	{
		// With the player dead, the Rex only steps sideways: left while its x is below 5, right
		// from 5 up. The failed-direction list is neither read nor updated.
		if (player.IsDead())
		{
			// I'm holding this one down for the death
			if (groundPosition.x < 5)
			{
				return Vector3.left;
			}
			else
			{
				return Vector3.right;
			}
		}

		Vector3 result = Vector3.zero;
		Direction recordDirection = Direction.None;
		Vector3 toPlayer = player.transform.position - groundPosition;

		// The branch order is the same as above. A floater means back, the player's slice heads
		// toward the player's x side and a lower slice index heads forward first. The player's
		// rounded x column heads back first, and otherwise the larger axis of toPlayer wins.
		if (curFloater != null)
		{
			result = Vector3.back;
			recordDirection = Direction.Back;
		}
		else if (slice.Index() == player.SliceIndex() && !player.IsDead())
		{
			if (toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				result = Vector3.left;
				recordDirection = Direction.Left;
			}
			else if (!failedDirections.Contains(Direction.Right))
			{
				result = Vector3.right;
				recordDirection = Direction.Right;
			}
			else if (!failedDirections.Contains(Direction.Back))
			{
				result = Vector3.back;
				recordDirection = Direction.Back;
			}
			else if (!failedDirections.Contains(Direction.Forward))
			{
				result = Vector3.forward;
				recordDirection = Direction.Forward;
			}
		}
		else if (slice.Index() < player.SliceIndex() && !player.IsDead())
		{
			if (!failedDirections.Contains(Direction.Forward))
			{
				result = Vector3.forward;
				recordDirection = Direction.Forward;
			}
			else if (toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				result = Vector3.left;
				recordDirection = Direction.Left;
			}
			else if (!failedDirections.Contains(Direction.Right))
			{
				result = Vector3.right;
				recordDirection = Direction.Right;
			}
			else if (!failedDirections.Contains(Direction.Back))
			{
				result = Vector3.back;
				recordDirection = Direction.Back;
			}
		}
		// Don't let me wander off the same grid-line as the player if they're alive.
		else if (Mathf.Round(groundPosition.x) == Mathf.Round(player.transform.position.x) && !player.IsDead())
		{
			if (!failedDirections.Contains(Direction.Back))
			{
				result = Vector3.back;
				recordDirection = Direction.Back;
			}
			else if (toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				result = Vector3.left;
				recordDirection = Direction.Left;
			}
			else if (!failedDirections.Contains(Direction.Right))
			{
				result = Vector3.right;
				recordDirection = Direction.Right;
			}
			else if (!failedDirections.Contains(Direction.Forward))
			{
				result = Vector3.forward;
				recordDirection = Direction.Forward;
			}
		}
		else if (Mathf.Abs(toPlayer.x) > Mathf.Abs(toPlayer.z))
		{
			if (toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				result = Vector3.left;
				recordDirection = Direction.Left;
			}
			else if (toPlayer.x > 0 && !failedDirections.Contains(Direction.Right))
			{
				result = Vector3.right;
				recordDirection = Direction.Right;
			}
			else if (toPlayer.z < 0 && !failedDirections.Contains(Direction.Back))
			{
				result = Vector3.back;
				recordDirection = Direction.Back;
			}
			else if (!failedDirections.Contains(Direction.Forward))
			{
				result = Vector3.forward;
				recordDirection = Direction.Forward;
			}
		}
		else
		{
			if (toPlayer.z < 0 && !failedDirections.Contains(Direction.Back))
			{
				result = Vector3.back;
				recordDirection = Direction.Back;
			}
			else if (toPlayer.z > 0 && !failedDirections.Contains(Direction.Forward))
			{
				result = Vector3.forward;
				recordDirection = Direction.Forward;
			}
			else if (toPlayer.x < 0 && !failedDirections.Contains(Direction.Left))
			{
				result = Vector3.left;
				recordDirection = Direction.Left;
			}
			else if (!failedDirections.Contains(Direction.Right))
			{
				result = Vector3.right;
				recordDirection = Direction.Right;
			}
		}
		// The pick is recorded so a repeat call tries the next candidate while it is still listed.
		// Direction.None is recorded when every candidate was already listed.
		failedDirections.Add(recordDirection);

        return result;
	}
}
