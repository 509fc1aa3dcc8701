using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The menus of Unity's "Play" scene, as the editor would hold them.
public static class MenuScene {
	static readonly string[] iapIds = "grant elle chaos rich sam lawyer ned emmet merc rob pualy mandy claire gene".Split(' ');
	static CoinText coinText;
	static Transform spot;

	public static void Build(GameController gc) {
		coinText = new GameObject("CoinText", typeof(Text), typeof(AudioSource)).AddComponent<CoinText>();
		Blanks.Fill(coinText);
		PlusCoins plus = coinText.plusCoins = Go("PlusCoins", coinText.transform).AddComponent<PlusCoins>();
		plus.coinsText = plus.gameObject.AddComponent<Text>();
		Anim(plus.gameObject, "PlusCoins").clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "Disable" });
		plus.gameObject.SetActive(false);
		gc.deathMenu = Death(gc);
		gc.characterMenu = Characters(gc);
		gc.weaponsMenu = Weapons();
		gc.coinsMenu = CoinsMenu();
		gc.lootBoxMenu = LootBoxMenu(gc);
		gc.settingsMenu = Settings();
		if (Object.FindObjectOfType<PromoButton>() == null) {
			PromoButton p = new GameObject("PromoButton").AddComponent<PromoButton>();
			p.objectToTexture = Go("PromoIcon", p.transform);
			p.objectToTexture.AddComponent<MeshRenderer>();
			p.gameObject.AddComponent<Button>().onClick.AddListener(p.OnClick);
		}
		Purchaser pu = Object.FindObjectOfType<Purchaser>();
		if (pu != null) {
			typeof(Purchaser).GetField("scrollItems", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pu, gc.characterMenu.scrollBox);
		}
	}

	static DeathMenuController Death(GameController gc) {
		DeathMenuController d = Menu<DeathMenuController>("DeathMenu");
		Transform t = d.transform;
		d.gameObject.AddComponent<OpenAppLink>();
		d.coinText = coinText;
		d.lootBoxButton = Btn("LootBoxButton", t, d.OpenLootBox);
		d.rateUsButton = Btn("RateUsButton", t, d.RateUsPressed);
		d.likeUsButton = Btn("LikeUsButton", t, d.LikeUsPressed);
		d.tweetUsButton = Btn("TweetUsButton", t, d.TweetUsPressed);
		d.videoButton = Btn("VideoButton", t, d.ShowAd);
		d.sharingButton = Btn("SharingButton", t, d.OpenShareMenu);
		d.noAdsButton = Btn("NoAdsButton", t, d.NoAdsPressed);
		d.shareImageAnim = Anim(Btn("ShareImageButton", t, () => RecordingManager.Instance.TakeScreenshot(DeathCamera.Instance)), "shareImageAnim", "shareImageAnimOut");
		On(d.shareImageAnim.gameObject, () => RecordingManager.Instance.ShareScreenshot());
		d.shareOffersAnim = Anim(Go("ShareOffers", t), "offersResetAnim", "offersUpAnim", "offersDownAnim");
		Btn("PlayButton", t, () => gc.OpenPlayMenu(true));
		Btn("CharactersButton", t, gc.OpenCharacterMenu);
		Btn("UpgradesButton", t, gc.OpenWeaponsMenu);
		Btn("SettingsButton", t, gc.OpenSettingsMenu);
		Btn("LeaderboardButton", t, d.ShowLeaderboard);
		Btn("AchievementsButton", t, d.ShowAchievements);
		LevelBar bar = d.levelXPBar = Go("XPBar", t).AddComponent<Image>().gameObject.AddComponent<LevelBar>();
		bar.timePerPoint = 0.02f;
		bar.doneXPMessageObj = d.gameObject;
		bar.doneXPMessage = "DoneXPLeveling";
		d.xpBarAnim = Anim(bar.gameObject, "XPBarIn", "XPBarOut");
		Blanks.Fill(d);
		return d;
	}

	static CharacterMenuController Characters(GameController gc) {
		CharacterMenuController c = Menu<CharacterMenuController>("CharacterMenu");
		Transform t = c.transform;
		c.gc = gc;
		c.scrollBox = Scroll(t, 1000f);
		Text nameObj = Txt("CharNameText", t), xp = Txt("CharXPText", t), price = Txt("CharPriceText", t);
		GameObject play = Btn("CharPlayButton", t, c.PlayPressed), buy = Btn("CharBuyButton", t, null);
		GameObject trophyUI = Go("TrophyUI", t), premiumUI = Go("PremiumUI", t);
		Text trophies = Txt("TrophyCountText", trophyUI.transform);
		for (int i = 0; i < iapIds.Length; i++) {
			CharacterType type = (CharacterType)i;
			string n = type.ToString();
			if (GameData.GetCharacterUnlockLevel(type) == 0 && GameData.GetCharacterTrophiesNeeded(type) == 0) {
				MenuCharactersPremium m = Item<MenuCharactersPremium>(c.scrollBox, n);
				m.type = type;
				m.name = n;
				m.premiumItemUI = premiumUI;
				m.hideUIItems = new GameObject[] { trophyUI };
				m.priceObj = price;
				m.nameObj = nameObj;
				m.playButton = play;
				m.buyButton = buy;
				m.iapId = "jh_" + iapIds[i];
				Blanks.Fill(m);
				On(buy, m.BuyPressed);
			} else if (GameData.GetCharacterTrophiesNeeded(type) > 0) {
				MenuCharacterTrophy m = Item<MenuCharacterTrophy>(c.scrollBox, n);
				m.type = type;
				m.name = n;
				m.trophyItemUI = trophyUI;
				m.hideUIItems = new GameObject[] { premiumUI, buy };
				m.priceObj = trophies;
				m.nameObj = nameObj;
				m.trophy = Go("Trophy", m.transform);
				m.playButton = play;
			} else {
				MenuCharacter m = Item<MenuCharacter>(c.scrollBox, n);
				m.characterType = type;
				m.iapId = "jh_" + iapIds[i];
				m.name = n;
				m.hideUIItems = new GameObject[] { trophyUI, premiumUI };
				m.playButton = play;
				m.buyButton = buy;
				m.xpObject = xp;
				m.priceObj = price;
				m.nameObj = nameObj;
				Blanks.Fill(m);
				On(buy, m.BuyPressed);
			}
		}
		return c;
	}

	static WeaponMenuController Weapons() {
		WeaponMenuController w = Menu<WeaponMenuController>("WeaponsMenu");
		Transform t = w.transform;
		w.scrollBox = Scroll(t, 2000f);
		Text nameObj = Txt("UpgradeNameText", t), desc = Txt("UpgradeDescText", t);
		GameObject tu = Go("TimedUI", t), wu = Go("WeaponUI", t), lu = Go("LootBoxUI", t);
		RectTransform bar = Rect("UpgradeBarFill", tu.transform);
		Text timedPrice = Txt("UpgradePriceText", tu.transform), trophies = Txt("WeaponTrophyText", wu.transform);
		GameObject timedBuy = Btn("UpgradeBuyButton", tu.transform, null);
		for (UpgradeItemType type = 0; type <= UpgradeItemType.Chainsaw; type++) {
			if (type < UpgradeItemType.Pistol) {
				MenuItemTimed m = Item<MenuItemTimed>(w.scrollBox, type + "Upgrade");
				m.type = type;
				m.name = type.ToString().ToUpper();
				m.timedItemUI = tu;
				m.hideUIItems = new GameObject[] { wu, lu };
				m.upgradeBarFill = bar;
				m.buyButton = timedBuy;
				m.descriptionObj = desc;
				m.priceObj = timedPrice;
				m.nameObj = nameObj;
				m.prices = new int[] { 100, 250, 500, 1000 };
				On(timedBuy, m.BuyPressed);
			} else {
				MenuItemWeapon m = Item<MenuItemWeapon>(w.scrollBox, type + "Weapon");
				m.type = type;
				m.name = type.ToString().ToUpper();
				m.weaponItemUI = wu;
				m.hideUIItems = new GameObject[] { tu, lu };
				m.descriptionObj = desc;
				m.priceObj = trophies;
				m.nameObj = nameObj;
				m.price = GameData.GetWeaponTrophiesNeeded(type);
				m.trophy = Go("Trophy", m.transform);
			}
		}
		MenuItemLootBox l = Item<MenuItemLootBox>(w.scrollBox, "LootBoxItem");
		l.name = "LOOT BOX";
		l.lootBoxUI = lu;
		l.hideUIItems = new GameObject[] { tu, wu };
		l.descriptionObj = desc;
		l.priceObj = Txt("LootBoxPriceText", lu.transform);
		l.nameObj = nameObj;
		l.price = 200;
		Blanks.Fill(l);
		Btn("LootBoxBuyButton", lu.transform, l.BuyPressed);
		return w;
	}

	static CoinsMenuController CoinsMenu() {
		CoinsMenuController k = Menu<CoinsMenuController>("CoinsMenu");
		k.scrollBox = Scroll(k.transform, 3000f);
		Text nameObj = Txt("CoinsNameText", k.transform);
		GameObject pay = Btn("CoinsPayButton", k.transform, null);
		foreach (int n in new int[] { 1000, 3000, 10000 }) {
			MenuItemCoins m = Item<MenuItemCoins>(k.scrollBox, "Coins" + n);
			m.numCoins = n;
			m.nameObj = nameObj;
			m.coinText = coinText;
			m.payButton = pay;
			Blanks.Fill(m);
			On(pay, m.BuyPressed);
		}
		return k;
	}

	static LootBoxMenuController LootBoxMenu(GameController gc) {
		LootBoxMenuController l = Menu<LootBoxMenuController>("LootBoxMenu");
		Transform t = l.transform;
		LootBox box = l.lootBox = Go("LootBox", t).AddComponent<LootBox>();
		box.lootBoxAnim = Anim(box.gameObject, "CrateIn", "CratePulse", "CrateOpen");
		AnimationClip open = box.lootBoxAnim.GetClip("CrateOpen");
		open.length = 1.5f;
		open.AddEvent(new AnimationEvent { time = 0.6f, functionName = "GiveLoot" });
		open.AddEvent(new AnimationEvent { time = 1.2f, functionName = "ShowItemUIText" });
		box.radialLight = Go("RadialLight", box.transform);
		box.radialLightAnim = Anim(box.radialLight, "RadialLightIn", "RadialLightOut");
		List<TrophyItem> items = new List<TrophyItem>();
		Trophy(box, items, "Coins");
		for (UpgradeItemType type = UpgradeItemType.Pistol; type <= UpgradeItemType.Chainsaw; type++) {
			Trophy(box, items, type.ToString()).itemType = type;
		}
		for (CharacterType type = 0; (int)type < iapIds.Length; type++) {
			if (GameData.GetCharacterTrophiesNeeded(type) > 0) {
				TrophyItem ti = Trophy(box, items, type.ToString());
				ti.isCharacter = true;
				ti.characterType = type;
			}
		}
		box.items = items.ToArray();
		box.itemName = Txt("ItemNameText", t);
		box.description = Txt("ItemDescriptionText", t);
		box.trophyCount = Txt("ItemTrophyCountText", t);
		box.gc = gc;
		box.coinText = coinText;
		box.playButton = Btn("LootBoxPlayButton", t, box.PlayGameWithNewTrophyCharacter);
		Btn("OpenLootBoxButton", t, box.OpenLootBox);
		return l;
	}

	static TrophyItem Trophy(LootBox box, List<TrophyItem> items, string thing) {
		TrophyItem ti = Go(thing + "Trophy", box.transform).AddComponent<TrophyItem>();
		ti.trophyName = thing.ToUpper() + " TROPHY";
		ti.thingName = thing;
		Anim(ti.gameObject, "CrateItemIn", "CrateItemOut");
		items.Add(ti);
		return ti;
	}

	static SettingsMenuController Settings() {
		SettingsMenuController s = Menu<SettingsMenuController>("SettingsMenu");
		Transform t = s.transform;
		s.soundOnButton = Btn("SoundOnButton", t, s.turnOffSound);
		s.soundOffButton = Btn("SoundOffButton", t, s.turnOnSound);
		s.graphicsHighButton = Btn("GraphicsHighButton", t, () => s.SetQualityMode(true));
		s.graphicsLowButton = Btn("GraphicsLowButton", t, () => s.SetQualityMode(false));
		Blanks.Fill(s);
		SendEmailToSupport e = s.gameObject.AddComponent<SendEmailToSupport>();
		e.appName = "Jurassic Hopper";
		Btn("SupportButton", t, e.SendEmail);
		Btn("RestoreButton", t, () => Purchaser.Instance().RestorePurchases());
		return s;
	}

	static ScrollBox3D Scroll(Transform menu, float x) {
		Vector3 at = Vector3.right * x;
		Go("Selector", menu).AddComponent<BoxCollider>().transform.position = at + Vector3.forward * 5f;
		spot = Go("SelectSpot", menu).transform;
		spot.position = at + Vector3.forward * 2f;
		ScrollBox3D box = Go("Scroll", menu).AddComponent<ScrollBox3D>();
		box.transform.position = at;
		box.scrollPanel = Rect("Content", Rect("ScrollPanel", menu));
		ScrollRect sr = box.scrollPanel.parent.gameObject.AddComponent<ScrollRect>();
		sr.content = box.scrollPanel;
		sr.onValueChanged.AddListener(box.Scrolled);
		return box;
	}

	static T Item<T>(ScrollBox3D box, string name) where T : Component {
		GameObject g = Go(name, box.transform);
		g.transform.localPosition = new Vector3(2f * (box.transform.childCount - 1), 0f, 0f);
		MenuItemPicker p = g.AddComponent<MenuItemPicker>();
		p.objectTransform = Go("Model", g.transform).transform;
		p.selectSpot = spot;
		p.growTime = 0.2f;
		p.growSize = 1.3f;
		box.firstInList = box.transform.GetChild(0);
		box.lastInList = g.transform;
		box.scrollPanel.sizeDelta = new Vector2(0.5f * (box.transform.childCount - 1), 100f); // a d-pad tap (0.5) scrolls one item
		return g.AddComponent<T>();
	}

	static T Menu<T>(string name) where T : Component {
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g.AddComponent<T>();
	}

	static GameObject Go(string name, Transform parent) {
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent, false);
		return g;
	}

	static RectTransform Rect(string name, Transform parent) {
		return Go(name, parent).AddComponent<RectTransform>();
	}

	static Text Txt(string name, Transform parent) {
		return Go(name, parent).AddComponent<Text>();
	}

	static GameObject Btn(string name, Transform parent, UnityAction onClick) {
		GameObject g = Rect(name, parent).gameObject;
		g.AddComponent<Button>();
		return onClick == null ? g : On(g, onClick);
	}

	static GameObject On(GameObject button, UnityAction onClick) {
		button.GetComponent<Button>().onClick.AddListener(onClick);
		return button;
	}

	static Animation Anim(GameObject g, params string[] clips) {
		Animation a = g.AddComponent<Animation>();
		foreach (string n in clips) {
			a.AddClip(new AnimationClip { name = n, length = 0.5f }, n);
		}
		a.clip = a.GetClip(clips[0]);
		a.playAutomatically = false;
		return a;
	}
}
