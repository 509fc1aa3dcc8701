/*
 * Character entry unlocked by collecting trophies. Selection shows the trophy model and either a
 * play button or the collected/needed count, for example "3 / 10". Deselection hides the model.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCharacterTrophy : MonoBehaviour {

	public CharacterType type;
	
	public string name;
	public GameObject trophyItemUI;
	public GameObject[] hideUIItems;
	public Text priceObj;
	public Text nameObj;
	public GameObject trophy;

	public GameObject playButton;

	bool isSelected;

	void Start() {
	}

	void OnSelected() {
		if(isSelected) {
			return;
		}

		isSelected = true;

		MenuCharacter.selectedInMenu = type;
		
		nameObj.text = name;

		trophyItemUI.SetActive(true);

		foreach(GameObject target in hideUIItems) {
			target.SetActive(false);
		}

		trophy.SetActive(true);
		int trophiesCollected = GameData.GetCharacterTrophiesCollected(type);

		if(GameData.IsCharacterUnlocked(type)) {
			playButton.SetActive(true);
			priceObj.gameObject.SetActive(false);
		}
		else {
			playButton.SetActive(false);
			priceObj.gameObject.SetActive(true);
			priceObj.text = string.Empty + trophiesCollected + " / "  + GameData.GetCharacterTrophiesNeeded(type);
		}

		if(CharacterMenuController.scrollMakeSound) {
			SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
		}
		CharacterMenuController.scrollMakeSound = true;
	}

	/// <summary>
	/// Deselection only hides the trophy model; the panels hidden during selection are left as they
	/// are.
	/// </summary>
	void OnDeselected() {
		isSelected = false;
		trophy.SetActive(false);
	}
}
