/*
 * Enemy that bites along its facing and steps toward the player on a grid. Create places it at an
 * x column on a slice, registers it with the slice and claims that column. When Attack finds the
 * player in range and off cooldown, it sets cooldowns, faces the player and starts WarnAndBite,
 * which poses first and then resolves the bite with a line cast. Otherwise TurnToGrid snaps its
 * facing to an axis. ChooseDirection picks each step by a fixed priority and skips directions
 * already in failedDirections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Raptor : Enemy 
{
	public AudioClip biteHitAudio;
	public AudioClip biteMissAudio;

	/// <summary>
	/// Only bit 8 is set, so the line cast reports colliders on layer 8 only.
	/// </summary>
	private const int biteLayerMask = (1 << 8);
	
    /* -------------
     * Static Creator
     * ------------- */
    public static Raptor Create(Slice slice, int x)
    {
        GameObject raptorObject = PrefabFactory.Instance.CreateRaptor();
        Raptor raptor = raptorObject.GetComponent<Raptor>();
        
        // The slice index is used as the z coordinate and the slice surface as the height.
        raptor.transform.position = new Vector3(x, slice.SurfaceHeight(), slice.Index());
		raptor.groundPosition = raptor.transform.position;
		raptor.groundTarget = raptor.groundPosition;
        raptor.slice = slice;
        raptor.targetSlice = slice;

        slice.AddEnemy(raptor);
        slice.Claim(x);
        raptor.curClaim = x;

        return raptor;
    }

	protected override void Start() 
	{
		base.Start();
	}

	protected override bool Attack() 
	{
		if (player == null)
		{
			TurnToGrid();
			return false;
		}

		// Only horizontal distance counts, because height is dropped before the range test.
		Vector3 playerDiff = player.GroundTarget() - groundPosition;
		playerDiff.y = 0;
		
		float distance = playerDiff.magnitude;
		
		// Both range bounds are exclusive. The cooldown is the warning period plus the attack
		// duration plus a random extra, and any movement cooldown is cleared.
		if (!primaryAttackCoolingDown && distance > minPrimaryAttackRange && distance < maxPrimaryAttackRange)
		{
			primaryAttackCoolDownRemaining = primaryAttackWarningPeriod + primaryAttackDuration + 
				Random.Range(minPrimaryAttackPeriod, maxPrimaryAttackPeriod);
			
			primaryAttackCoolingDown = true;

			movementCoolDownRemaining = 0f;
			movementCoolingDown = false;
			
			// During an attack, facing aims straight at the player and is not snapped to an axis.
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
	/// Snaps turnDirection to the nearest axis, and ties or a zero vector go to the z axis; for
	/// example, (0.6, 0, -0.8) becomes back and (0, 0, 0) becomes forward.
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
		// The pose plays after a quarter of the warning period and the bite lands at its end; with
		// a 1 s warning, that is 0.25 s and 1.0 s.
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
		isAttacking = false;
		
		// Shoot a ray out to see if anything is there!
		RaycastHit hit;
		// Casts from half a unit above the ground along the current facing for
		// maxPrimaryAttackRange, so only what lies on that line on layer 8 at bite time counts as
		// a hit.
		if (Physics.Linecast(groundPosition + Vector3.up * 0.5f, groundPosition + Vector3.up * 0.5f + (transform.forward.normalized * maxPrimaryAttackRange), out hit, biteLayerMask))
		{
            // Damage goes to MainPlayer.Instance, not the player field. The achievement unlocks
            // only when Damage returns true and the current character is MUNCH_BUNCH.
            if (MainPlayer.Instance.Damage(primaryAttackDamage, false) && GameData.curCharacter == CharacterList.MUNCH_BUNCH)
            {
                GameServiceManager.Instance().UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
            }
			// A hit holds movement for 0.5 s and a miss for 0.25 s.
			movementCoolDownRemaining = 0.5f;
			movementCoolingDown = true;
			
			if (biteHitAudio != null)
			{
				GetComponent<AudioSource>().PlayOneShot(biteHitAudio);
			}
		}
		else 
		{
			movementCoolDownRemaining = 0.25f;
			movementCoolingDown = true;

			if (biteMissAudio != null)
			{
				GetComponent<AudioSource>().PlayOneShot(biteMissAudio);
			}
		}
		
		// The attack animation plays whether the bite hit or missed, unless its name is empty.
		if (primaryAttackAnimation != string.Empty)
		{
			GetComponent<Animation>().Play(primaryAttackAnimation);
		}
	}
	
	protected override Vector3 ChooseDirection()
	{
		// Stays zero, with Direction.None recorded, when every candidate in the chosen branch is
		// already in failedDirections.
		Vector3 result = Vector3.zero;
		Direction recordDirection = Direction.None;
		Vector3 toPlayer = player.transform.position - groundPosition;
		
		// Branches are tried in order. On a floater it always goes back. On the player's slice it
		// heads toward the player's x side. On a lower slice index it goes forward first. On the
		// player's rounded x column it goes back first. Otherwise it moves along whichever axis of
		// toPlayer is larger.
		if (curFloater != null)
		{
			result = Vector3.back;
			recordDirection = Direction.Back;
		}
		
		else if (slice.Index() == player.SliceIndex() && !player.IsDead())
		{
			// A player at exactly the same x, or to the left when Left is already listed, falls
			// through to Right.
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
		// Recording the pick means a repeat call, while it is still listed, moves on to the next
		// candidate.
		failedDirections.Add(recordDirection);		

		return result;
	}
}
