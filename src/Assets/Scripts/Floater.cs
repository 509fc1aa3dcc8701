/*
 * Moves a platform along x at its speed and bobs it down when bumped, then lets it rise back. Each
 * frame's movement is passed to the bound player and enemies through their Shift so they ride
 * along. It keeps a row of integer cells, each of which can be claimed once. Spacing from the next
 * floater is kept, and the object destroys itself once it drifts past the x bounds.
 * SetFloatHeights must run before Update; otherwise both heights stay 0 and the floater moves
 * toward y 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Floater : MonoBehaviour
{
    public AudioClip[] bumpSounds;
    private int bumpSoundIndex;
    /// <summary>
    /// One flag per cell index; Claim and Unclaim only touch indices that WalkableAt accepts,
    /// meaning 0 to length-1.
    /// </summary>
    protected bool[] claims = new bool[3];
    /// <summary>
    /// Rest height and sunk height, recorded by SetFloatHeights; Update moves between them at
    /// upSpeed and downSpeed.
    /// </summary>
    protected float unloadedHeight;
    protected float loadedHeight;
    protected int length;
    protected MainPlayer boundPlayer;
    protected float downSpeed;
    protected float upSpeed;
    protected float speed;
    protected Floater nextFloater;
    protected Vector3 physicalScale;
    protected List<Enemy> boundEnemies;
    private bool bumping;

    public FloaterDestroyDelegate DestroyDelegate;
    
    public Vector3 Force()
    {
        return Vector3.right * speed * 50f;
    }

    /// <summary>
    /// Update sinks the floater to loadedHeight, clears the flag, then rises again. Sounds cycle in
    /// order from a random start; with 3 clips starting at index 2, the next bumps play clips 2 and
    /// then 0.
    /// </summary>
    public void Bump()
    {
        bumping = true;
        if (GetComponent<AudioSource>() != null && bumpSounds.Length > 0)
        {
            GetComponent<AudioSource>().PlayOneShot(bumpSounds[bumpSoundIndex]);
            bumpSoundIndex = (bumpSoundIndex + 1) % bumpSounds.Length;
        }

    }

    /// <summary>
    /// For example, y = 1 and dy = 0.2 give a rest height of 1 and a loaded height of 0.8.
    /// </summary>
    public void SetFloatHeights(float dy)
    {
        unloadedHeight = transform.position.y;
        loadedHeight = transform.position.y - dy;
    }

    public void BindPlayer(MainPlayer player)
    {
        boundPlayer = player;
    }

    public void UnbindPlayer()
    {
        boundPlayer = null;
    }

    /// <summary>
    /// Duplicates are refused, so each enemy is shifted only once per movement pass.
    /// </summary>
    public void BindEnemy(Enemy e)
    {
        if(! boundEnemies.Contains(e))
            boundEnemies.Add(e);
    }

    public void UnbindEnemy(Enemy e)
    {
        boundEnemies.Remove(e);
    }

    /// <summary>
    /// Returns true only when the index is in range and not yet claimed, so a second claim on the
    /// same cell fails until Unclaim.
    /// </summary>
    public bool Claim(int x)
    {
        if (!WalkableAt(x))
            return false;
        if (claims[x])
            return false;
        claims[x] = true;
        return true;
    }

    public void Unclaim(int x)
    {
        if (!WalkableAt(x))
            return;
        claims[x] = false;
    }

    /// <summary>
    /// Top face: the centre y plus half of the scale captured in Awake.
    /// </summary>
    public virtual float SurfaceHeight()
    {
        return transform.position.y + physicalScale.y * 0.5f;
    }

    public bool WalkableAt(int x)
    {
        if (x < 0 || x >= length)
            return false;
        return true;
    }

    /// <summary>
    /// Gives the cell centre. With length 3 at x = 5, the left edge is 3.5, so index 0 maps to 4.0
    /// and index 2 to 6.0.
    /// </summary>
    public Vector3 PositionAt(int ind)
    {
        return new Vector3( transform.position.x - length * 0.5f + ind + 0.5f, SurfaceHeight(), transform.position.z );
    }

    /// <summary>
    /// This is the inverse of PositionAt, clamped to the range 0 to length-1. With length 3 at x =
    /// 5, x = 4.7 gives xIn 1.2 and returns 1. Points left of the edge give 0, points past the end
    /// give length-1, and length 0 gives -1.
    /// </summary>
    public int IndexAt(float x)
    {
        float xIn = x - (transform.position.x - length * 0.5f);
        for (int i = 1; i < length; i++)
            if (xIn < i)
                return i - 1;

        return length - 1;
    }

    public int Length()
    {
        return length;
    }

    void OnDestroy()
    {
        // The delegate runs before the player is unbound.
        if (DestroyDelegate != null)
        {
            DestroyDelegate(this);
        }
        
        UnbindPlayer();
    }
    void Awake()
    {
        bumpSoundIndex = Random.Range(0, bumpSounds.Length);
        physicalScale = transform.localScale;

        boundEnemies = new List<Enemy>();
    }

    /// <summary>
    /// There are two phases, the vertical bob and then the horizontal drift. Each phase sends its
    /// own delta to the passengers.
    /// </summary>
    protected virtual void Update()
    {
        if (GameData.gameState == GameState.PAUSED)
            return;

        Vector3 lastPos = transform.position;

        if (bumping)
        {
            Vector3 loadedPos = new Vector3(transform.position.x, loadedHeight, transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, loadedPos, Time.deltaTime * downSpeed);

            if (transform.position == loadedPos)
                bumping = false;
        }
        else
        {
            Vector3 unloadedPos = new Vector3(transform.position.x, unloadedHeight, transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, unloadedPos, Time.deltaTime * upSpeed);
        }

        Vector3 shiftVector = transform.position - lastPos;
        if (boundPlayer != null)
            boundPlayer.Shift(shiftVector);

        foreach (Enemy e in boundEnemies)
        {
            if (e != null)
                e.Shift(shiftVector);
        }

        // A floater with speed 0 returns here, so it never reaches the despawn check.
        if (speed == 0)
            return;
        
        // Drift speeds up near the edges. At x = -5 the multiplier is 1.125 and at x = 0 it is
        // 1.25. Between 0 and 10 it is 1, at x = 10 it is 1.25 again, and at x = 15 it is 1.125.
        float speedMultiplier = 1;
        if (transform.position.x < 0)
        {
            speedMultiplier = 1 + (0.25f * (1 + transform.position.x / 10));
        }
        else if (transform.position.x >= 10)
        {
            speedMultiplier = 1 + (0.25f * (1 - (transform.position.x - 10) / 10));
        }

        shiftVector = Vector3.right * speed * Time.deltaTime * speedMultiplier;

        if(nextFloater != null)
        {
            // Keeps the minimum centre spacing of half of each length plus a gap of 1. For lengths
            // 3 and 2 that is 3.5, so a floater 2 units away is pushed 1.5 further apart.
            float realDist = length * 0.5f + nextFloater.Length() * 0.5f + 1f;

            float dist = nextFloater.transform.position.x - transform.position.x;

            if (Mathf.Abs( dist ) < realDist)
            {
                float shiftDist = realDist - Mathf.Abs(dist);

                // A negative dist means the next floater is to the left, so this one is pushed
                // right.
                if (dist < 0)
                    shiftVector += Vector3.right * shiftDist;
                else
                    shiftVector += Vector3.left * shiftDist;
            }
        }

        transform.position += shiftVector;

        if (boundPlayer != null)
            boundPlayer.Shift(shiftVector);
        foreach (Enemy e in boundEnemies)
        {
            if (e != null)
                e.Shift(shiftVector);
        }


        // Despawn bounds; OnDestroy then fires DestroyDelegate.
        if (transform.position.x > 15 || transform.position.x < -5)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Velocity ignores the bob and the edge multiplier.
    /// </summary>
    public virtual Vector3 Velocity()
    {
        return speed * Vector3.right;
    }
}
