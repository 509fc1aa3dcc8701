using UnityEngine;

public class AnimatedFloater : Floater 
{
	public AudioClip[] animationSounds;

	private Vector3 prevPos;
	private Vector3 prevVel;

	// Use this for initialization
	void Start () 
	{
		// Zero speeds stop the inherited floating motion. Movement comes from the object's own
		// transform.
		length = 1;
		downSpeed = 0;
		upSpeed = 0;
        // this is necessary because it doesn't call the base.Start()
        // and we still use some of the functionality from it.
		SetFloatHeights(0.0f);
	}

	public override float SurfaceHeight()
	{
		return transform.position.y;
	}

	void LateUpdate()
	{
		// Undoes any movement made while paused.
		if (GameData.gameState == GameState.PAUSED)
		{
			transform.position = prevPos;
			return;
		}

        Vector3 shift = transform.position - prevPos;

        // Riders are moved by the same displacement as this frame's motion.
        if (boundPlayer != null)
        {
            boundPlayer.Shift(shift);
        }
        foreach (Enemy boundEnemy in boundEnemies)
        {
            if (boundEnemy != null)
            {
                boundEnemy.Shift(shift);
            }
        }

		prevPos = transform.position;
		prevVel = shift*(1/Time.deltaTime);
		// Volume scales with speed. For example, 3.5 units per second gives 0.5.
		GetComponent<AudioSource>().volume = prevVel.magnitude/7;
	}

	/// <summary>
	/// Left empty so that Floater's own update logic does not run.
	/// </summary>
	protected override void Update()
	{

	}
	
	public override Vector3 Velocity()
	{
		return prevVel;
	}
}
