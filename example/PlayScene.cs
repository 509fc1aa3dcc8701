using UnityEngine;
using UnityEngine.EventSystems;

// Unity's "Play" scene: its prefab assets and its scene objects, as the editor would hold them.
public static class PlayScene {
	static readonly string[] heroNames = { "Grant", "Ellie", "Chaotician", "Hammond", "Sam", "Lawyer", "Nedry", "Pratt", "Merc", "Muldoon", "Pauly", "Mandy", "Claire", "Geneticist" };

	public static void Build(int seed) {
		Random.InitState(seed);
		BuildHeroes();
		Host.RegisterLevel("Play", Scene);
		Host.LoadScene(Scene);
	}

	static void BuildHeroes() {
		AudioClip hop = new AudioClip();
		hop.name = "hop";
		GameObject beam = Host.Prefab("Beam");
		beam.AddComponent<LineRenderer>();
		beam.AddComponent<Beam>();
		GameObject projectile = Host.Prefab("Projectile");
		projectile.AddComponent<Projectile>();
		for (int i = 0; i < heroNames.Length; i++) {
			GameObject h = Host.Prefab(heroNames[i]);
			h.AddComponent<AudioSource>();
			h.AddComponent<Animation>();
			Hero hero;
			if (i % 2 == 0) {
				BeamHero b = h.AddComponent<BeamHero>();
				b.primaryAttackEffect = beam;
				hero = b;
			} else {
				ProjectileHero p = h.AddComponent<ProjectileHero>();
				p.primaryAttackEffect = projectile;
				hero = p;
			}
			hero.primaryAttackRange = 4f;
			hero.primaryAttackDamage = 1;
			hero.primaryAttackPeriod = 0.4f;
			hero.primaryAttackForceMultiplier = 1f;
			hero.primaryAttackImpactStrength = ImpactStrength.Medium;
			hero.hopAudios = new AudioClip[] { hop };
			GameObject muzzle = Host.Prefab("Muzzle", h.transform);
			muzzle.transform.localPosition = new Vector3(0f, 0.5f, 0.3f);
			hero.primaryAttackTransforms = new Transform[] { muzzle.transform };
			GameObject body = Host.Prefab("Body", h.transform);
			body.AddComponent<MeshRenderer>();
			body.AddComponent<BoxCollider>();
			body.AddComponent<Rigidbody>();
			body.AddComponent<Gibs>().startAsleep = true;
			hero.parts = new GameObject[] { body };
			if (heroNames[i] == "Muldoon") {
				hero.startPickups = new Object[] { Rifle() };
			}
			Blanks.Fill(hero);
			Host.RegisterResource("Prefabs/Heroes/" + heroNames[i], h);
		}
	}

	static GameObject Rifle() {
		GameObject model = Host.Prefab("RifleModel");
		PlayerWeaponModel m = model.AddComponent<PlayerWeaponModel>();
		m.startAsleep = true;
		Blanks.Fill(m);
		GameObject rifle = Host.Prefab("Rifle");
		rifle.AddComponent<AudioSource>();
		InstantWeapon w = rifle.AddComponent<InstantWeapon>();
		w.playerWeaponObject = model;
		w.range = 6f;
		w.damage = 2;
		w.period = 0.3f;
		w.ammo = 10;
		w.concurrentShots = 1;
		w.tracerDuration = 0.1f;
		w.stoppingPower = 1f;
		w.tracerStartColor = Color.white;
		w.tracerEndColor = Color.white;
		w.piercing = Piercing.SOLID;
		return rifle;
	}

	static T Make<T>(string name) where T : Component {
		T c = new GameObject(name).AddComponent<T>();
		Blanks.Fill(c);
		return c;
	}

	static void Scene() {
		if (PrefabFactory.Instance == null) {
			PrefabFactory pf = new GameObject("PrefabFactory").AddComponent<PrefabFactory>();
			BuildEffects(pf);
			WorldPrefabs.Build(pf);
			EnemyPrefabs.Build(pf);
			Make<AdController>("AdController");
			Make<Purchaser>("Purchaser").gameObject.AddComponent<AudioSource>();
			Make<RecordingManager>("RecordingManager");
		}
		Make<EventSystem>("EventSystem");
		GameObject sounds = new GameObject("SoundsManager");
		sounds.AddComponent<AudioSource>();
		Blanks.Fill(sounds.AddComponent<SoundsManager>());
		Make<MapGenerator>("MapGenerator");
		GameController gc = Make<GameController>("GameController");

		GameObject player = new GameObject("MainPlayer");
		player.layer = 8;
		BoxCollider box = player.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.5f, 0f);
		box.size = new Vector3(0.6f, 1f, 0.6f);
		player.AddComponent<AudioSource>();
		player.AddComponent<MainPlayer>();
		player.transform.position = new Vector3(5f, 0f, 0f);

		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(5f, 10f, -6f);
		cam.transform.rotation = Quaternion.Euler(55f, 0f, 0f);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		cam.AddComponent<AudioListener>();
		cam.AddComponent<GameCamera>();
		cam.AddComponent<CameraFollow>();
		GameObject deathCam = new GameObject("DeathCamera");
		deathCam.AddComponent<Camera>().enabled = false;
		Blanks.Fill(deathCam.AddComponent<DeathCamera>());

		TutorialController tc = Make<TutorialController>("TutorialController");
		tc.hopGUI = Blanks.Child(tc, "HopGUI").AddComponent<TutorialGUI>();
		tc.turnLeftGUI = Blanks.Child(tc, "TurnLeftGUI").AddComponent<TutorialGUI>();
		tc.turnRightGUI = Blanks.Child(tc, "TurnRightGUI").AddComponent<TutorialGUI>();
		tc.shootLeftFlasher = Blanks.Child(tc, "ShootLeftFlasher").AddComponent<UIFlasher>();
		tc.shootUpFlasher = Blanks.Child(tc, "ShootUpFlasher").AddComponent<UIFlasher>();
		tc.shootLeftFlasher.gameObject.AddComponent<UnityEngine.UI.Image>();
		tc.shootUpFlasher.gameObject.AddComponent<UnityEngine.UI.Image>();
		tc.shootLeftFlasher.gameObject.SetActive(false);
		tc.shootUpFlasher.gameObject.SetActive(false);

		Make<HeartScript>("HeartScript");
		GameObject score = new GameObject("ScoreText");
		score.AddComponent<UnityEngine.UI.Text>();
		Blanks.Fill(score.AddComponent<ScoreText>());
		gc.countDown = Make<CountDown>("CountDown");
		gc.countDown.gc = gc;
		gc.countDown.unPauseButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(gc.countDown.Go);
		gc.countDown.gameObject.SetActive(false);
		new GameObject("PauseButton").AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => gc.Pause(true));

		MenuScene.Build(gc);
		StartMenu(gc);
		EffectsScene.Build();
	}

	static void StartMenu(GameController gc) {
		if (gc.startMenu != null) {
			return;
		}
		StartMenuController sm = Make<StartMenuController>("StartMenu");
		Clips(sm.anim, "TitleIn", "TitleOut");
		Clips(sm.everyplayAnim, "everyPlayuiIn", "everyPlayuiOut");
		Clips(sm.socialAnim, "socialUiIn", "socialUiOut");
		sm.dismissButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(sm.Dismiss);
		sm.socialButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(sm.OpenSocialMenu);
		sm.cameraButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(sm.OpenEPMenu);
		sm.heartButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => AdController.Instance().ShowARewardedVideo());
		OpenAppLink link = sm.gameObject.AddComponent<OpenAppLink>();
		sm.facebookButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(link.OpenFBUrl);
		sm.twitterButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(link.OpenTwitterUrl);
		sm.youtubeButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(link.OpenYoutubeUrl);
		gc.startMenu = sm;
	}

	public static void Clips(Animation anim, params string[] names) {
		foreach (string n in names) {
			AnimationClip clip = new AnimationClip();
			clip.length = 0.25f;
			anim.AddClip(clip, n);
		}
	}

	static void BuildEffects(PrefabFactory pf) {
		GameObject lineFader = Host.Prefab("LineFader");
		lineFader.AddComponent<LineRenderer>();
		lineFader.AddComponent<LineFader>();
		pf.lineFaderPrefab = lineFader;
		GameObject lightning = Host.Prefab("LightningEffect");
		lightning.AddComponent<LineRenderer>().positionCount = 12;
		LightningEffect le = lightning.AddComponent<LightningEffect>();
		le.perturbPeriod = 0.05f;
		le.perturbAmount = 0.2f;
		pf.lightningEffectPrefab = lightning;
		pf.glowEffectPrefab = Host.Prefab("GlowEffect");
	}
}
