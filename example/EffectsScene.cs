using UnityEngine;
using UnityEngine.UI;

// The effect objects of Unity's "Play" scene (weather, sun, ambient sound, listener, gamepad menu support), as the editor would hold them.
public static class EffectsScene {
	const string AmbientTriggerPath = "Prefabs/Effects/AmbientSoundTrigger";
	static GameObject drop;

	public static void Build() {
		Transform cam = GameObject.Find("Main Camera").transform;
		Transform player = GameObject.Find("MainPlayer").transform;

		GameObject sun = new GameObject("Sun");
		sun.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
		sun.AddComponent<Light>().shadows = LightShadows.Soft;
		sun.AddComponent<Sun>();
		sun.AddComponent<ShadowDisabler>();
		GameObject mist = Blanks.Child(cam, "Mist");
		mist.AddComponent<ParticleSystem>();
		ParticleFix fix = mist.AddComponent<ParticleFix>();
		fix.playOnAwake = true;
		fix.disableOnLowQuality = true;

		// the listener's volume is 0 as the scene opens; the clip's event fades it in unless sound is off
		GameObject fade = new GameObject("FadeVolumeIn");
		fade.AddComponent<FadeVolumeIn>();
		AnimationClip volumeIn = new AnimationClip { name = "VolumeIn", length = 0.5f };
		volumeIn.AddEvent(new AnimationEvent { time = 0.1f, functionName = "FadeVolume" });
		fade.AddComponent<Animation>().clip = volumeIn;

		if (drop == null) {
			drop = Host.Prefab("Raindrop");
			drop.AddComponent<LineRenderer>();
		}
		GameObject rain = new GameObject("RainEffect");
		rain.transform.SetParent(cam, false);
		rain.transform.position = new Vector3(5f, 0f, 2f);
		AudioSource sound = rain.AddComponent<AudioSource>();
		sound.clip = Clip("Rain", 4f);
		sound.loop = true;
		rain.AddComponent<ParticleSystem>();
		RainEffect re = rain.AddComponent<RainEffect>();
		re.range = new Vector3(6f, 2f, 6f);
		re.dropsPerSecond = 60f;
		re.dropTTL = 0.4f;
		re.dropColor = new Color(0.7f, 0.75f, 0.9f, 0.6f);
		re.splashColor = new Color(0.8f, 0.85f, 1f, 0.8f);
		re.dropPrefab = drop;
		re.splashCollidesWith = 1;

		AmbientSoundManager asm = new GameObject("AmbientSoundManager").AddComponent<AmbientSoundManager>();
		asm.graveyardSource = Source(asm, "Graveyard");
		asm.woodsSource = Source(asm, "Woods");
		asm.prisonSource = Source(asm, "Prison");
		asm.townSource = Source(asm, "Town");
		if (Resources.Load(AmbientTriggerPath) == null) {
			GameObject t = Host.Prefab("AmbientSoundTrigger");
			t.transform.position = new Vector3(4.5f, 0.5f, 0f);
			BoxCollider box = t.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(10f, 1f, 0.2f);
			t.AddComponent<AmbientSoundTrigger>();
			Host.RegisterResource(AmbientTriggerPath, t);
		}

		new GameObject("ListenerFollow").AddComponent<AudioListenerScript>().follow = player;

		GameController gc = Object.FindObjectOfType<GameController>();
		Gamepad(gc.deathMenu, null);
		Gamepad(gc.characterMenu, gc.OpenDeathMenu);
		Gamepad(gc.weaponsMenu, gc.OpenDeathMenu);
		Gamepad(gc.coinsMenu, gc.OpenDeathMenu);
		Gamepad(gc.settingsMenu, gc.OpenDeathMenu);
		Gamepad(gc.lootBoxMenu, null);
	}

	static AudioClip Clip(string name, float length) {
		AudioClip c = new AudioClip();
		c.name = name;
		c.length = length;
		return c;
	}

	static AudioSource Source(Component owner, string name) {
		AudioSource s = Blanks.Child(owner, name).AddComponent<AudioSource>();
		s.clip = Clip(name, 20f);
		s.loop = true;
		s.playOnAwake = false;
		return s;
	}

	// a menu's buttons become gamepad items in a column; paired buttons (one shown at a time) share a place and are counterparts
	static void Gamepad(Component menu, UnityEngine.Events.UnityAction back) {
		if (menu == null) {
			return;
		}
		MenuControllerSupport mcs = menu.gameObject.AddComponent<MenuControllerSupport>();
		if (back != null) {
			GameObject b = new GameObject("BackButton");
			b.transform.SetParent(menu.transform, false);
			b.AddComponent<RectTransform>();
			b.AddComponent<Button>().onClick.AddListener(back);
		}
		int row = 0;
		foreach (Button button in menu.GetComponentsInChildren<Button>(true)) {
			GameObject g = button.gameObject;
			MenuSelectionItem item = g.AddComponent<MenuSelectionItem>();
			g.AddComponent<Image>();
			MenuSelectionItem pair = Pair(menu, g.name);
			if (pair != null) {
				item.counterpart = pair;
				pair.counterpart = item;
				g.transform.position = pair.transform.position;
			} else {
				g.transform.position = new Vector3(0f, -60f * row++, 0f);
			}
			if (mcs.firstMenuItem == null) {
				mcs.firstMenuItem = item;
			}
			if (g.name == "BackButton") {
				mcs.backButton = item;
			}
			if (g.name == "VideoButton" || g.name == "LootBoxButton") {
				g.AddComponent<ButtonFlash>().flashColor = Color.yellow;
			}
		}
		foreach (ScrollRect sr in menu.GetComponentsInChildren<ScrollRect>(true)) {
			sr.gameObject.AddComponent<ScrollableMenuSelectionItem>();
			sr.transform.position = new Vector3(0f, -60f * row++, 0f);
		}
	}

	static readonly string[] pairs = { "SoundOnButton", "SoundOffButton", "GraphicsHighButton", "GraphicsLowButton" };

	static MenuSelectionItem Pair(Component menu, string name) {
		int k = System.Array.IndexOf(pairs, name);
		if (k < 0) {
			return null;
		}
		string other = pairs[k ^ 1];
		foreach (MenuSelectionItem i in menu.GetComponentsInChildren<MenuSelectionItem>(true)) {
			if (i.gameObject.name == other) {
				return i;
			}
		}
		return null;
	}
}
