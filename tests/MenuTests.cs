using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	GameController gc;

	void Start(string prefsFile = null) {
		Host.Reset();
		if (prefsFile != null) {
			Host.UsePrefsFile(prefsFile);
		}
		PlayScene.Build(3);
		Host.Step();
		gc = GameController.GetGameController();
	}

	// quits, then starts a new process over the same prefs file: the game's statics start blank
	static void Relaunch(string prefsFile) {
		Program.Quit();
		Host.Reset();
		GameData.Load();
		Host.UsePrefsFile(prefsFile);
		PlayScene.Build(3);
		Host.Run(1f);
		File.Delete(prefsFile);
	}

	static bool Click(string button) {
		return Program.Click(button);
	}

	static string Txt(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	static void Pick(ScrollBox3D box, int item, int items) {
		ScrollRect sr = box.scrollPanel.GetComponentInParent<ScrollRect>();
		sr.OnScroll(new PointerEventData(EventSystem.current) { scrollDelta = new Vector2((sr.normalizedPosition.x - item / (items - 1f)) * sr.content.sizeDelta.x, 0f) });
		Host.Step();
	}

	void Die(int score) {
		GameData.SetScore(score);
		MainPlayer.Instance.Squash();
		Host.Run(2f);
		Assert.Equal(MenuType.DEATH, GameController.curMenuType);
	}

	[Fact]
	public void DeathMenuGrowsXPLevelsUpAndOffers() {
		Start();
		Die(60);
		Assert.Equal("+60 XP", gc.deathMenu.xpHopScoreText.text);
		Assert.True(gc.deathMenu.noAdsButton.activeSelf);
		Host.Run(3f);
		Assert.Equal("+0 XP", gc.deathMenu.xpHopScoreText.text);
		Assert.Equal(2, GameData.GetPlayerXPLevel());
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.ELLE));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.CHAOTICIAN));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.CLAIRE) || GameData.IsCharacterUnlocked(CharacterType.MERCENARY));
		gc.deathMenu.RateUsPressed();
		Assert.Equal("market://details?id=com.garsarel.jurassichopper", Host.OpenedUrls[0]);
		Assert.DoesNotContain(Host.Logs, l => l.Contains("AppUrl"));
		Assert.True(Click("NoAdsButton"));
		Assert.Contains("jh_noAds", Host.PurchaseRequests);
		Assert.Equal(0, AdController.noAds);
		Assert.True(Click("LeaderboardButton"));
		Assert.True(Click("AchievementsButton"));
		Assert.Contains("ShowLeaderboardUI", Host.SocialRequests);
		Assert.Contains("ShowAchievementsUI", Host.SocialRequests);
		Assert.True(Click("LootBoxButton"));
		Assert.Equal(MenuType.LOOTBOX, GameController.curMenuType);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CharacterMenuPicksLocksAndPlays() {
		Start();
		Die(0);
		Assert.True(Click("CharactersButton"));
		Assert.Equal(MenuType.CHARACTERS, GameController.curMenuType);
		Host.Step();
		Assert.Equal("GRANT", Txt("CharNameText"));
		ScrollBox3D box = gc.characterMenu.scrollBox;
		Pick(box, 2, 14);
		Assert.Equal(CharacterType.CHAOTICIAN, MenuCharacter.selectedInMenu);
		Assert.Equal("CHAOTICIAN", Txt("CharNameText"));
		Assert.Equal("LEVEL 3" + Environment.NewLine + "REQUIRED", Txt("CharXPText"));
		Assert.Equal(Purchaser.Instance().GetProductPrice("jh_chaos"), Txt("CharPriceText"));
		Assert.Null(GameObject.Find("CharPlayButton"));
		Assert.True(Click("CharBuyButton"));
		Assert.Contains("jh_chaos", Host.PurchaseRequests);
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.CHAOTICIAN));
		Assert.True(Click("BackButton"));
		Assert.True(Click("CharactersButton"));
		Pick(box, 2, 14);
		Assert.Equal(CharacterType.CHAOTICIAN, MenuCharacter.selectedInMenu);
		Assert.Equal("CHAOTICIAN", Txt("CharNameText"));
		Assert.True(Click("CharBuyButton"));
		Pick(box, 8, 14);
		Assert.Equal("0 / 5", Txt("TrophyCountText"));
		Assert.Null(GameObject.Find("CharBuyButton"));
		GameData.UnlockCharacter(CharacterType.ELLE);
		Pick(box, 1, 14);
		Assert.True(Click("CharPlayButton"));
		Host.Step();
		Assert.Equal((int)CharacterType.ELLE, GameData.curCharacter);
		Assert.NotNull(GameObject.Find("Ellie(Clone)"));
		Assert.Equal(MenuType.MAIN, GameController.curMenuType);
		Die(0);
		Assert.True(Click("CharactersButton"));
		Pick(GameController.GetGameController().characterMenu.scrollBox, 1, 14);
		Assert.True(Click("CharPlayButton"));
		Host.Step();
		Assert.False(MainPlayer.Instance.IsDead());
		Assert.NotNull(GameObject.Find("Ellie(Clone)"));
		Assert.Equal(MenuType.MAIN, GameController.curMenuType);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UpgradesBuyWithCoinsOnlyAbovePriceAndStopAtFour() {
		Start();
		gc.OpenWeaponsMenu();
		Host.Step();
		Assert.Equal("MAGNET", Txt("UpgradeNameText"));
		Assert.Equal("100", Txt("UpgradePriceText"));
		GameData.AddCoins(100);
		Click("UpgradeBuyButton");
		Assert.Equal(MenuType.COINS, GameController.curMenuType);
		Assert.Equal(100, GameData.GetNumCoins());
		gc.OpenWeaponsMenu();
		Host.Step();
		GameData.AddCoins(2000);
		for (int level = 1; level <= 4; level++) {
			Assert.True(Click("UpgradeBuyButton"));
			Assert.Equal(level, GameData.GetPickupLevel(UpgradeItemType.Magnet));
			Assert.Equal(25f * level, GameObject.Find("UpgradeBarFill").GetComponent<RectTransform>().sizeDelta.x);
		}
		Assert.Equal(250, GameData.GetNumCoins());
		Assert.False(Click("UpgradeBuyButton"));
		Assert.Equal(4, GameData.GetPickupLevel(UpgradeItemType.Magnet));
		Pick(gc.weaponsMenu.scrollBox, 2, 6);
		Assert.Equal("PISTOL", Txt("UpgradeNameText"));
		Assert.Equal("0 / 5", Txt("WeaponTrophyText"));
		Pick(gc.weaponsMenu.scrollBox, 5, 6);
		Assert.Equal("200", Txt("LootBoxPriceText"));
		Click("LootBoxBuyButton");
		Host.Run(0.3f);
		Assert.Equal(MenuType.LOOTBOX, GameController.curMenuType);
		Assert.Equal(50, GameData.GetNumCoins());
		Click("OpenLootBoxButton");
		Host.Run(1.5f);
		Click("OpenLootBoxButton");
		Host.Run(1f);
		Assert.Equal(MenuType.WEAPONS, GameController.curMenuType);
		Assert.Equal("MAGNET", Txt("UpgradeNameText"));
		Assert.Empty(Host.Exceptions);
	}

	int OpenBox() {
		gc.OpenLootBoxMenu();
		Host.Run(1f);
		int coins = GameData.GetNumCoins();
		Click("OpenLootBoxButton");
		Host.Run(1.5f);
		string item = Txt("ItemNameText");
		if (item.EndsWith(" TROPHY")) {
			Assert.Equal(coins, GameData.GetNumCoins());
			return 0;
		}
		Assert.Equal(GameData.GetNumCoins() - coins + " Coins", item);
		return GameData.GetNumCoins() - coins;
	}

	[Fact]
	public void LootBoxGivesCoinsOrTrophyAndCloses() {
		Start();
		int coinBoxes = 0, trophies = 0;
		for (int n = 0; n < 30 && (coinBoxes == 0 || trophies == 0); n++) {
			int coins = OpenBox();
			if (coins > 0) {
				Assert.True(coinBoxes > 0 || coins == 100);
				coinBoxes++;
			} else {
				trophies++;
			}
			Click("OpenLootBoxButton");
			Host.Run(1f);
			Assert.Equal(MenuType.DEATH, GameController.curMenuType);
		}
		Assert.True(coinBoxes > 0 && trophies > 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TrophiesUnlockTheCharacterAndPlayIt() {
		Start();
		for (int i = 0; i < 4; i++) {
			GameData.AddCharacterTrophy(CharacterType.MERCENARY);
		}
		gc.OpenLootBoxMenu();
		LootBox box = gc.lootBoxMenu.lootBox;
		box.items = Array.FindAll(box.items, t => t.thingName == "Coins" || t.thingName == "MERCENARY");
		for (int n = 0; n < 20 && !GameData.IsCharacterUnlocked(CharacterType.MERCENARY); n++) {
			OpenBox();
		}
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.MERCENARY));
		Assert.EndsWith("Character Unlocked!", Txt("ItemDescriptionText"));
		GameData.AddCharacterTrophy(CharacterType.MERCENARY);
		Assert.Equal(5, GameData.GetCharacterTrophiesCollected(CharacterType.MERCENARY));
		for (int i = 0; i < 9; i++) {
			GameData.AddWeaponTrophy(UpgradeItemType.Chainsaw);
		}
		Assert.Equal(GameData.GetWeaponTrophiesNeeded(UpgradeItemType.Chainsaw), GameData.GetWeaponTrophiesCollected(UpgradeItemType.Chainsaw));
		Assert.True(Click("LootBoxPlayButton"));
		Host.Step();
		Assert.Equal((int)CharacterType.MERCENARY, GameData.curCharacter);
		Assert.NotNull(GameObject.Find("Merc(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CoinsMenuNamesItemsAndCounterCountsUp() {
		Start();
		gc.OpenCoinsMenu();
		Host.Step();
		Assert.Equal("1000 Coins", Txt("CoinsNameText"));
		Pick(gc.coinsMenu.scrollBox, 2, 3);
		Assert.Equal("10000 Coins", Txt("CoinsNameText"));
		gc.OpenLootBoxMenu();
		LootBox box = gc.lootBoxMenu.lootBox;
		box.items = new[] { box.items[0] };
		Host.Run(1f);
		Click("OpenLootBoxButton");
		Host.Run(0.7f);
		Assert.Equal("+100", Txt("PlusCoins"));
		Assert.InRange(int.Parse(Txt("CoinText")), 1, 99);
		Host.Run(4f);
		Assert.Equal("100", Txt("CoinText"));
		Assert.Null(GameObject.Find("PlusCoins"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OwningTheGeneticistDoublesTheXP() {
		Start();
		GameData.UnlockCharacter(CharacterType.GENETICIST);
		Die(20);
		Host.Run(3f);
		Assert.Equal(40, 50 - GameData.GetXPRemaining());
		Assert.Equal("+0 XP x2", gc.deathMenu.xpHopScoreText.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SettingsTurnSoundAndQualityOffAndTheSceneFollows() {
		string file = Path.Combine(Path.GetTempPath(), "jh-j14-" + Guid.NewGuid() + ".prefs");
		Start(file);
		Assert.Equal(LightShadows.Soft, GameObject.Find("Sun").GetComponent<Light>().shadows);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<HighQualityModel>());
		Assert.True(GameObject.Find("Mist").GetComponent<ParticleSystem>().isPlaying);
		Die(0);
		Assert.True(Click("SettingsButton"));
		Assert.True(Click("SoundOnButton"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, GameData.soundOff);
		Assert.True(Click("SoundOffButton"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0, GameData.soundOff);
		Assert.True(Click("GraphicsHighButton"));
		Assert.Equal(1, GameData.lowQualityMode);
		Assert.Null(GameObject.Find("GraphicsHighButton"));
		Assert.True(Click("BackButton"));
		Assert.True(Click("PlayButton"));
		Assert.Equal(LightShadows.None, GameObject.Find("Sun").GetComponent<Light>().shadows);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<HighQualityModel>());
		Assert.False(GameObject.Find("Mist").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(30f, UnityEngine.Object.FindObjectOfType<RainEffect>().dropsPerSecond);
		Relaunch(file);
		Assert.False(GameObject.Find("Mist").GetComponent<ParticleSystem>().isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PurchasesStayUnpaidUntilTheStoreApproves() {
		Start();
		Die(0);
		Assert.True(Click("CharactersButton"));
		Pick(gc.characterMenu.scrollBox, 12, 14);
		Assert.Equal(CharacterType.CLAIRE, MenuCharacter.selectedInMenu);
		Assert.Equal(Purchaser.Instance().GetProductPrice("jh_claire"), Txt("CharPriceText"));
		Assert.False(Click("CharPlayButton"));
		Assert.True(Click("CharBuyButton"));
		Assert.Contains("jh_claire", Host.PurchaseRequests);
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.CLAIRE));
		Assert.Equal(0, GameData.curCharacter);
		Host.ApprovePurchases = true;
		Assert.True(Click("CharBuyButton"));
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.CLAIRE));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.GENETICIST));
		Assert.Null(GameObject.Find("CharBuyButton"));
		Assert.NotNull(GameObject.Find("CharPlayButton"));
		Assert.True(Click("BackButton"));
		Assert.True(Click("SettingsButton"));
		Assert.True(Click("RestoreButton"));
		Assert.Contains(Host.Logs, l => l.StartsWith("RestorePurchases FAIL. Not supported"));
		Host.Platform = RuntimePlatform.IPhonePlayer;
		Assert.True(Click("RestoreButton"));
		Assert.Contains(Host.Logs, l => l.StartsWith("RestorePurchases continuing: True"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AdsBootBannerVideoAndRewardUntilNoAds() {
		Start();
		Assert.Equal(new[] { "INTERSTITIAL bootup" }, Host.AdsShown);
		Assert.True(Host.BannerShown);
		MainPlayer.Instance.Damage(3);
		Assert.True(Click("heartButton"));
		Assert.Equal(5, GameData.playerHealth);
		Die(0);
		Assert.Contains("VIDEO video", Host.AdsShown);
		Host.ApprovePurchases = true;
		Assert.True(Click("NoAdsButton"));
		Assert.Equal(1, AdController.noAds);
		Assert.False(Click("NoAdsButton"));
		Assert.True(Click("PlayButton"));
		Assert.False(Host.BannerShown);
		int shown = Host.AdsShown.Count;
		Die(0);
		Assert.Equal(shown, Host.AdsShown.Count);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ProgressIsKeptOverARestart() {
		string file = Path.Combine(Path.GetTempPath(), "jh-j22-" + Guid.NewGuid() + ".prefs");
		Start(file);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<Tutorial>());
		Die(60);
		Host.Run(3f);
		gc = GameController.GetGameController();
		gc.lootBoxMenu.lootBox.items = new[] { gc.lootBoxMenu.lootBox.items[0] };
		Assert.Equal(100, OpenBox());
		Click("OpenLootBoxButton");
		Host.Run(1f);
		Assert.True(Click("SettingsButton"));
		Assert.True(Click("SoundOnButton"));
		Relaunch(file);
		Assert.Equal(100, GameData.GetNumCoins());
		Assert.Equal(2, GameData.GetPlayerXPLevel());
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.ELLE));
		Assert.Equal(60, GameData.GetTopScore());
		Assert.Equal(1, GameData.soundOff);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Tutorial>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void XPFillsEachLevelThenStopsAtTheTop() {
		GameData.AddXP(49);
		Assert.Equal(1, GameData.GetPlayerXPLevel());
		Assert.Equal(50, GameData.GetXPNeeded());
		Assert.Equal(1, GameData.GetXPRemaining());
		GameData.AddXP(1);
		Assert.Equal(2, GameData.GetPlayerXPLevel());
		Assert.Equal(100, GameData.GetXPRemaining());
		GameData.AddXP(100000);
		Assert.Equal(13, GameData.GetPlayerXPLevel());
		Assert.Equal(0, GameData.GetXPNeeded());
	}

	[Fact]
	public void ShareAndLinksOpen() {
		Start();
		Die(7);
		Click("SharingButton");
		Assert.True(Click("ShareImageButton"));
		gc.deathMenu.TweetUsPressed();
		Assert.Equal(2, Host.Shares.Count);
		Assert.Equal(DeathCamera.Instance.GetComponent<Camera>().targetTexture.width, Host.Shares[0].Item1.width);
		Assert.Contains("I scored 7 hops", Host.Shares[1].Item2);
		OpenAppLink links = gc.deathMenu.GetComponent<OpenAppLink>();
		links.OpenFBUrl();
		Host.Run(1.2f);
		Assert.Equal(new[] { "fb://profile/YOUR_FACEBOOK_PAGE_ID", "https://www.facebook.com/YOUR_FACEBOOK_PAGE_ID" }, Host.OpenedUrls);
		Click("SettingsButton");
		Click("SupportButton");
		Assert.Equal("mailto:support@studio.example?subject=Feedback%20on%20Jurassic%20Hopper&body=", Host.OpenedUrls[2]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PromoButtonFetchesIconAndLinkOnce() {
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		using HttpListener http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		Task.Run(() => {
			while (http.IsListening) {
				HttpListenerContext c;
				try {
					c = http.GetContext();
				} catch (Exception) {
					return;
				}
				byte[] body = c.Request.Url.AbsolutePath.EndsWith(".png") ? png : Encoding.UTF8.GetBytes("https://promo.example/app");
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		});
		Host.Reset();
		PlayerPrefs.SetInt("numSessions", 2);
		PlayScene.Build(3);
		PromoButton promo = UnityEngine.Object.FindObjectOfType<PromoButton>();
		promo.textureQueryUrl = url + "icon.png";
		promo.destinationQueryUrl_and = url + "link.txt";
		Renderer icon = promo.objectToTexture.GetComponent<Renderer>();
		Stopwatch clock = Stopwatch.StartNew();
		do {
			Host.Step();
			System.Threading.Thread.Sleep(5);
		} while (!icon.enabled && clock.ElapsedMilliseconds < 10000);
		Assert.True(icon.enabled);
		Assert.Equal(1, icon.material.mainTexture.width);
		promo.OnClick();
		Host.Step();
		Assert.Equal(new[] { "https://promo.example/app" }, Host.OpenedUrls);
		Assert.Equal(1, GameData.promoPressed);
		Assert.True(promo == null);
		MainPlayer.Instance.Squash();
		Application.LoadLevel("Play");
		Host.Step();
		promo = UnityEngine.Object.FindObjectOfType<PromoButton>();
		promo.textureQueryUrl = url + "icon.png";
		promo.destinationQueryUrl_and = url + "link.txt";
		for (clock.Restart(); promo != null && clock.ElapsedMilliseconds < 10000; System.Threading.Thread.Sleep(5)) {
			Host.Step();
			Assert.False(promo != null && promo.objectToTexture.GetComponent<Renderer>().enabled);
		}
		Assert.True(promo == null);
		Assert.Single(Host.OpenedUrls);
		Assert.Empty(Host.Exceptions);
	}
}
