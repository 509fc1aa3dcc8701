using UnityEngine;

public class DestroyAfter : MonoBehaviour {
	public float time = 5.0f;
	// Use this for initialization
	void Start () {
		// The delay counts from Start, so the object is removed time seconds after it begins, 5 by
		// default.
		Destroy(gameObject, time);
	}
}
