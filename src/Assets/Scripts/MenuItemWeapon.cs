/*
 * Weapon trophy entry. Selection shows its text, the trophy model and a collected/price count,
 * with price used as the number of trophies needed. Deselection hides the model.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuItemWeapon : MonoBehaviour {

	public UpgradeItemType type;

	public string name;
	public string description;
	public GameObject weaponItemUI;
	public GameObject[] hideUIItems;
	public Text descriptionObj;
	public Text priceObj;
	public Text nameObj;
	public int price;
	public int ammoIncrease;
	public GameObject trophy;

	float upBarWidth;
	
	bool isSelected;

	void Start() {
	}

	void OnSelected() {
		if(isSelected) {
			return;
		}

		isSelected = true;
		
		nameObj.text = name;
		descriptionObj.text = description;

		weaponItemUI.SetActive(true);

		foreach(GameObject target in hideUIItems) {
			target.SetActive(false);
		}

		int trophiesCollected = GameData.GetWeaponTrophiesCollected(type);
		// Example: 2 trophies of 5 reads "2 / 5".
		priceObj.text = string.Empty + trophiesCollected + " / " + price;
		// Only an exact match swaps in the unlocked text; a count above price keeps the normal
		// description.
		if(trophiesCollected == price) {
			descriptionObj.text = "UNLOCKED" + System.Environment.NewLine + "Ammo doubled!";
		}

		trophy.SetActive(true);

		if(WeaponMenuController.scrollMakeSound) {
			SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
		}
		WeaponMenuController.scrollMakeSound = true;
	}

	void OnDeselected() {
		isSelected = false;
		trophy.SetActive(false);
	}
}
