using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class BuildJobsTests {

	static void Fresh() {
		Host.Reset();
		GameData.Load();
		GameData.SetScore(0);
	}

	static GameObject Btn(string name, Transform parent, UnityAction onClick) {
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent, false);
		g.AddComponent<Button>().onClick.AddListener(onClick);
		return g;
	}

	static void Press(GameObject button) {
		Assert.True(ExecuteEvents.Execute(button, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler));
	}

	[Fact]
	public void J14_SettingsTurnSoundAndQualityOffAndTheSceneFollows() {
		Fresh();
		SettingsMenuController s = null;
		Host.LoadScene(() => {
			s = new GameObject("SettingsMenu").AddComponent<SettingsMenuController>();
			Transform t = s.transform;
			s.soundOnButton = Btn("SoundOn", t, s.turnOffSound);
			s.soundOffButton = Btn("SoundOff", t, s.turnOnSound);
			s.graphicsHighButton = Btn("GraphicsHigh", t, () => s.SetQualityMode(true));
			s.graphicsLowButton = Btn("GraphicsLow", t, () => s.SetQualityMode(false));
			s.signOutButton = Btn("SignOut", t, s.SignOut);
		});
		s.Open();
		Assert.True(s.soundOnButton.activeSelf);
		Assert.False(s.soundOffButton.activeSelf);
		Press(s.soundOnButton);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, GameData.soundOff);
		Assert.True(s.soundOffButton.activeSelf);
		Press(s.graphicsHighButton);
		Assert.Equal(1, GameData.lowQualityMode);
		Assert.True(s.graphicsLowButton.activeSelf);

		Light sun = null;
		GameObject model = null;
		ParticleSystem sparks = null;
		RainEffect rain = null;
		Host.LoadScene(() => {
			sun = new GameObject("Sun").AddComponent<Light>();
			sun.shadows = LightShadows.Soft;
			sun.gameObject.AddComponent<ShadowDisabler>();
			model = new GameObject("Model");
			model.AddComponent<HighQualityModel>();
			sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
			ParticleFix fix = sparks.gameObject.AddComponent<ParticleFix>();
			fix.playOnAwake = true;
			fix.disableOnLowQuality = true;
			rain = new GameObject("Rain", typeof(AudioSource)).AddComponent<RainEffect>();
			rain.dropsPerSecond = 40f;
			rain.dropTTL = 1f;
		});
		Host.Step();
		Assert.Equal(LightShadows.None, sun.shadows);
		Assert.True(model == null);
		Assert.False(sparks.isPlaying);
		Assert.Equal(20f, rain.dropsPerSecond);

		Press(s.soundOffButton);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0, GameData.soundOff);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J16_PurchasesStayUnpaidUntilTheStoreApproves() {
		Fresh();
		Purchaser shop = null;
		MenuCharactersPremium claire = null;
		Host.LoadScene(() => {
			new GameObject("Ads").AddComponent<AdController>();
			shop = new GameObject("Purchaser", typeof(AudioSource)).AddComponent<Purchaser>();
			shop.GetComponent<AudioSource>().clip = new AudioClip();
			ScrollBox3D scroll = new GameObject("Scroll").AddComponent<ScrollBox3D>();
			Blanks.Fill(scroll);
			typeof(Purchaser).GetField("scrollItems", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shop, scroll);
			claire = Blanks.Child(scroll, "Claire").AddComponent<MenuCharactersPremium>();
			claire.type = CharacterType.CLAIRE;
			claire.iapId = "jh_claire";
			Blanks.Fill(claire);
		});
		Host.Step();
		Assert.Equal("$0.99", shop.GetProductPrice("jh_claire"));
		claire.SendMessage("OnSelected");
		Assert.True(claire.buyButton.activeSelf);

		claire.BuyPressed();
		Assert.Contains("jh_claire", Host.PurchaseRequests);
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.CLAIRE));
		Assert.True(claire.buyButton.activeSelf);

		Host.ApprovePurchases = true;
		claire.BuyPressed();
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.CLAIRE));
		Assert.True(claire.playButton.activeSelf);
		Assert.False(claire.buyButton.activeSelf);
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.MANDY));

		Assert.Equal(0, AdController.noAds);
		shop.BuyNoAds();
		Assert.Equal(1, AdController.noAds);
		Assert.Equal(1, PlayerPrefs.GetInt("noAds", 0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J17_AdsBootBannerVideoAndRewardUntilNoAds() {
		Fresh();
		GameController.curMenuType = MenuType.MAIN;
		AdController ads = null;
		Host.LoadScene(() => {
			ads = new GameObject("Ads").AddComponent<AdController>();
		});
		Host.Step();
		Assert.Equal(new[] { "INTERSTITIAL bootup" }, Host.AdsShown);
		Assert.True(Host.BannerShown);

		AdController.ShowVideo();
		Assert.Equal(0f, AudioListener.volume);
		Host.Step();
		Assert.Contains("VIDEO video", Host.AdsShown);
		Assert.Equal(1f, AudioListener.volume);

		GameData.playerHealth = 1;
		ads.ShowARewardedVideo();
		Host.Step();
		Assert.Equal(5, GameData.playerHealth);

		ads.BoughtNoAds();
		Assert.False(Host.BannerShown);
		int shown = Host.AdsShown.Count;
		AdController.ShowVideo();
		ads.ShowBannerAd();
		Host.Step();
		Assert.Equal(shown, Host.AdsShown.Count);
		Assert.False(Host.BannerShown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void J22_ProgressIsReadBackFromThePrefsFile() {
		string file = Path.Combine(Path.GetTempPath(), "jh-j22-" + System.Guid.NewGuid() + ".prefs");
		Fresh();
		Host.UsePrefsFile(file);
		GameData.Load();
		GameData.AddCoins(120);
		GameData.AddXP(160);
		GameData.CheckIfNewCharacterUnlocked();
		GameData.AddCharacterTrophy(CharacterType.ROB);
		GameData.AddWeaponTrophy(UpgradeItemType.Pistol);
		GameData.IncreasePickupLevel(UpgradeItemType.Magnet);
		GameData.SetScore(42);
		GameData.soundOff = 1;
		GameData.lowQualityMode = 1;
		GameData.hasDoneTutorial = 1;
		GameData.Save();

		Host.Reset();
		GameData.Load();
		Assert.Equal(0, GameData.GetNumCoins());
		Host.UsePrefsFile(file);
		GameData.Load();
		File.Delete(file);
		Assert.Equal(120, GameData.GetNumCoins());
		Assert.Equal(3, GameData.GetPlayerXPLevel());
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.CHAOTICIAN));
		Assert.Equal(1, GameData.GetCharacterTrophiesCollected(CharacterType.ROB));
		Assert.Equal(1, GameData.GetWeaponTrophiesCollected(UpgradeItemType.Pistol));
		Assert.Equal(1, GameData.GetPickupLevel(UpgradeItemType.Magnet));
		Assert.Equal(42, GameData.GetTopScore());
		Assert.Equal(1, GameData.soundOff);
		Assert.Equal(1, GameData.lowQualityMode);
		Assert.Equal(1, GameData.hasDoneTutorial);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void XPFillsEachLevelThenStopsAtTheTop() {
		Fresh();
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
	public void LevelsUnlockOnlyTheirCharactersNeverPremiumOrTrophyOnes() {
		Fresh();
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.GRANT));
		GameData.AddXP(300);
		GameData.CheckIfNewCharacterUnlocked();
		Assert.Equal(4, GameData.GetPlayerXPLevel());
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.RICH));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.SAM));
		Assert.Equal(1, GameData.newCharacterAvailable);
		GameData.AddXP(100000);
		GameData.CheckIfNewCharacterUnlocked();
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.EMMET));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.MERCENARY));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.GENETICIST));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.CLAIRE));
	}

	[Fact]
	public void TrophiesUnlockAtTheNeededCountAndPremiumTakesNone() {
		Fresh();
		for (int i = 0; i < 4; i++) {
			GameData.AddCharacterTrophy(CharacterType.MERCENARY);
		}
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.MERCENARY));
		GameData.AddCharacterTrophy(CharacterType.MERCENARY);
		Assert.True(GameData.IsCharacterUnlocked(CharacterType.MERCENARY));
		Assert.Equal(1, GameData.newCharacterAvailable);
		GameData.AddCharacterTrophy(CharacterType.PUALY);
		Assert.Equal(0, GameData.GetCharacterTrophiesCollected(CharacterType.PUALY));
		Assert.False(GameData.IsCharacterUnlocked(CharacterType.PUALY));

		for (int i = 0; i < 7; i++) {
			GameData.AddWeaponTrophy(UpgradeItemType.Chainsaw);
			GameData.IncreasePickupLevel(UpgradeItemType.Shield);
		}
		Assert.True(GameData.IsDoneCollectingWeaponTrophy(UpgradeItemType.Chainsaw));
		Assert.Equal(GameData.GetWeaponTrophiesNeeded(UpgradeItemType.Chainsaw), GameData.GetWeaponTrophiesCollected(UpgradeItemType.Chainsaw));
		Assert.Equal(4, GameData.GetPickupLevel(UpgradeItemType.Shield));
	}
}
