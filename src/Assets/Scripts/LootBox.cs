/*
 * Runs the crate sequence. StartLootBox resets the crate and plays its arrival animations, the
 * first OpenLootBox starts the opening, GiveLoot picks a random reward, and ShowItemUIText fills
 * in its text. Once GiveLoot and ShowItemUIText have both run, the next OpenLootBox hides the
 * reward and, after 0.7 s, returns to the weapons menu or the death menu. Slot 0 of items is the
 * coin reward, and every other slot is a weapon or character trophy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LootBox : MonoBehaviour {
	public Animation lootBoxAnim;
	public Animation radialLightAnim;
	public GameObject radialLight;
	public TrophyItem[] items;
	public Text itemName;
	public Text description;
	public Text trophyCount;
	public GameController gc;
	public CoinText coinText;

	public GameObject playButton;

	/// <summary>
	/// GiveLoot sets touched and ShowItemUIText sets doneOpening. OpenLootBox ignores taps after
	/// the reward is given and finishes only when both flags are set.
	/// </summary>
	bool touched = false;
	bool doneOpening = false;

	int randVal;
	int numCoins;

	// Use this for initialization
	void Awake () {
		ResetLootBox();
	}

	void Start() {
	}
	
	public void StartLootBox() {
		ResetLootBox();

		lootBoxAnim.Play("CrateIn");
		lootBoxAnim.PlayQueued("CratePulse");
	}

	public void ResetLootBox() {
		radialLight.SetActive(false);
		playButton.SetActive(false);

		itemName.text = string.Empty;
		description.text = string.Empty;
		trophyCount.text = string.Empty;

		for(int i = 0; i < items.Length; ++i) {
			items[i].gameObject.SetActive(false);
			// Zeroes each reward's scale so it starts out invisible.
			items[i].transform.localScale *= 0;
		}

		touched = false;
		doneOpening = false;
	}

	private void FinishLootBox() {
		Animation anim = items[randVal].GetComponent<Animation>();
		anim.Play("CrateItemOut");
		SoundsManager.PlaySound(SoundType.SWISH, 0.4f);
		radialLightAnim.Play("RadialLightOut");

		itemName.text = string.Empty;
		description.text = string.Empty;
		trophyCount.text = string.Empty;

		StartCoroutine(CloseLootBoxMenu());
	}

	private IEnumerator CloseLootBoxMenu() {
		yield return new WaitForSeconds(0.7f);

		if(GameController.lastMenuType == MenuType.WEAPONS) {
			gc.OpenWeaponsMenu();
		}
		else {
			gc.OpenDeathMenu();
		}
	}

	public void OpenLootBox() {
		if(touched && doneOpening) {
			FinishLootBox();
			return;
		}

		if(touched) {
			return;
		}

		lootBoxAnim.Play("CrateOpen");
	}

	public void GiveLoot() {
		touched = true;
		// The integer overload excludes the maximum, so randVal is any index from 0 to
		// items.Length - 1.
		randVal = Random.Range(0, items.Length);
		if(randVal == 0) {
			GiveCoins();
		}
		else {
			items[randVal].gameObject.SetActive(true);
			items[randVal].GetComponent<Animation>().Play();
			if(items[randVal].isCharacter) {
				GameData.AddCharacterTrophy(items[randVal].characterType);
			}
			else {
				GameData.AddWeaponTrophy(items[randVal].itemType);
			}
			GameData.Save();
		}
		radialLight.SetActive(true);
		radialLightAnim.Play("RadialLightIn");
	}

	public void ShowItemUIText() {
		doneOpening = true;

		if(randVal == 0) {
			itemName.text = string.Empty + numCoins + " Coins";
			return;
		}

		if(items[randVal].isCharacter == false) {
			int trophyNeeded = GameData.GetWeaponTrophiesNeeded(items[randVal].itemType);
			trophyCount.text = string.Empty + GameData.GetWeaponTrophiesCollected(items[randVal].itemType) + "/" + trophyNeeded;
			itemName.text = items[randVal].trophyName;

			if(GameData.IsDoneCollectingWeaponTrophy(items[randVal].itemType)) {
				description.text = "Upgrade Unlocked! " + items[randVal].thingName + " Ammo Doubled!";
			}
			else {
				description.text = "Collect " + trophyNeeded + " to upgrade the " + items[randVal].thingName;
			}
		}
		else {
			int trophyNeeded = GameData.GetCharacterTrophiesNeeded(items[randVal].characterType);
			trophyCount.text = string.Empty + GameData.GetCharacterTrophiesCollected(items[randVal].characterType) + "/" + trophyNeeded;
			itemName.text = items[randVal].trophyName;

			if(GameData.IsCharacterUnlocked(items[randVal].characterType)) {
				// Once the character is unlocked, the count moves into the description and the
				// play button appears so the character can be started at once.
				description.text = trophyCount.text + System.Environment.NewLine + "Character Unlocked!";
				trophyCount.text = string.Empty;

				playButton.SetActive(true);
			}
			else {
				description.text = "Collect " + trophyNeeded + " to unlock a new character!";
				playButton.SetActive(false);
			}
		}
	}

	private void GiveCoins() {
		items[0].gameObject.SetActive(true);
		Animation coinAnim = items[0].GetComponent<Animation>();
		coinAnim.Play();

		// The very first crate pays 100 coins. Later crates pay 50 to 110 in steps of 10, so for
		// example rand 3 gives 80.
		if(GameData.firstCrateDone == 0) {
			numCoins = 100;
			GameData.firstCrateDone = 1;
		}
		else {
			int rand = Random.Range(0, 7);
			numCoins = 50 + (10 * rand);
		}

		// Read before AddCoins, so the counter receives the balance before the reward along with
		// the amount won.
		coinText.GetCoins(GameData.GetNumCoins(), numCoins);
		GameData.AddCoins(numCoins);
		GameData.Save();
	}

	public void PlayGameWithNewTrophyCharacter() {
		// Depends on randVal still indexing the character trophy whose unlock showed the play
		// button.
		GameData.curCharacter = (int)items[randVal].characterType;
		gc.OpenPlayMenu(true);
	}
}
