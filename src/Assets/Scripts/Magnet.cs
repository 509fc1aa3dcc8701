/*
 * Registers pickups that enter its trigger while enabled, and gives a pull speed that rises as
 * they get closer.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{

	private bool enabled = false;
	private float minAttractSpeed = 1f;
	private float maxAttractSpeed = 10f;

	// Use this for initialization
	void Start ()
	{
		Disable();
	}

	public bool IsEnabled()
	{
		return enabled;
	}
	
	public void Enable()
	{
		enabled = true;
		// The flag and the collider are switched together, so a disabled magnet receives no
		// trigger events.
		this.GetComponent<Collider>().enabled = true;
	}

	public void Disable()
	{
		enabled = false;
		this.GetComponent<Collider>().enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log ("enter");
		// Only entries are filtered; OnTriggerExit removes a pickup whatever the state.
		if (!enabled) return;
		Pickup pickup = other.gameObject.GetComponent<Pickup>();
		if (pickup != null)
		{
			pickup.AddMagnet(this);
		}
	}

	void OnTriggerExit(Collider other)
	{
		Pickup pickup = other.gameObject.GetComponent<Pickup>();
		if( pickup != null )
		{
			pickup.RemoveMagnet( this );
		}
	}

	public float AttractSpeed(Vector3 pos)
	{
		float dist = (pos - this.transform.position).magnitude;
		if (dist > 6f)
		{
			return 0f;
		}
		// Maps 0..6 onto -1..0, so speed falls quadratically from 10 at the centre to 1 at 6
		// units; at 3 units it is 9 × 0.25 + 1 = 3.25.
		dist = dist/6f - 1f;
		return (maxAttractSpeed - minAttractSpeed ) * dist * dist + minAttractSpeed;
	}
}
