/*
 * Camera effects driven through static calls that forward to the last camera to run Awake; before
 * that, the calls do nothing. A damage effect jitters the camera with Perlin noise for 0.3 s. A
 * death effect zooms to 80% of the starting orthographic size, optionally shakes with a decaying
 * amplitude, and blocks any further damage effects.
 */
using UnityEngine;
using System.Collections;

public class GameCamera : MonoBehaviour {

	private bool isDoingDeathEffect;
	private bool isShaking;
    private bool isDoingDamageEffect;
	private float targetOrthoSize;
	private const float zoomSpeed = 1f;
	private const float zoomedOrthoFactor = 0.8f;
	private const float shakeSpeedX = 8f;
	private const float shakeSpeedY = 8f;
	private float shakeDistX = 0.1f;
	private float shakeDistY = 0.1f;
	private const float shakeDistDecay = 0.05f;
    private static GameCamera gameCamera;

    public static void DoDeathEffect(bool shake = true)
    {
        if (gameCamera != null)
            gameCamera.doDeathEffect(shake);
    }

    public static void DoDamageEffect()
    {
        if (gameCamera != null)
            gameCamera.doDamageEffect();
    }

    private void doDeathEffect(bool shake)
	{
		// The zoom target is scaled only on the first call, so repeated death calls don't keep
		// shrinking it; shaking can be switched on later but never off.
		if (!isDoingDeathEffect) 
		{
			targetOrthoSize *= zoomedOrthoFactor;
			CameraFollow.TargetPlayer();
		}
        
		isDoingDeathEffect = true;
		isShaking = isShaking || shake;
	}

    private void doDamageEffect()
    {
        // Death takes precedence over damage, and a damage shake isn't restarted while one is
        // running.
        if (isDoingDeathEffect || isDoingDamageEffect) return;
        isDoingDamageEffect = true;

        StartCoroutine(WaitThenStopDamageEffect(0.3f));
    }

    IEnumerator WaitThenStopDamageEffect(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        isDoingDamageEffect = false;
    }

    void Awake() 
	{
        gameCamera = this;
        targetOrthoSize = GetComponent<Camera>().orthographicSize;
	}

    void Update() 
	{
        if (isDoingDamageEffect)
        {
            // Perlin noise minus 0.5 centres the offset near zero; rows 0 and 1 give the x and y
            // axes different noise.
            transform.position += transform.right * (Mathf.PerlinNoise(Time.time * shakeSpeedX, 0) - 0.5f) * shakeDistX;
            transform.position += transform.up * (Mathf.PerlinNoise(Time.time * shakeSpeedY, 1) - 0.5f) * shakeDistY;
        }

        if (!isDoingDeathEffect)
            return;

		// Zoom runs at 1 unit per second; a size of 5 with a target of 4 takes 1 s.
		GetComponent<Camera>().orthographicSize = Mathf.MoveTowards(GetComponent<Camera>().orthographicSize, targetOrthoSize, zoomSpeed * Time.deltaTime);

		if (isShaking) 
		{
			transform.position += transform.right * (Mathf.PerlinNoise(Time.time * shakeSpeedX, 0) - 0.5f) * shakeDistX;
			transform.position += transform.up * (Mathf.PerlinNoise(Time.time * shakeSpeedY, 1) - 0.5f) * shakeDistY;
			// Amplitude drops by 0.05 per second, so 0.1 reaches 0 after 2 s.
			shakeDistX = Mathf.MoveTowards (shakeDistX, 0, Time.deltaTime * shakeDistDecay);
			shakeDistY = Mathf.MoveTowards (shakeDistY, 0, Time.deltaTime * shakeDistDecay);
		}
	}
}
