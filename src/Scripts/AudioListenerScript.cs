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
		Vector3 tempTransform = new Vector3(follow.position.x,thisTransform.position.y,thisTransform.position.z);
		thisTransform.position = tempTransform;
	}
}
