using UnityEngine;
using InControl;
using Xunit;

public class EnemyTests {
	MainPlayer p;

	void Start(int character = 0) {
		Host.Reset();
		GameData.hasDoneTutorial = 1;
		GameData.curCharacter = character;
		GameData.Save();
		PlayScene.Build(1);
		Host.Step();
		p = MainPlayer.Instance;
	}

	static Slice Row(int z) {
		return MapGenerator.Instance.SliceAt(z);
	}

	static void Block(int z, params int[] xs) {
		foreach (int x in xs) {
			Row(z).SetWalkability(x, false);
		}
	}

	static void Fire(float seconds) {
		InputManager.ActiveDevice.Action1.Set(1f);
		Host.Run(seconds);
		InputManager.ActiveDevice.Action1.Set(0f);
		Host.Step();
	}

	static void At(Enemy e, float x, float z) {
		Assert.Equal(x, e.transform.position.x, 2);
		Assert.Equal(z, e.transform.position.z, 2);
	}

	static bool Played(AudioClip clip) {
		return Host.Sounds.Exists(s => s.clip == clip);
	}

	// a raptor held on its cell, right of the player who hopped right to (6, 0)
	Raptor HeldRaptorAhead() {
		Program.Hop(Vector2.right);
		Block(0, 7, 9);
		Block(-1, 8);
		Block(1, 8);
		return Raptor.Create(Row(0), 8);
	}

	static Obstacle Wall(Vector3 at, Piercing piercing, ImpactStrength minimum) {
		GameObject go = new GameObject("Wall");
		go.layer = 10;
		go.transform.position = at;
		go.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
		Obstacle o = go.AddComponent<Obstacle>();
		o.piercing = piercing;
		o.breakable = true;
		o.minimumImpact = minimum;
		o.health = 5;
		Row(0).SetWalkability(Mathf.RoundToInt(at.x), false);
		return o;
	}

	[Fact]
	public void RaptorChasesAndBitesDilophosaurusSpits() {
		Start();
		Raptor r = Raptor.Create(Row(0), 2);
		Dilophosaurus d = Dilophosaurus.Create(Row(0), 9);
		Host.Run(0.4f);
		At(r, 3f, 0f);
		Assert.True(r.transform.forward == Vector3.right);
		Host.Run(0.4f);
		Assert.NotNull(Object.FindObjectOfType<EnemyProjectile>());
		Host.Run(2f);
		Assert.True(Played(r.biteHitAudio));
		Assert.True(GameData.playerHealth <= 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BeamAndProjectileHeroesKillRaptorsIntoGibsAndTheRifleIsSpent() {
		Start();
		Raptor r = HeldRaptorAhead();
		Gibs body = r.GetComponentInChildren<Gibs>();
		Fire(1f);
		Assert.True(r == null);
		Assert.True(body.IsGibbing());
		Assert.Null(body.transform.parent);
		Assert.True(Row(0).Claim(8));

		Start(1);
		r = HeldRaptorAhead();
		Fire(1.5f);
		Assert.True(r == null);

		Start(9);
		r = HeldRaptorAhead();
		InstantWeapon rifle = p.GetComponentInChildren<InstantWeapon>();
		Fire(0.5f);
		Assert.True(r == null);
		Assert.Equal(8f, rifle.ammo);
		InputManager.ActiveDevice.Action1.Set(1f);
		Host.Run(3.5f);
		Assert.True(rifle == null);
		Assert.True(p.GetComponentInChildren<Hero>().IsAttacking());
		InputManager.ActiveDevice.Action1.Set(0f);
		Host.Step();
		Assert.False(p.GetComponentInChildren<Hero>().IsAttacking());

		InstantWeapon shotgun = new GameObject("Shotgun").AddComponent<InstantWeapon>();
		shotgun.range = 3f;
		shotgun.ammo = 12;
		shotgun.concurrentShots = 1;
		shotgun.spreadAngle = 60f;
		shotgun.TriggerDown();
		for (int i = 0; i < 12; i++) {
			shotgun.Attack(Vector3.up * 0.5f, Vector3.forward);
		}
		float[] sideways = System.Array.ConvertAll(Object.FindObjectsOfType<LineFader>(), f => f.GetComponent<LineRenderer>().GetPosition(1).x - p.transform.position.x);
		Assert.Contains(sideways, x => x < -0.1f);
		Assert.Contains(sideways, x => x > 0.1f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ChooseDirectionRecordsFailedDirectionsAndTriesTheNext() {
		Start();
		Block(0, 3);
		Block(-1, 2);
		Row(1).SetWalkability(2, true);
		Raptor r = Raptor.Create(Row(0), 2);
		Host.Run(0.5f);
		At(r, 2f, 1f);

		Row(-1).SetWalkability(1, true);
		Gunner g = Gunner.Create(Row(-1), 0);
		Host.Run(0.4f);
		At(g, 1f, -1f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AttackCoolDownGatesBitesAndTutorialEnemiesDoNotAttack() {
		Start();
		Block(0, 3, 7);
		Block(-1, 4, 6);
		Block(1, 4, 6);
		Raptor.Create(Row(0), 4);
		Raptor.Create(Row(0), 6).MakeTutorialEnemy();
		Host.Run(0.6f);
		Assert.Equal(4, GameData.playerHealth);
		Host.Run(1.4f);
		Assert.Equal(4, GameData.playerHealth);
		Host.Run(1.3f);
		Assert.Equal(3, GameData.playerHealth);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GunnerShootsAndGrenadierThrowsAGrenadeThatExplodes() {
		Start();
		Gunner g = Gunner.Create(Row(0), 1);
		Host.Run(1.2f);
		Assert.Equal(4, GameData.playerHealth);
		Object.Destroy(g.gameObject);
		Grenadier n = Grenadier.Create(Row(0), 8);
		Host.Run(1.2f);
		Assert.NotNull(Object.FindObjectOfType<Grenade>());
		Host.Run(1f);
		Assert.True(GameData.playerHealth < 4);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RexComesPastRow65AtMostOncePer15sOneAtATimeAndBitesWithItsJaws() {
		Start();
		MapGenerator map = MapGenerator.Instance;
		while (map.SliceAtIndex(19).Index() < 70) {
			map.UpdateProgress(map.SliceAtIndex(19).Index());
		}
		Assert.Null(Rex.TryCreate(Row(66)));
		Host.Run(15f, 0.5f);
		Assert.Null(Rex.TryCreate(Row(60)));
		Rex rex = Rex.TryCreate(Row(66));
		Assert.NotNull(rex);
		Assert.Null(Rex.TryCreate(Row(67)));

		foreach (Enemy e in Object.FindObjectsOfType<Enemy>()) {
			if (e != rex) {
				Object.Destroy(e.gameObject);
			}
		}
		p.transform.position = new Vector3(5f, 0f, 66f);
		rex.Shift(new Vector3(3f - rex.transform.position.x, 0f, 0f));
		Host.Step();
		Assert.False(rex.damageCollider.enabled);
		Host.Run(2f);
		Assert.Equal(3, GameData.playerHealth);
		Assert.False(rex.damageCollider.enabled);

		Object.Destroy(rex.gameObject);
		Host.Step();
		Assert.Null(Rex.TryCreate(Row(70)));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ZombieLosesArmsThenBursts() {
		Start();
		Zombie z = PrefabFactory.Instance.CreateZombie().GetComponent<Zombie>();
		Assert.False(z.Damage(1, Vector3.zero, Vector3.up, DestructionEffect.Fire));
		Assert.True(z.leftArm.IsGibbing());
		Assert.False(z.rightArm.IsGibbing());
		Assert.False(z.Damage(1, Vector3.zero, Vector3.up, DestructionEffect.Laser));
		Assert.True(z.rightArm.IsGibbing());
		Assert.True(z.Damage(1, Vector3.zero, Vector3.up, DestructionEffect.Electricity));
		Assert.NotNull(Object.FindObjectOfType<ZombieShockEffect>());
		Host.Step();
		Assert.True(z == null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ObstaclesStopOrPassTheBeamByPiercingAndTakeDamageByImpact() {
		Start();
		Raptor r = HeldRaptorAhead();
		Obstacle wall = Wall(new Vector3(7f, 0f, 0f), Piercing.Wood, ImpactStrength.High);
		Fire(1f);
		Assert.Equal(5, wall.health);
		Assert.Equal(2, r.Health());
		wall.piercing = Piercing.None;
		wall.minimumImpact = ImpactStrength.Medium;
		Fire(1f);
		Assert.True(wall.health < 5);
		Assert.True(r == null);
		Obstacle low = Wall(new Vector3(8f, 0f, 0f), Piercing.None, ImpactStrength.Low);
		Fire(1f);
		Assert.True(low.health < 5);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LightningBoltFadesFromStartToEndColourAndArcsToTheNextEnemy() {
		Start();
		Raptor r = HeldRaptorAhead();
		Raptor next = Raptor.Create(Row(1), 8);
		LightningWeapon zap = new GameObject("Zapper").AddComponent<LightningWeapon>();
		zap.range = 4f;
		zap.damage = 1;
		zap.ammo = 2;
		zap.maxArcArea = 1.5f;
		zap.arcDelay = 0.1f;
		zap.tracerDuration = 0.5f;
		zap.tracerStartColor = Color.red;
		zap.tracerEndColor = Color.blue;
		zap.TriggerDown();
		Assert.False(zap.Attack(Vector3.up * 0.5f, Vector3.right));
		LineRenderer bolt = Object.FindObjectOfType<LightningEffect>().GetComponent<LineRenderer>();
		Assert.Equal(Color.red, bolt.startColor);
		Assert.Equal(Color.blue, bolt.endColor);
		Assert.Equal(1, r.Health());
		Host.Run(0.2f);
		Assert.Equal(1, next.Health());
		Assert.True(zap.Attack(Vector3.up * 0.5f, Vector3.right));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MeleeWeaponHitsWhatItsSweepMeetsAndBurnsOut() {
		Start();
		Raptor r = HeldRaptorAhead();
		MeleeWeapon saw = new GameObject("Saw").AddComponent<MeleeWeapon>();
		saw.range = 2f;
		saw.radius = 0.5f;
		saw.damage = 1;
		saw.ammo = 2f;
		saw.attackBurnRate = 1f;
		saw.idleBurnRate = 1f;
		saw.TriggerDown();
		Assert.False(saw.Attack(Vector3.up * 0.5f, Vector3.right));
		Assert.Equal(1, r.Health());
		Assert.True(saw.Advance(1f));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RaptorHopsOntoALogAndRidesIt() {
		Start();
		MapGenerator map = MapGenerator.Instance;
		Slice water = null;
		for (int n = 0; n < 400 && water == null; n++) {
			map.UpdateProgress(map.SliceAtIndex(19).Index());
			if (map.SliceAtIndex(10) is Liquid && map.SliceAtIndex(9) is Jungle) {
				water = map.SliceAtIndex(10);
			}
		}
		foreach (Enemy e in Object.FindObjectsOfType<Enemy>()) {
			Object.Destroy(e.gameObject);
		}
		int k = water.Index();
		p.transform.position = new Vector3(5f, 0f, k + 1);
		Block(k - 2, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
		int x = 0;
		while (!Row(k - 1).Walkable(x)) {
			x++;
		}
		Raptor r = Raptor.Create(Row(k - 1), x);
		for (int i = 0; i < 600 && r.transform.position.z != k; i++) {
			Host.Step();
		}
		Assert.Equal((float)k, r.transform.position.z);
		Assert.NotNull(water.FloaterAt(r.transform.position.x));
		float x0 = r.transform.position.x;
		Host.Run(0.2f);
		Assert.NotEqual(x0, r.transform.position.x);
		Assert.Equal((float)k, r.transform.position.z);
		Assert.Empty(Host.Exceptions);
	}
}
