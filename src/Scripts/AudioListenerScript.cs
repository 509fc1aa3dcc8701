using UnityEngine;

public class AudioListenerScript : MonoBehaviour {
	
	public Transform follow;
	Transform thisTransform;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Tracks only x. The listener keeps its own y and z, and follow must be assigned.
		thisTransform.position = new Vector3(follow.position.x,thisTransform.position.y,thisTransform.position.z);
	}
}
