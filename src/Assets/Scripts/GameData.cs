using UnityEngine;

public static class GameData {

	public static GameState gameState = GameState.RUNNING;
	public static Platform platform;

	public static int curCharacter;
	public static int playerHealth = 5;
	public static int numSessions;
	public static int firstCrateDone;
	public static int hasDoneTutorial;
	public static int lowQualityMode;
	public static int newCharacterAvailable;
	public static int soundOff;
	public static int tappedRateUs;
	public static int tappedLikeUs;
	public static int tappedTweetUs;
	public static int promoPressed;
	public static string promoLink = string.Empty;

	// XP needed to go from level i+1 to level i+2; past the end the player is at the top level
	static int[] xpPerLevel = new int[]{ 50, 100, 150, 200, 300, 400, 500, 650, 800, 1000, 1200, 1500 };
	// level that unlocks each character (by CharacterType); 0 = never by level
	static int[] characterUnlockLevels = new int[]{ 1, 2, 3, 4, 5, 6, 7, 8, 0, 0, 0, 0, 0, 0 };
	// trophies that unlock each character; 0 = never by trophies
	static int[] characterTrophiesNeeded = new int[]{ 0, 0, 0, 0, 0, 0, 0, 0, 5, 5, 0, 0, 0, 0 };
	// trophies that double each weapon's ammo (by UpgradeItemType)
	static int[] weaponTrophiesNeeded = new int[]{ 3, 3, 5, 5, 5 };
	public const int maxPickupLevel = 4;

	static int numCoins;
	static int xp;
	static int score;
	static int topScore;
	static int[] charactersUnlocked = new int[14];
	static int[] characterTrophies = new int[14];
	static int[] weaponTrophies = new int[5];
	static int[] pickupLevels = new int[5];

	public static void Load() {
		platform = Application.platform == RuntimePlatform.IPhonePlayer ? Platform.IOS : Platform.ANDROID;
		curCharacter = PlayerPrefs.GetInt("curCharacter", 0);
		numSessions = PlayerPrefs.GetInt("numSessions", 0);
		firstCrateDone = PlayerPrefs.GetInt("firstCrateDone", 0);
		hasDoneTutorial = PlayerPrefs.GetInt("hasDoneTutorial", 0);
		lowQualityMode = PlayerPrefs.GetInt("lowQualityMode", 0);
		newCharacterAvailable = PlayerPrefs.GetInt("newCharacterAvailable", 0);
		soundOff = PlayerPrefs.GetInt("soundOff", 0);
		tappedRateUs = PlayerPrefs.GetInt("tappedRateUs", 0);
		tappedLikeUs = PlayerPrefs.GetInt("tappedLikeUs", 0);
		tappedTweetUs = PlayerPrefs.GetInt("tappedTweetUs", 0);
		promoPressed = PlayerPrefs.GetInt("promoPressed", 0);
		promoLink = PlayerPrefs.GetString("promoLink", string.Empty);
		numCoins = PlayerPrefs.GetInt("coins", 0);
		xp = PlayerPrefs.GetInt("xp", 0);
		topScore = PlayerPrefs.GetInt("topScore", 0);
		for (int i = 0; i < charactersUnlocked.Length; i++) {
			charactersUnlocked[i] = PlayerPrefs.GetInt("characterUnlocked" + i, characterUnlockLevels[i] == 1 ? 1 : 0);
			characterTrophies[i] = PlayerPrefs.GetInt("characterTrophies" + i, 0);
		}
		for (int i = 0; i < pickupLevels.Length; i++) {
			weaponTrophies[i] = PlayerPrefs.GetInt("weaponTrophies" + i, 0);
			pickupLevels[i] = PlayerPrefs.GetInt("pickupLevel" + i, 0);
		}
	}

	public static void Save() {
		PlayerPrefs.SetInt("curCharacter", curCharacter);
		PlayerPrefs.SetInt("numSessions", numSessions);
		PlayerPrefs.SetInt("firstCrateDone", firstCrateDone);
		PlayerPrefs.SetInt("hasDoneTutorial", hasDoneTutorial);
		PlayerPrefs.SetInt("lowQualityMode", lowQualityMode);
		PlayerPrefs.SetInt("newCharacterAvailable", newCharacterAvailable);
		PlayerPrefs.SetInt("soundOff", soundOff);
		PlayerPrefs.SetInt("tappedRateUs", tappedRateUs);
		PlayerPrefs.SetInt("tappedLikeUs", tappedLikeUs);
		PlayerPrefs.SetInt("tappedTweetUs", tappedTweetUs);
		PlayerPrefs.SetInt("promoPressed", promoPressed);
		PlayerPrefs.SetString("promoLink", promoLink);
		PlayerPrefs.SetInt("coins", numCoins);
		PlayerPrefs.SetInt("xp", xp);
		PlayerPrefs.SetInt("topScore", topScore);
		for (int i = 0; i < charactersUnlocked.Length; i++) {
			PlayerPrefs.SetInt("characterUnlocked" + i, charactersUnlocked[i]);
			PlayerPrefs.SetInt("characterTrophies" + i, characterTrophies[i]);
		}
		for (int i = 0; i < pickupLevels.Length; i++) {
			PlayerPrefs.SetInt("weaponTrophies" + i, weaponTrophies[i]);
			PlayerPrefs.SetInt("pickupLevel" + i, pickupLevels[i]);
		}
		PlayerPrefs.Save();
	}

	public static void SetScore(int newScore) {
		score = newScore;
		if (score > topScore) {
			topScore = score;
		}
	}

	public static int GetScore() {
		return score;
	}

	public static int GetTopScore() {
		return topScore;
	}

	public static void AddCoins(int coins) {
		numCoins += coins;
	}

	public static int GetNumCoins() {
		return numCoins;
	}

	public static void AddXP(int addXP) {
		xp += addXP;
	}

	public static int GetPlayerXPLevel() {
		int level = 1;
		int left = xp;
		while (level - 1 < xpPerLevel.Length && left >= xpPerLevel[level - 1]) {
			left -= xpPerLevel[level - 1];
			level++;
		}
		return level;
	}

	public static int GetXPNeeded() {
		int level = GetPlayerXPLevel();
		return level - 1 < xpPerLevel.Length ? xpPerLevel[level - 1] : 0;
	}

	public static int GetXPRemaining() {
		int level = GetPlayerXPLevel();
		int reached = 0;
		for (int i = 0; i < level - 1; i++) {
			reached += xpPerLevel[i];
		}
		return GetXPNeeded() == 0 ? 0 : GetXPNeeded() - (xp - reached);
	}

	public static int GetCharacterUnlockLevel(CharacterType type) {
		return characterUnlockLevels[(int)type];
	}

	public static bool IsCharacterUnlocked(CharacterType type) {
		return charactersUnlocked[(int)type] == 1;
	}

	public static void UnlockCharacter(CharacterType type) {
		charactersUnlocked[(int)type] = 1;
		Save();
	}

	public static void CheckIfNewCharacterUnlocked() {
		int level = GetPlayerXPLevel();
		for (int i = 0; i < charactersUnlocked.Length; i++) {
			if (charactersUnlocked[i] == 0 && characterUnlockLevels[i] > 0 && characterUnlockLevels[i] <= level) {
				charactersUnlocked[i] = 1;
				newCharacterAvailable = 1;
			}
		}
		Save();
	}

	public static int GetCharacterTrophiesNeeded(CharacterType type) {
		return characterTrophiesNeeded[(int)type];
	}

	public static int GetCharacterTrophiesCollected(CharacterType type) {
		return characterTrophies[(int)type];
	}

	public static void AddCharacterTrophy(CharacterType type) {
		int i = (int)type;
		if (characterTrophiesNeeded[i] == 0 || characterTrophies[i] >= characterTrophiesNeeded[i]) {
			return;
		}
		characterTrophies[i]++;
		if (characterTrophies[i] == characterTrophiesNeeded[i] && charactersUnlocked[i] == 0) {
			charactersUnlocked[i] = 1;
			newCharacterAvailable = 1;
		}
	}

	public static int GetWeaponTrophiesNeeded(UpgradeItemType type) {
		return weaponTrophiesNeeded[(int)type];
	}

	public static int GetWeaponTrophiesCollected(UpgradeItemType type) {
		return weaponTrophies[(int)type];
	}

	public static bool IsDoneCollectingWeaponTrophy(UpgradeItemType type) {
		return weaponTrophies[(int)type] >= weaponTrophiesNeeded[(int)type];
	}

	public static void AddWeaponTrophy(UpgradeItemType type) {
		if (!IsDoneCollectingWeaponTrophy(type)) {
			weaponTrophies[(int)type]++;
		}
	}

	public static int GetPickupLevel(UpgradeItemType type) {
		return pickupLevels[(int)type];
	}

	public static void IncreasePickupLevel(UpgradeItemType type) {
		pickupLevels[(int)type] = Mathf.Min(maxPickupLevel, pickupLevels[(int)type] + 1);
		Save();
	}
}
