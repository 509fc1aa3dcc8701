/*
 * Loot box shop entry. Selection shows its name, price and a bobbing lid. Buying spends coins and
 * then opens the loot box menu, or sends the player to the coins menu when the balance is too low.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuItemLootBox : MonoBehaviour {
	
	public string name;
	public string description;
	public GameObject lootBoxUI;
	public GameObject[] hideUIItems;
	public Text descriptionObj;
	public Text priceObj;
	public Text nameObj;
	public int price;
	public Animation lidBob;

	GameController gc;

	bool isSelected;

	void Start() {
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

		lootBoxUI.SetActive(true);

		foreach(GameObject target in hideUIItems) {
			target.SetActive(false);
		}

		priceObj.text = string.Empty + price;

		lidBob.Play();

		if(WeaponMenuController.scrollMakeSound) {
			SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
		}
		WeaponMenuController.scrollMakeSound = true;
	}

	void OnDeselected() {
		// Stops the lid so that only the selected entry bobs.
		lidBob.Stop();

		isSelected = false;
	}

	public void BuyPressed() {
		if(isSelected) {
			// Needs strictly more coins than the price, so a player with 100 coins who buys at a
			// price of 100 goes to the coins menu.
			if(GameData.GetNumCoins() > price) {
				GameData.AddCoins(-price);
				SoundsManager.PlaySound(SoundType.CHACHING, 1.0f);
				StartCoroutine(OpenLootBox());
			}
			else {
				gc.OpenCoinsMenu();
			}
		}
	}

	private IEnumerator OpenLootBox() {
		yield return new WaitForSeconds(0.2f);
		gc.OpenLootBoxMenu();
	}
}
