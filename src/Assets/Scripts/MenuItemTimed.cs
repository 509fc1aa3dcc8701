/*
 * Upgrade shop entry for a pickup. Selection shows its text and a progress bar. Buying spends
 * prices[level] coins to raise the level by one until maxPickupLevel, or opens the coins menu when
 * the balance is too low.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuItemTimed : MonoBehaviour {

	public UpgradeItemType type;
	
	public string name;
	public string description;
	public GameObject timedItemUI;
	public GameObject[] hideUIItems;
	public RectTransform upgradeBarFill;
	public GameObject buyButton;
	public Text descriptionObj;
	public Text priceObj;
	public Text nameObj;
	public int[] prices;
	
	float upBarWidth;
	GameController gc;

	bool isSelected;

	void Start() {
		// Full bar width, captured before any resize; the fill is always set as a fraction of this
		// width.
		upBarWidth = upgradeBarFill.sizeDelta.x;
		gc = GameController.GetGameController();
	}

	void Update() {
	}

	void OnSelected() {
		if(isSelected) {
			return;
		}

		isSelected = true;

		nameObj.text = name;
		descriptionObj.text = description;

		timedItemUI.SetActive(true);

		foreach(GameObject target in hideUIItems) {
			target.SetActive(false);
		}

		UpdateGUI();

		if(WeaponMenuController.scrollMakeSound) {
			SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
		}
		WeaponMenuController.scrollMakeSound = true;
	}

	private void UpdateGUI() {
		int upLevel = GameData.GetPickupLevel(type);
		
		if(upLevel < GameData.maxPickupLevel) {
			buyButton.SetActive(true);
			// prices is indexed by the current level, so it needs an entry for every level below
			// maxPickupLevel.
			priceObj.text = string.Empty + prices[upLevel];
		}
		else {
			buyButton.SetActive(false);
		}
		
		// Example: width 300 with maxPickupLevel 5 at level 2 gives 300 / 5 * 2 = 120.
		upgradeBarFill.sizeDelta = new Vector2(upBarWidth / GameData.maxPickupLevel * upLevel, upgradeBarFill.sizeDelta.y);
	}

	void OnDeselected() {
		isSelected = false;
	}

	public void BuyPressed() {
		if(!isSelected) {
			return;
		}

		int upLevel = GameData.GetPickupLevel(type);
		// The player needs strictly more coins than the price.
		if(GameData.GetNumCoins() > prices[upLevel]) {
			GameData.AddCoins(-prices[upLevel]);
			GameData.IncreasePickupLevel(type);
			SoundsManager.PlaySound(SoundType.CHACHING, 1.0f);
			UpdateGUI();
		}
		else {
			gc.OpenCoinsMenu();
		}
	}
}
