using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests {
	static InputDevice Pad => InputManager.ActiveDevice;

	static GameController Play() {
		Host.Reset();
		PlayScene.Build(1);
		Host.Step();
		return GameController.GetGameController();
	}

	static void Frames(int n) {
		for (int i = 0; i < n; i++) {
			Host.Step();
		}
	}

	static void Tap(InputControl c) {
		c.Set(1f);
		Host.Step();
		c.Set(0f);
		Host.Step();
	}

	static void Push(Vector2 d) {
		Pad.DPad.Set(d);
		Host.Step();
		Pad.DPad.Set(Vector2.zero);
		Host.Step();
	}

	static bool Lit(Component c) => c.GetComponent<Image>().color == Color.yellow;
	static bool Lit(string name) => Lit(GameObject.Find(name).transform);

	static GameObject Child(GameObject parent, string name) {
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}

	static GameObject Box(string name, int layer, Vector3 at, Vector3 size, bool trigger = false) {
		GameObject g = new GameObject(name);
		g.layer = layer;
		g.transform.position = at;
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return g;
	}

	// gamepad items at these places under one MenuControllerSupport, the first selected
	static MenuSelectionItem[] Menu(params Vector2[] at) {
		Host.Reset();
		MenuSelectionItem[] items = new MenuSelectionItem[at.Length];
		Host.LoadScene(() => {
			GameObject root = new GameObject("Menu");
			for (int i = 0; i < at.Length; i++) {
				GameObject g = Child(root, "Item" + i);
				g.transform.position = at[i];
				g.AddComponent<Image>();
				items[i] = g.AddComponent<MenuSelectionItem>();
			}
			root.AddComponent<MenuControllerSupport>().firstMenuItem = items[0];
		});
		Host.Step();
		return items;
	}

	[Fact]
	public void GamepadWorksTheSettingsMenu() {
		GameController gc = Play();
		gc.OpenSettingsMenu();
		Host.Step();
		Assert.True(Lit("SoundOnButton"));
		Tap(Pad.Action1);
		Assert.Equal(1, GameData.soundOff);
		Assert.True(Lit("SoundOffButton"));
		Tap(Pad.Action1);
		Assert.Equal(0, GameData.soundOff);
		Push(Vector2.down);
		Assert.True(Lit("GraphicsHighButton") && !Lit("SoundOnButton"));
		Tap(Pad.Action2);
		Assert.Equal(MenuType.DEATH, GameController.curMenuType);
		MenuSelectionItem first = gc.deathMenu.GetComponent<MenuControllerSupport>().firstMenuItem;
		for (int k = 0; k < 2; k++) {
			Assert.True(Lit(first));
			for (int n = 0; n < 20 && !Lit("SettingsButton"); n++) {
				Push(Vector2.down);
			}
			Tap(Pad.Action1);
			Assert.Equal(MenuType.SETTINGS, GameController.curMenuType);
			Tap(Pad.Action1); // the first item, lit again: sound off, then a hidden button
			Assert.Equal(1, GameData.soundOff);
			Tap(Pad.Action2);
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ActiveHintGoesBeforeTheNearestItem() {
		MenuSelectionItem[] m = Menu(new Vector2(0f, 0f), new Vector2(0f, -60f), new Vector2(300f, -100f), new Vector2(-300f, -100f));
		m[0].bottomHints.Add(m[3]);
		m[0].bottomHints.Add(m[2]);
		m[3].gameObject.SetActive(false);
		Push(Vector2.down);
		Assert.True(Lit(m[2]) && !Lit(m[1]));
	}

	[Fact]
	public void WithoutHintsTheNearestItemWithin30DegreesIsChosen() {
		MenuSelectionItem[] m = Menu(new Vector2(0f, 0f), new Vector2(80f, -80f), new Vector2(40f, -200f));
		Push(Vector2.down);
		Assert.True(Lit(m[2]) && !Lit(m[1]));
		Push(Vector2.left);
		Assert.True(Lit(m[2]));
	}

	[Fact]
	public void AHeldStickMovesOnceUntilReleased() {
		MenuSelectionItem[] m = Menu(new Vector2(0f, 0f), new Vector2(0f, -60f), new Vector2(0f, -120f));
		Pad.DPad.Set(Vector2.down);
		Frames(5);
		Assert.True(Lit(m[1]));
		Pad.DPad.Set(Vector2.zero);
		Host.Step();
		Pad.DPad.Set(Vector2.down);
		Host.Step();
		Assert.True(Lit(m[2]));
	}

	[Fact]
	public void ScrollItemScrollsWhileHeldUnsupportedItemHidesButtonFlashesUntilSelected() {
		Host.Reset();
		RectTransform content = null;
		Image image = null;
		MenuSelectionItem hidden = null;
		Host.LoadScene(() => {
			GameObject root = new GameObject("Menu");
			GameObject panel = Child(root, "Panel");
			content = Child(panel, "Content").AddComponent<RectTransform>();
			panel.AddComponent<ScrollRect>().content = content;
			GameObject b = Child(root, "Flashing");
			b.transform.position = new Vector3(0f, -60f, 0f);
			image = b.AddComponent<Image>();
			b.AddComponent<MenuSelectionItem>();
			b.AddComponent<ButtonFlash>().flashColor = Color.red;
			hidden = Child(root, "Hidden").AddComponent<MenuSelectionItem>();
			hidden.unsupportedPlatforms.Add(GameData.platform);
			root.AddComponent<MenuControllerSupport>().firstMenuItem = panel.AddComponent<ScrollableMenuSelectionItem>();
		});
		Host.Step();
		Assert.False(hidden.gameObject.activeSelf);
		Pad.LeftStick.Set(Vector2.right);
		Frames(3);
		Pad.LeftStick.Set(Vector2.zero);
		Assert.Equal(-3f, content.anchoredPosition.x);
		Assert.Equal(Color.white, image.color);
		Frames(6);
		Assert.Equal(Color.red, image.color);
		Frames(5);
		Assert.Equal(Color.white, image.color);
		Push(Vector2.down);
		Frames(15);
		Assert.Equal(Color.yellow, image.color);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RainTriggersSetWeatherAndSoundscapesCrossfade() {
		Play();
		AmbientSoundManager asm = Object.FindObjectOfType<AmbientSoundManager>();
		RainEffect rain = Object.FindObjectOfType<RainEffect>();
		Light sun = Object.FindObjectOfType<Sun>().GetComponent<Light>();
		Vector3 at = MainPlayer.Instance.transform.position;
		AudioSource[] all = { asm.graveyardSource, asm.woodsSource, asm.prisonSource, asm.townSource };
		Assert.DoesNotContain(all, s => s.isPlaying);
		AmbientSoundTrigger.Create(Mathf.RoundToInt(at.z), SoundscapeType.Woods);
		Box("RainStart", 0, at, Vector3.one, true).AddComponent<RainTrigger>().startRain = true;
		Host.Run(3f);
		Assert.Equal(new[] { asm.woodsSource }, all.Where(s => s.isPlaying));
		Assert.True(rain.GetComponent<AudioSource>().volume > 0.9f);
		Assert.True(rain.GetComponent<ParticleSystem>().emitted > 0);
		Assert.True(sun.intensity < 0.5f);
		Box("RainStop", 0, at, Vector3.one, true).AddComponent<RainTrigger>();
		AmbientSoundTrigger.Create(Mathf.RoundToInt(at.z), SoundscapeType.Town);
		Host.Run(1f);
		Assert.True(asm.woodsSource.isPlaying && asm.townSource.isPlaying);
		Assert.Equal(0.5f, asm.townSource.volume, 1);
		AmbientSoundManager.ChangeSoundscape(SoundscapeType.None);
		Host.Run(2f);
		Assert.True(rain.GetComponent<AudioSource>().volume < 0.1f);
		Assert.True(sun.intensity > 0.9f);
		Assert.Equal(1f, asm.townSource.volume);
		Assert.Equal(new[] { asm.townSource }, all.Where(s => s.isPlaying));
		Assert.Equal(at.x, GameObject.Find("ListenerFollow").transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RainRampsToItsRateHalvedOnLowQualitySplashesOnItsMaskAndFades() {
		Host.Reset();
		GameData.lowQualityMode = 1;
		GameData.platform = Platform.ANDROID;
		GameData.gameState = GameState.RUNNING;
		Box("Ground", 0, new Vector3(0f, -0.5f, 0f), new Vector3(20f, 1f, 20f));
		Box("Canopy", 9, new Vector3(0f, 5f, 0f), new Vector3(20f, 1f, 20f));
		GameObject drop = Host.Prefab("Drop");
		drop.AddComponent<LineRenderer>();
		GameObject go = new GameObject("Rain");
		AudioSource audio = go.AddComponent<AudioSource>();
		ParticleSystem splash = go.AddComponent<ParticleSystem>();
		RainEffect re = go.AddComponent<RainEffect>();
		re.range = new Vector3(2f, 0f, 2f);
		re.dropsPerSecond = 60f;
		re.dropTTL = 0.5f;
		re.dropColor = Color.white;
		re.dropPrefab = drop;
		re.splashCollidesWith = 1;
		Host.Step();
		RainEffect.StartRaining();
		Frames(9);
		Assert.Equal(0.5f, audio.volume, 2);
		Frames(21);
		int emitted = splash.emitted;
		Frames(60);
		Assert.InRange((splash.emitted - emitted) / 6, 58, 62);
		LineRenderer[] drops = Object.FindObjectsOfType<LineRenderer>();
		Assert.InRange(drops.Length, 13, 17);
		Assert.All(drops, d => Assert.Equal(0f, d.GetPosition(1).y, 3));
		RainEffect.StopRaining();
		Frames(30);
		Assert.All(drops, d => Assert.True(d == null));
		GameData.lowQualityMode = 0;
	}

	[Fact]
	public void SoundTypesPlayThroughSoundsManagerAndMayIgnoreTheListenerVolume() {
		Play();
		AudioListener.volume = 0.5f;
		PlaySoundTypes pst = new GameObject("Pst").AddComponent<PlaySoundTypes>();
		pst.aud = SoundsManager.instance.GetComponent<AudioSource>();
		pst.ignoreListenerVolume = true;
		pst.sound1 = SoundType.CHACHING;
		pst.vol1 = 0.8f;
		pst.PlaySound1();
		Assert.Same(SoundsManager.instance.sounds[(int)SoundType.CHACHING], Host.Sounds.Last().clip);
		Assert.Equal(0.8f, Host.Sounds.Last().heard, 3);
		GameData.soundOff = 1;
		pst.PlaySound1();
		Assert.Equal(0.4f, Host.Sounds.Last().heard, 3);
		GameData.soundOff = 0;
		PlaySounds ps = new GameObject("Ps").AddComponent<PlaySounds>();
		ps.transform.position = new Vector3(1f, 2f, 3f);
		ps.sound2 = new AudioClip();
		ps.PlaySound2();
		Assert.Same(ps.sound2, Host.Sounds.Last().clip);
		Assert.Equal(ps.transform.position, Host.Sounds.Last().position);
	}

	[Fact]
	public void ListenerAndImageFadesRunForTheirTime() {
		Host.Reset();
		GameData.soundOff = 0;
		FadeVolumeIn fade = new GameObject("FadeIn").AddComponent<FadeVolumeIn>();
		Image image = new GameObject("Image").AddComponent<Image>();
		FadeUIImage fui = new GameObject("Fader").AddComponent<FadeUIImage>();
		fui.image = image;
		fui.time = 1f;
		Host.Step();
		Assert.Equal(0f, AudioListener.volume);
		fade.FadeVolume();
		fui.EnableImage();
		fui.FadeImage();
		Frames(15);
		Assert.Equal(0.33f, AudioListener.volume, 1);
		Assert.Equal(0.5f, image.color.a, 1);
		Frames(31);
		Assert.True(AudioListener.volume >= 1f);
		Assert.False(image.gameObject.activeSelf);
		FadeVolumeOut fadeOut = new GameObject("FadeOut").AddComponent<FadeVolumeOut>();
		Host.Step();
		Assert.Equal(1f, AudioListener.volume);
		fadeOut.FadeVolume();
		Frames(15);
		Assert.Equal(0.67f, AudioListener.volume, 1);
	}

	[Fact]
	public void DeathZoomsTheCameraRoofsFadeNearThePlayerAndBoltsFade() {
		Play();
		Camera cam = Camera.main;
		float size = cam.orthographicSize;
		float z = MainPlayer.Instance.transform.position.z;
		Renderer near = new GameObject("NearRoof").AddComponent<MeshRenderer>();
		near.transform.position = new Vector3(5f, 2f, z - 1.5f);
		near.gameObject.AddComponent<RoofHider>();
		Renderer far = new GameObject("FarRoof").AddComponent<MeshRenderer>();
		far.transform.position = new Vector3(5f, 2f, z + 10f);
		far.gameObject.AddComponent<RoofHider>();
		LineFader.Create(Vector3.zero, Vector3.forward, 0.5f, Color.white, Color.white);
		LightningEffect.Create(Vector3.zero, Vector3.forward * 4f, 0.5f, Color.white, Color.white);
		Frames(6);
		Assert.Equal(0f, near.material.color.a);
		Assert.Equal(1f, far.material.color.a);
		LineRenderer[] bolts = Object.FindObjectsOfType<LineRenderer>().Where(l => l.GetComponent<LineFader>() || l.GetComponent<LightningEffect>()).ToArray();
		Assert.Equal(2, bolts.Length);
		Assert.All(bolts, b => Assert.Equal(0.6f, b.startColor.a, 1));
		Frames(12);
		Assert.All(bolts, b => Assert.True(b == null));
		Assert.True(MainPlayer.Instance.Damage(10));
		Host.Run(1.5f);
		Assert.Equal(size * 0.8f, cam.orthographicSize, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DamageShakeLastsAThirdOfASecondWithoutZoom() {
		Host.Reset();
		GameObject go = new GameObject("Cam");
		go.AddComponent<Camera>().orthographicSize = 5f;
		go.AddComponent<GameCamera>();
		Host.Step();
		GameCamera.DoDamageEffect();
		Frames(3);
		Assert.NotEqual(Vector3.zero, go.transform.position);
		Frames(10);
		Vector3 at = go.transform.position;
		Frames(5);
		Assert.Equal(at, go.transform.position);
		Assert.Equal(5f, go.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void GibsSleepUntilGibbingThenFlyFreeAndSoundAtMostTwiceASecond() {
		Host.Reset();
		Rigidbody rb = null;
		Collider col = null;
		Gibs gibs = null;
		Host.LoadScene(() => {
			GameObject root = new GameObject("Body");
			root.transform.localScale = Vector3.one * 2f;
			GameObject g = Child(root, "Gib");
			rb = g.AddComponent<Rigidbody>();
			col = g.AddComponent<BoxCollider>();
			AudioSource s = g.AddComponent<AudioSource>();
			s.clip = new AudioClip();
			s.playOnAwake = false;
			gibs = g.AddComponent<Gibs>();
			gibs.startAsleep = true;
		});
		Assert.True(rb.isKinematic && !col.enabled);
		gibs.AddForce(Vector3.up * 100f);
		Host.Step();
		Assert.Equal(Vector3.zero, rb.velocity);
		gibs.StartGibbing();
		Assert.Null(gibs.transform.parent);
		Assert.Equal(Vector3.one * 2f, gibs.transform.localScale);
		Assert.True(!rb.isKinematic && col.enabled);
		gibs.ZeroGravity();
		gibs.AddForce(Vector3.forward * 30f, ForceMode.VelocityChange);
		Host.Step();
		Assert.Equal(Vector3.forward * 30f, rb.velocity);
		Host.Run(0.5f);
		gibs.SendMessage("OnCollisionEnter");
		gibs.SendMessage("OnCollisionEnter");
		Assert.Single(Host.Sounds);
		Host.Run(0.6f);
		gibs.SendMessage("OnCollisionEnter");
		Assert.Equal(2, Host.Sounds.Count);
		Host.Run(2.5f);
		Assert.True(gibs == null);
	}

	[Fact]
	public void ButtonFramesCycleCubeTurnsWithTheStickAndTimedDestroys() {
		Host.Reset();
		Sprite[] s = { new Sprite(), new Sprite(), new Sprite() };
		Image image = new GameObject("Anim").AddComponent<Image>();
		AnimatedButton ab = image.gameObject.AddComponent<AnimatedButton>();
		ab.unpressedSprites = new[] { s[0], s[1] };
		ab.pressedSprites = new[] { s[2] };
		GameObject cube = new GameObject("Cube");
		cube.AddComponent<BasicExample.CubeController>();
		GameObject after = new GameObject("After");
		after.AddComponent<DestroyAfter>().time = 0.5f;
		GameObject now = new GameObject("In");
		now.AddComponent<DestroyIn>();
		Pad.LeftStick.Set(new Vector2(1f, 0f));
		Host.Step();
		Pad.LeftStick.Set(Vector2.zero);
		Assert.Equal(500f / 30f, Vector3.Angle(Vector3.forward, cube.transform.forward), 2);
		Assert.True(now == null && after != null);
		Frames(4);
		Assert.Same(s[1], image.sprite);
		ab.OnPressed();
		Frames(4);
		Assert.Same(s[2], image.sprite);
		Frames(10);
		Assert.True(after == null);
		Assert.Empty(Host.Exceptions);
	}
}
