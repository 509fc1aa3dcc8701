/*
 * Opening the coins menu resets its 3D scroll box to the start and deselects its items.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CoinsMenuController : MonoBehaviour {
	public ScrollBox3D scrollBox;
	public static bool scrollMakeSound = false;

	void Start () {
		
	}

	void Update () {
		
	}

	public void Open () {
		scrollBox.ResetScrollPos ();
	}
}
