using UnityEngine;

public class WeaponMenuController : MonoBehaviour {

    public static bool scrollMakeSound = false;

    public ScrollBox3D scrollBox;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Open()
    {
        // Each opening restarts the list from its reset scroll position.
        scrollBox.ResetScrollPos();
    }
}
