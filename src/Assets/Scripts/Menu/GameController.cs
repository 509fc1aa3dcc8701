using UnityEngine;

public class GameController : MonoBehaviour {

	public static MenuType curMenuType = MenuType.MAIN;
	public static MenuType lastMenuType = MenuType.MAIN;

	public StartMenuController startMenu;
	public DeathMenuController deathMenu;
	public CharacterMenuController characterMenu;
	public WeaponMenuController weaponsMenu;
	public CoinsMenuController coinsMenu;
	public LootBoxMenuController lootBoxMenu;
	public SettingsMenuController settingsMenu;
	public CountDown countDown;

	static GameController gameController;

	public static GameController GetGameController () {
		return gameController;
	}

	void Awake () {
		gameController = this;
		GameData.Load();
	}

	void Start () {
		GameData.numSessions++;
		GameData.SetScore(0);
		GameData.gameState = GameState.RUNNING;
		Slice startSlice = MapGenerator.Instance.SliceAtIndex(MapGenerator.Instance.StartMap());
		MainPlayer.Instance.transform.position = new Vector3(5f, startSlice.SurfaceHeight(), startSlice.Index());
		GameData.Save();
		curMenuType = MenuType.MAIN;
		ShowMenu(MenuType.MAIN, startMenu);
		startMenu.Run();
	}

	void OnDestroy () {
		GameData.Save();
	}

	void ShowMenu (MenuType type, MonoBehaviour menu) {
		lastMenuType = curMenuType;
		curMenuType = type;
		MonoBehaviour[] menus = { startMenu, deathMenu, characterMenu, weaponsMenu, coinsMenu, lootBoxMenu, settingsMenu };
		foreach (MonoBehaviour m in menus) {
			m.gameObject.SetActive(m == menu);
		}
	}

	public void OpenPlayMenu (bool intro) {
		ShowMenu(MenuType.MAIN, startMenu);
		if (intro || MainPlayer.Instance.IsDead()) {
			startMenu.RunWithIntro();
		} else {
			startMenu.Run();
		}
	}

	public void OpenDeathMenu () {
		ShowMenu(MenuType.DEATH, deathMenu);
		deathMenu.Open(lastMenuType);
	}

	public void OpenCharacterMenu () {
		ShowMenu(MenuType.CHARACTERS, characterMenu);
		characterMenu.Open();
	}

	public void OpenWeaponsMenu () {
		ShowMenu(MenuType.WEAPONS, weaponsMenu);
		weaponsMenu.Open();
	}

	public void OpenCoinsMenu () {
		ShowMenu(MenuType.COINS, coinsMenu);
		coinsMenu.Open();
	}

	public void OpenLootBoxMenu () {
		ShowMenu(MenuType.LOOTBOX, lootBoxMenu);
		lootBoxMenu.Open();
	}

	public void OpenSettingsMenu () {
		ShowMenu(MenuType.SETTINGS, settingsMenu);
		settingsMenu.Open();
	}

	public void Pause (bool paused) {
		GameData.gameState = paused ? GameState.PAUSED : GameState.RUNNING;
		if (paused) {
			countDown.gameObject.SetActive(true);
			countDown.unPauseButton.SetActive(true);
		}
	}
}
