/*
 * Coin pack entry. Each OnSelected refreshes its label and pay button even when the entry is
 * already selected, but the scroll sound plays only on a new selection. PurchaseSucceeded credits
 * numCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuItemCoins : MonoBehaviour {

	public int numCoins;
	public int unibillIndx;
	
	public Text priceObj;
	public Text nameObj;
	public CoinText coinText;

	public Text networkErrorText;
	public GameObject payButton;

	bool isSelected;

	void Start() {
	}

	void Update() {
	}

	void OnSelected() {
		nameObj.text = string.Empty + numCoins + " Coins";

		payButton.SetActive(true);
		networkErrorText.gameObject.SetActive(false);

		if(isSelected) {
			return;
		}

		isSelected = true;

		if(CoinsMenuController.scrollMakeSound) {
			SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
		}
		CoinsMenuController.scrollMakeSound = true;
	}

	void OnDeselected() {
		isSelected = false;
	}

	public void BuyPressed() {
		if(isSelected) {
		}
	}

	public void PurchaseSucceeded() {
		// Passes the balance from before crediting, together with the amount, to the coin counter.
		coinText.GetCoins(GameData.GetNumCoins(), numCoins);
		GameData.AddCoins(numCoins);
	}
}
