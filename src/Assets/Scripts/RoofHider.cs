using UnityEngine;

public class RoofHider : MonoBehaviour {

	private MainPlayer player;

    // These are the *actual distances in world space of where they
    // are equal to these pixel distances when in ortho mode*.
    // I don't know where they come from, but I will test empirically.
    private const float minDistance = 2f;
    private const float maxDistance = 4f;

    private const float minAlpha = 0f;

    private const float orthoOffset = 2f;

    private const float playerOffset = -2.5f;

	// Use this for initialization
	void Start () {
		player = MainPlayer.Instance;

        // Pulls the roof 2 units toward the camera.
        transform.position += -Camera.main.transform.forward * 2;
	}
	
	// Update is called once per frame
	void Update () {
	    if (player == null) return;

        // Clamps |dz| to [2, 4], subtracts 2 and divides by 2, giving alpha in [0, 1]. For
        // example, dz 3 gives 0.5, and within 2 units the roof is fully transparent.
        float dist = (Mathf.Max(Mathf.Min(Mathf.Abs(transform.position.z - (player.transform.position.z + playerOffset)), maxDistance), minDistance) - orthoOffset)/ orthoOffset * 1f;

        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            // Reading .material gives each renderer its own material instance.
            Color newColor = r.material.color;
            newColor.a = dist;
            r.material.color = newColor;
        }
	}
}
