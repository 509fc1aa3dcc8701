/*
 * Spawns rolling barrels at this object's position and rotation after random gaps of 3 to 6
 * seconds. It stays idle until StartEmitting gives it a nonzero speed, which is passed on to each
 * barrel.
 */
using UnityEngine;

public class BarrelEmitter : MonoBehaviour {
	public  Object barrelObject;

	private float speed = 0.0f;

	private float remainingCooldown = 0.0f;

	private float minCooldown = 3.0f;
	private float maxCooldown = 6.0f;

	public void StartEmitting(float speed)
	{
		this.speed = speed;
		// The first gap after starting is drawn from 0 to maxCooldown, so the first barrel can
		// appear sooner than later ones.
		remainingCooldown = Random.Range(0.0f, maxCooldown);
	}

	// Use this for initialization
	void Start () {
		remainingCooldown = Random.Range(minCooldown, maxCooldown);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameData.gameState == GameState.PAUSED) return;
		
		if (speed == 0)
		{
			return;
		}

		remainingCooldown -= Time.deltaTime;

		if (remainingCooldown <= 0.0f)
		{
			// Create Barrel
			emitBarrel();
			
			remainingCooldown = Random.Range(minCooldown, maxCooldown);
		}
	}

    private void emitBarrel()
    {
        GameObject newBarrel = Instantiate(barrelObject, transform.position, transform.rotation) as GameObject;

        RollingBarrel barrelScript = newBarrel.GetComponent<RollingBarrel>();

        barrelScript.SetSpeed(speed);
    }
}
