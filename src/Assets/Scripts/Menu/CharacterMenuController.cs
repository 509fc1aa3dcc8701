/*
 * Handles the character selection menu. Opening it resets the scroll, hides the banner and clears
 * the new-character flag. Play either goes straight to the play menu or switches character and
 * reloads the Play scene.
 */
using UnityEngine;

public class CharacterMenuController : MonoBehaviour {

    public static bool scrollMakeSound = false;

    public GameController gc;
    public ScrollBox3D scrollBox;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Open()
    {
        scrollBox.ResetScrollPos();
        AdController.Instance().HideBannerAd();
        GameData.newCharacterAvailable = 0;
    }

    public void Dismiss()
    {
    }

    public void PlayPressed()
    {
        if (GameData.curCharacter == (int) MenuCharacter.selectedInMenu)
        {
            gc.OpenPlayMenu(false);
        }
        else
        {
            GameData.curCharacter = (int) MenuCharacter.selectedInMenu;
            Application.LoadLevel ("Play");
            gc.OpenPlayMenu(true);
        }
    }
}
