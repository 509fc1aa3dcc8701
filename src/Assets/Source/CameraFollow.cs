/*
 * Moves the camera toward the main player each unpaused frame. It clamps x to between 3 and 6 and
 * keeps z at least 5 past a floor that IncreaseMinZ can only raise. Start places the camera and
 * resets the shared static floor and the 2-unit lead, and TargetPlayer drops that lead.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	private MainPlayer player;

	private float margin = 4.0f;
	private float maxX;
	private float minX;
	private static float minZ = 0.0f;
	private static float zOffset = 0.0f;
	public static Vector3 xBasis;
	public static Vector3 zBasis;

	public static void IncreaseMinZ(float z)
	{
		minZ = Mathf.Max(minZ, z);
	}
	public static void TargetPlayer()
	{
		zOffset = 0.0f;
	}
	// Use this for initialization
	void Start () {
		player = MainPlayer.Instance;
		transform.position = new Vector3(5.0f, transform.position.y, player.transform.position.z) + Vector3.forward * 2.0f;
		maxX = 10.0f - margin;
		minX = 0.75f * margin;
		minZ = -5.0f;
		zOffset = 2.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameData.gameState == GameState.PAUSED){
			return;
		}
		float camX = Mathf.Max(minX, Mathf.Min(maxX, player.transform.position.x));
		Vector3 targetPos = new Vector3(camX, transform.position.y, Mathf.Max(player.transform.position.z + zOffset , minZ + 5.0f));
		float dist = (targetPos - transform.position).sqrMagnitude;
		// The step grows with the squared distance, so a camera 2 units away moves at 4 units per
		// second and slows as it closes in.
		transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * dist);
	}
}
