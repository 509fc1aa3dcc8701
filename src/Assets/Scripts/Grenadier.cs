/*
 * An enemy that throws grenades. Create spawns it from the prefab at column x on a slice, with z
 * set to the slice index, and claims that cell. Attack requires a player, a flattened distance
 * within range and no terrain on the line between them. It then sets the attack and movement
 * cooldowns, turns toward the player and starts a coroutine. The coroutine shows the warning pose,
 * plays the throw animation and launches a grenade whose force grows with distance. When an attack
 * is refused, the facing snaps to the nearest axis.
 */
using UnityEngine;
using System.Collections;

public class Grenadier : Enemy
{
    public Transform handTransform;
    
    private int checkLayerMask = 1024; // Terrain (mask = 1 << 10;)

	public static Grenadier Create(Slice slice, int x)
	{
        GameObject grenadierObject = PrefabFactory.Instance.CreateGrenadier();
        Grenadier grenadierInstance = grenadierObject.GetComponent<Grenadier>();
        grenadierInstance.transform.position = new Vector3(x, slice.SurfaceHeight(), slice.Index());
        // Ground position and movement target both start at the spawn point.
        grenadierInstance.groundPosition = grenadierInstance.transform.position;
        grenadierInstance.groundTarget = grenadierInstance.groundPosition;
        grenadierInstance.slice = slice;
        grenadierInstance.targetSlice = slice;
        slice.AddEnemy(grenadierInstance);
        slice.Claim(x);
        grenadierInstance.curClaim = x;

        return grenadierInstance;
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

        // The height difference is dropped, so range is measured on the ground plane only.
        Vector3 v = player.GroundTarget() - groundPosition;
        v.y = 0;

        float distance = v.magnitude;

        if (distance < minPrimaryAttackRange || distance > maxPrimaryAttackRange)
        {
            TurnToGrid();
            return false;
        }

        RaycastHit hit;
        // The line runs 0.5 above both ground points; any terrain hit cancels the throw.
        if (Physics.Linecast(groundPosition + Vector3.up * 0.5f, player.GroundTarget() + Vector3.up * 0.5f, out hit, checkLayerMask))
        {
            TurnToGrid();
            return false;
        }

        // The cooldown covers the warning, the attack and a random gap. A warning of 1, a duration
        // of 0.5 and a period of 2 to 3 give 3.5 to 4.5 s.
        primaryAttackCoolDownRemaining = primaryAttackWarningPeriod + primaryAttackDuration + Random.Range(minPrimaryAttackPeriod, maxPrimaryAttackPeriod);
        primaryAttackCoolingDown = true;

        // Movement is held for the same wind-up plus a random hop delay, so the enemy stays put
        // while throwing.
        movementCoolDownRemaining = primaryAttackWarningPeriod + primaryAttackDuration + Random.Range(minHopPeriod, maxHopPeriod);
        movementCoolingDown = true;

        turnDirection = v.normalized;
        isTurning = true;

        isAttacking = true;

        StartCoroutine(WarnAndThrow(distance));

        return true;
    }

    /// <summary>
    /// Picks the dominant horizontal axis; ties go to z. For example, (0.6, 0, -0.8) becomes back.
    /// </summary>
    private void TurnToGrid()
    {
        if (Mathf.Abs(turnDirection.x) > Mathf.Abs(turnDirection.z))
        {
            if (turnDirection.x < 0)
                turnDirection = Vector3.left;
            else
                turnDirection = Vector3.right;
        }
        else
        {
            if (turnDirection.z < 0)
                turnDirection = Vector3.back;
            else
                turnDirection = Vector3.forward;
        }

        isTurning = true;
    }
    /// <summary>
    /// The waits split the warning period into 25% and 75%. With a warning of 2, the pose shows at
    /// 0.5 s and the throw starts at 2.0 s.
    /// </summary>
    IEnumerator WarnAndThrow(float distance)
    {
        yield return new WaitForSeconds(primaryAttackWarningPeriod * 0.25f);
        Warn();
        yield return new WaitForSeconds(primaryAttackWarningPeriod * 0.75f);
        Throw( distance );
    }
    void Warn()
    {
        if (primaryAttackPose != string.Empty)
            GetComponent<Animation>().Play(primaryAttackPose);
    }

    void Throw( float distance )
    {
        if ( primaryAttackAnimation != string.Empty )
        {
            GetComponent<Animation>().Play(primaryAttackAnimation);
            // The grenade leaves only after the full throw clip has played.
            StartCoroutine( WaitThenLaunchGrenade( GetComponent<Animation>().GetClip( primaryAttackAnimation ).length, distance ) );
        }
        else
        {
            LaunchGrenade(distance);
        }
    }
    
    IEnumerator WaitThenLaunchGrenade(float waitTime, float distance)
    {
        yield return new WaitForSeconds(waitTime);
        LaunchGrenade(distance);
    }

    void LaunchGrenade( float distance )
    {
        Grenade grenadeInstance = Grenade.Create(handTransform.position, handTransform.rotation);

        // The direction is forward*2 + up, normalised, which is about 26.6° above horizontal. The
        // magnitude is 550 × distance, so a distance of 4 gives 2200.
        grenadeInstance.AddForce( ( transform.forward * 2 + transform.up ).normalized * ( 550 ) * distance );

        grenadeInstance.AddTorque(grenadeInstance.transform.right * -2000 );

        // isAttacking is cleared only here, after the grenade exists.
        isAttacking = false;
    }
}
