/*
 * Character entry bought through Purchaser. Selection fills in the name and the two-line
 * description, hides other panels, and shows either a buy button with the store price or, once the
 * character is unlocked, a play button. Buy presses and purchase callbacks act only while this
 * entry is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCharactersPremium : MonoBehaviour {

	public CharacterType type;
	
	public string name;
	public string description;
	public string description2;
	public GameObject premiumItemUI;
	public GameObject[] hideUIItems;
	public Text priceObj;
	public Text nameObj;
	public Text descriptionObj;

	public GameObject playButton;
	public GameObject buyButton;

	public string iapId;
	public Text networkErrorText;

	public bool isOnSale;
	public Text saleText;

	public CoinText coinText;

	bool isSelected;

	void Start() {
	}

	void Update() {
	}

	void OnSelected() {
		if(isSelected) {
			return;
		}

		isSelected = true;
		MenuCharacter.selectedInMenu = type;
		
		nameObj.text = name;
		descriptionObj.text = description + System.Environment.NewLine + description2;

		premiumItemUI.SetActive(true);

		foreach(GameObject target in hideUIItems) {
			target.SetActive(false);
		}

		UpdateUI();

		if(CharacterMenuController.scrollMakeSound) {
			SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
		}
		CharacterMenuController.scrollMakeSound = true;
	}

	private void UpdateUI() {
		if(!GameData.IsCharacterUnlocked(type)) {
			playButton.SetActive(false);

			buyButton.SetActive(true);
			priceObj.text = Purchaser.Instance().GetProductPrice(iapId);

			// The network error text is hidden in both branches.
			networkErrorText.gameObject.SetActive(false);

			// While the character is locked, the sale banner is filled if isOnSale is set and
			// cleared if it is not. The unlocked branch leaves the banner untouched.
			saleText.text = isOnSale ? "*** NEW ***" + System.Environment.NewLine + "50% OFF LIMITED TIME" : string.Empty;
		}
		else {
			buyButton.SetActive(false);
			playButton.SetActive(true);
			networkErrorText.gameObject.SetActive(false);
		}
	}

	void OnDeselected() {
		isSelected = false;
	}

	public void BuyPressed() {
		if(isSelected) {
			Purchaser.Instance().BuyProduct(iapId);
		}
	}

	public void PurchaseSucceeded() {
		if(isSelected) {
			UpdateUI();
		}
	}
}
