/*
 * An enemy that fires projectiles along its facing. Create spawns it from the prefab at column x
 * on a slice, with z set to the slice index, and claims that cell. Attack requires a player within
 * the flattened range and a terrain-free line from the muzzle. It then sets the attack cooldown,
 * turns toward the player and runs a coroutine that shows the warning pose and then shoots.
 * Movement isn't held during the attack. When an attack is refused, the facing snaps to the
 * nearest axis.
 */
using UnityEngine;
using System.Collections;

public class Gunner : Enemy
{
    public Transform muzzleTransform;
    public GameObject bulletProjectile;
    public AudioClip shootAudio;
    

    private int checkLayerMask = 1024; // Terrain (mask = 1 << 10;)
    private int shootLayerMask = 1024 + 512 + 2048; // Terrain, Player, and Fences

    public static Gunner Create( Slice slice, int x )
    {
        GameObject gunnerObject = PrefabFactory.Instance.CreateGunner();
        Gunner gunnerInstance = gunnerObject.GetComponent<Gunner>();
        gunnerInstance.transform.position = new Vector3(x, slice.SurfaceHeight(), slice.Index());
        gunnerInstance.groundPosition = gunnerInstance.transform.position;
        // Ground position and movement target both start at the spawn point.
        gunnerInstance.groundTarget = gunnerInstance.groundPosition;
        gunnerInstance.slice = slice;
        gunnerInstance.targetSlice = slice;
        slice.AddEnemy(gunnerInstance);
        slice.Claim(x);
        gunnerInstance.curClaim = x;

        return gunnerInstance;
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

        if (v.magnitude < minPrimaryAttackRange || v.magnitude > maxPrimaryAttackRange)
        {
            TurnToGrid();
            return false;
        }

        RaycastHit hit;
        // The line starts at the muzzle rather than the ground and ends 0.5 above the player's
        // ground target.
        if ( Physics.Linecast( muzzleTransform.position, player.GroundTarget() + Vector3.up * 0.5f, out hit, checkLayerMask ) )
        {
            TurnToGrid();
            return false;
        }

        // The cooldown covers the warning, the attack and a random gap between
        // minPrimaryAttackPeriod and maxPrimaryAttackPeriod.
        primaryAttackCoolDownRemaining = primaryAttackWarningPeriod + primaryAttackDuration + Random.Range(minPrimaryAttackPeriod, maxPrimaryAttackPeriod);
        primaryAttackCoolingDown = true;

        // The movement cooldown is cleared, so the gunner may move as soon as the attack begins.
        movementCoolDownRemaining = 0f;
        movementCoolingDown = false;

        turnDirection = v.normalized;
        isTurning = true;
        isAttacking = true;

        StartCoroutine( WarnAndShoot() );
        return true;
    }

    /// <summary>
    /// Picks the dominant horizontal axis; ties go to z. For example, (-0.9, 0, 0.3) becomes left.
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
    /// The pose shows after 25% of the warning period and the shot comes after the full period.
    /// </summary>
    IEnumerator WarnAndShoot()
    {
        yield return new WaitForSeconds(primaryAttackWarningPeriod * 0.25f);
        Warn();
        yield return new WaitForSeconds(primaryAttackWarningPeriod * 0.75f);
        Shoot();
    }
    void Warn()
    {
        if (primaryAttackPose != string.Empty)
            GetComponent<Animation>().Play(primaryAttackPose);
    }

    void Shoot()
    {
        // The shot uses the facing at fire time, after turning during the warning.
        Vector3 shootVector = transform.forward;
        if (muzzleTransform != null && bulletProjectile != null)
        {
            // If the muzzle or prefab is missing, no shot is fired but the attack still ends
            // below.
            GameObject go = Instantiate(bulletProjectile);
            EnemyProjectile proj = go.GetComponent<EnemyProjectile>();

            proj.Init(muzzleTransform.position, shootVector);
            
            if (shootAudio != null)
                GetComponent<AudioSource>().PlayOneShot(shootAudio);
        }

        isAttacking = false;

        // The attack animation starts after the projectile has been spawned.
        if (primaryAttackAnimation != string.Empty)
            GetComponent<Animation>().Play(primaryAttackAnimation);
    }
}
