/*
 * Spawns floaters at random intervals that drift across this slice in one direction, keeps them in
 * a list, and reports which floater covers a given x at a given time. Start creates the list
 * before preSimulate lays out a starting spread, and then Update keeps spawning while the game is
 * not paused. Subclasses override MakeNewFloater to build each object; here it only logs and
 * returns null. Each new floater is linked to the one spawned before it and given RemoveFloater,
 * so it can drop itself from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Liquid : Slice
{
	protected List<Floater> floaters;
	protected float speed;
	protected bool direction;
	// Whether or not to go left or right
	protected float timeSinceLastFloater;
	protected float timeUntilNextFloater;
	protected int lastFloaterLength;
	

	public override Vector3 Force()
	{
		// Push applied along the flow, scaled from speed by a factor of 40.
		return (direction ? Vector3.right : Vector3.left) * speed * 40f;
	}

	public float Speed()
	{
		// Signed speed: positive when flowing right, negative when flowing left.
		return speed * (direction ? 1 : -1);
	}

	public override Floater FloaterAt(float x, float atTime = 0f)
	{
		foreach (Floater df in floaters)
		{
			// Compares x against each floater's predicted centre after atTime seconds, widened by
			// 0.25 on each side. For example, centre 3, velocity 1, atTime 2 and length 2 give a
			// hit for x from 3.75 to 6.25. The first match in spawn order wins.
			if (x < df.transform.position.x + df.Velocity().x * atTime - df.Length() *0.5f - 0.25f ||
			    x > df.transform.position.x + df.Velocity().x * atTime + df.Length() *0.5f + 0.25f) continue;
			return df;
		}
		return null;
	}

	public void RemoveFloater(Floater df)
	{
		floaters.Remove(df);
	}
	
	protected virtual void Start()
	{
		timeSinceLastFloater = 0f;
		timeUntilNextFloater = Random.Range(0f, 5f);

		floaters = new List<Floater>();
		lastFloaterLength = 0;

		for (int i = 0; i < 10; i++)
			death[i] = true;

		// This call must come after the list is created, since preSimulate adds to floaters.
		preSimulate(10);
		
	}
	
	protected virtual void Update()
	{

		// Returning early here means no spawn time builds up while the game is paused.
		if( GameData.gameState.Equals(GameState.PAUSED) ) {
			return;
		}
		
		timeSinceLastFloater += Time.deltaTime;

		if (timeSinceLastFloater > timeUntilNextFloater)
		{

			int length =  Random.Range(1, 4);
			Floater floater;

			Floater lastFloater = null;
			if (floaters.Count > 0) lastFloater = floaters [floaters.Count - 1];

			if (direction)
			{
				floater = MakeNewFloater(speed, length, lastFloater);
				// New floaters start offset from the point MakeNewFloater uses: 5 units left when
				// flowing right, 15 units right when flowing left.
				floater.transform.position -= Vector3.right * 5f;
				floaters.Add(floater);
				floater.DestroyDelegate = RemoveFloater;
			}
			else
			{
				floater = MakeNewFloater(-speed, length, lastFloater);
				floater.transform.position += Vector3.right * 15f;
				floaters.Add(floater);
				floater.DestroyDelegate = RemoveFloater;
			}

			// The gap is half of each length plus 1, and the wait is that gap plus 0.5, divided by
			// speed. For example, last length 2 and new length 3 give dist 3.5 and nextTimeMax
			// min(14, 4) = 4, so at speed 2 the wait is exactly 2 seconds.
			float dist = (lastFloaterLength + floater.Length()) * 0.5f + 1f;
			float nextTimeMax = Mathf.Min(dist * 4,
				                    Mathf.Max(dist, 4f));
			timeSinceLastFloater = 0f;
			timeUntilNextFloater = Random.Range((dist + 0.5f) / speed,
				nextTimeMax / speed);
			// Stored so that the next gap accounts for this floater's length.
			lastFloaterLength = floater.Length();
		}
	}

	// To make sure the level feels free-flowing straight away, make some floaters and put them into the correct places right off the bat
	protected virtual void preSimulate( int numFloaters )
	{
		// Each pass moves the existing floaters by the distance they would cover during the
		// pending wait, then spawns the next one. After numFloaters passes they sit spaced as if
		// they had been spawned over time.
		for( int i = 0; i < numFloaters; i++ )
		{
			for (int j = 0; j < floaters.Count; j++)
			{
				Vector3 dir = Vector3.right;
				if (!direction) dir = Vector3.left;
				floaters [j].transform.position += dir * speed * timeUntilNextFloater;
			}
			int length = Random.Range(1, 4);
			Floater floater;
			
			Floater lastFloater = null;
			if (floaters.Count > 0) lastFloater = floaters [floaters.Count - 1];
			
			if (direction)
			{
				floater = MakeNewFloater(speed, length, lastFloater);
				floater.transform.position -= Vector3.right * 5f;
				floaters.Add(floater);
				floater.DestroyDelegate = RemoveFloater;
			}
			else
			{
				floater = MakeNewFloater(-speed, length, lastFloater);
				floater.transform.position += Vector3.right * 15f;
				floaters.Add(floater);
				floater.DestroyDelegate = RemoveFloater;
			}
			
			float dist = (lastFloaterLength + floater.Length()) * 0.5f + 1f;
			float nextTimeMax = Mathf.Min(dist * 4,
			                              Mathf.Max(dist, 4f));
			timeUntilNextFloater = Random.Range((dist + 0.5f) / speed,
			                                    nextTimeMax / speed);
			lastFloaterLength = floater.Length();

		}
		// Resets the timer so that Update waits out the last computed interval.
		timeSinceLastFloater = 0f;
	}

	protected virtual Floater MakeNewFloater(float speed, int length, Floater lastFloater)
	{
		// Make a floater on the correct side of the screen, with given length, and speed, making sure to link it to the floater previously created.
		Debug.Log("WARNING: Empty MakeFloater implementation should NOT be called!" );
		return null;
	}

	public bool Direction()
	{
		return direction;
	}

	public void SetDirection(bool dir)
	{
		direction = dir;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (floaters != null)
		{
			foreach (Floater df in floaters)
			{
				// Entries may already be destroyed, so null ones are skipped.
				if (df != null)
					Destroy(df.gameObject);
			}
		}
	}
}
