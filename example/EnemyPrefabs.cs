using UnityEngine;

// The enemy prefabs of the "Play" scene's PrefabFactory, as blank placeholders: bodies, colliders, clips, attachment points, gibs.
public static class EnemyPrefabs {
	public static void Build(PrefabFactory pf) {
		GameObject spit = Host.Prefab("Spit");
		spit.AddComponent<EnemyProjectile>().speed = 6f;
		GameObject bullet = Host.Prefab("Bullet");
		bullet.AddComponent<EnemyProjectile>().speed = 12f;
		pf.grenadePrefab = Grenade();

		Raptor raptor = Body<Raptor>("Raptor", 2, 1f);
		Attack(raptor, 1, 0f, 1.5f, 0.4f, "BiteWarn", "Bite");
		raptor.biteHitAudio = Clip("RaptorBiteHit");
		raptor.biteMissAudio = Clip("RaptorBiteMiss");
		pf.raptorPrefab = raptor.gameObject;

		Dilophosaurus dilo = Body<Dilophosaurus>("Dilophosaurus", 2, 1f);
		Attack(dilo, 1, 1.5f, 4.5f, 0.6f, "SpitWarn", "Spit");
		dilo.secondaryAttackDamage = 1;
		dilo.minSecondaryAttackRange = 0f;
		dilo.maxSecondaryAttackRange = 1.5f;
		dilo.secondaryAttackWarningPeriod = 0.4f;
		dilo.secondaryAttackPose = Anim(dilo, "GrabWarn", 0.1f);
		dilo.secondaryAttackAnimation = Anim(dilo, "Grab", 0.3f);
		dilo.mouthTransform = Host.Prefab("Mouth", dilo.transform).transform;
		dilo.mouthTransform.localPosition = new Vector3(0f, 0.6f, 0.5f);
		dilo.spitProjectile = spit;
		pf.dilophosaurusPrefab = dilo.gameObject;

		pf.rexPrefab = Rex("Rex");
		pf.spinoPrefab = Rex("Spino");

		Zombie zombie = Body<Zombie>("Zombie", 3, 1f);
		zombie.leftArm = Gib(Host.Prefab("LeftArm", zombie.transform));
		zombie.rightArm = Gib(Host.Prefab("RightArm", zombie.transform));
		zombie.headTransform = Host.Prefab("Head", zombie.transform).transform;
		zombie.headTransform.localPosition = Vector3.up;
		pf.zombiePrefab = zombie.gameObject;
		GameObject shock = Host.Prefab("ZombieShock");
		shock.AddComponent<ZombieShockEffect>();
		pf.zombieShockPrefab = shock;

		Gunner gunner = Body<Gunner>("Gunner", 2, 1f);
		Attack(gunner, 1, 1f, 5f, 0.6f, "Aim", "Shoot");
		gunner.muzzleTransform = Host.Prefab("Muzzle", gunner.transform).transform;
		gunner.muzzleTransform.localPosition = new Vector3(0f, 0.6f, 0.5f);
		gunner.bulletProjectile = bullet;
		pf.gunnerPrefab = gunner.gameObject;

		Grenadier grenadier = Body<Grenadier>("Grenadier", 2, 1f);
		Attack(grenadier, 1, 2f, 5f, 0.6f, "Aim", "Throw");
		grenadier.handTransform = Host.Prefab("Hand", grenadier.transform).transform;
		grenadier.handTransform.localPosition = new Vector3(0.3f, 1f, 0.3f);
		pf.grenadierPrefab = grenadier.gameObject;
	}

	static T Body<T>(string name, int health, float size) where T : Enemy {
		GameObject go = Host.Prefab(name);
		go.layer = 9;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, size * 0.5f, 0f);
		box.size = new Vector3(size * 0.8f, size + 0.2f, size * 0.8f);
		go.AddComponent<AudioSource>();
		go.AddComponent<Animation>();
		T enemy = go.AddComponent<T>();
		enemy.health = health;
		Gib(Host.Prefab("Body", go.transform));
		return enemy;
	}

	static Gibs Gib(GameObject go) {
		go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		go.AddComponent<Rigidbody>();
		Gibs gibs = go.AddComponent<Gibs>();
		gibs.startAsleep = true;
		gibs.ttl = 2f;
		return gibs;
	}

	static void Attack(Enemy e, int damage, float min, float max, float warning, string pose, string anim) {
		e.primaryAttackDamage = damage;
		e.minPrimaryAttackRange = min;
		e.maxPrimaryAttackRange = max;
		e.primaryAttackWarningPeriod = warning;
		e.primaryAttackDuration = 0.3f;
		e.primaryAttackPose = Anim(e, pose, 0.1f);
		e.primaryAttackAnimation = Anim(e, anim, 0.3f);
	}

	static string Anim(Component c, string name, float length) {
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		c.GetComponent<Animation>().AddClip(clip, name);
		return name;
	}

	static AudioClip Clip(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static GameObject Rex(string name) {
		Rex rex = Body<Rex>(name, 12, 2f);
		Attack(rex, 2, 0f, 3.5f, 0.8f, "Roar", "Bite");
		rex.minHopPeriod = 1f;
		rex.maxHopPeriod = 1.5f;
		GameObject jaws = Host.Prefab("Jaws", rex.transform);
		BoxCollider jawBox = jaws.AddComponent<BoxCollider>();
		jawBox.isTrigger = true;
		jawBox.center = new Vector3(0f, 0.5f, 1.75f);
		jawBox.size = new Vector3(1f, 1f, 2.5f);
		jaws.AddComponent<PlayerDamagingCollider>().damage = 2;
		rex.damageCollider = jawBox;
		GameObject gibEater = Host.Prefab("GibEater", rex.transform);
		rex.gibEaterCollider = gibEater.AddComponent<BoxCollider>();
		rex.gibEaterCollider.isTrigger = true;
		rex.gibEaterCollider.center = jawBox.center;
		rex.shortAttackAnim = Bite(rex, "ShortBite", 0.1f, 0.4f);
		rex.longAttackAnim = Bite(rex, "LongBite", 0.2f, 0.5f);
		rex.biteHitAudio = Clip("RexRoar");
		return rex.gameObject;
	}

	static string Bite(Rex rex, string name, float from, float to) {
		AnimationClip clip = rex.GetComponent<Animation>().GetClip(Anim(rex, name, to + 0.2f));
		AnimationEvent on = new AnimationEvent();
		on.functionName = "EnableBiting";
		on.time = from;
		clip.AddEvent(on);
		AnimationEvent off = new AnimationEvent();
		off.functionName = "DisableBiting";
		off.time = to;
		clip.AddEvent(off);
		return name;
	}

	static GameObject Grenade() {
		GameObject blast = Host.Prefab("GrenadeExplosion");
		BoxCollider area = blast.AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.size = new Vector3(3f, 10f, 3f);
		blast.AddComponent<Light>();
		PlayerHarmingExplosion explosion = blast.AddComponent<PlayerHarmingExplosion>();
		explosion.duration = 0.4f;
		explosion.directDamage = 2;
		explosion.splashDamage = 1;
		GameObject go = Host.Prefab("Grenade");
		go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		go.AddComponent<Rigidbody>().mass = 8f;
		Grenade grenade = go.AddComponent<Grenade>();
		grenade.ttl = 0.575f;
		grenade.explosionEffect = blast;
		return go;
	}
}
