/*
 * Destroys its GameObject time seconds after Start. With the default of 0, this happens that
 * frame.
 */
using UnityEngine;

public class DestroyIn : MonoBehaviour {
	public float time = 0.0f;
	void Start()
	{
		Destroy(gameObject, time);
	}
}
