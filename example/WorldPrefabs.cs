using System.Collections.Generic;
using UnityEngine;

// The map's prefab assets as the editor would hold them: blank placeholders with the game's components and settings.
public static class WorldPrefabs {
	static List<SlicePrefab> slices;
	static Object[] exteriors;

	public static void Build(PrefabFactory pf) {
		slices = new List<SlicePrefab>(pf.slicePrefabs);
		GameObject tree = Host.Prefab("Tree");
		tree.AddComponent<MeshRenderer>();
		Host.Prefab("Canopy", tree.transform).AddComponent<HighQualityModel>();
		exteriors = new Object[] { tree };

		Object rock = Block("Rock", 10, false, Piercing.Metal);
		Object bush = Block("Bush", 10, true, Piercing.Flesh);
		Object log = Block("FallenLog", 10, true, Piercing.Wood);
		Object boulder = Block("Boulder", 10, false, Piercing.Metal);
		Object fence = Block("Fence", 11, false, Piercing.Metal);
		Object crate = Block("Crate", 10, true, Piercing.Wood);

		Jungle jungle = Slice<Jungle>("jungle");
		jungle.obstacles = new Object[] { rock, bush, log };
		jungle.specialObstacles = new Object[] { PoisonPlant(), Rain(true), Rain(false) };
		Slice<Clearing>("clearing").obstacles = new Object[] { rock, bush };
		Slice<Centre>("centre");

		Tutorial tutorial = Slice<Tutorial>("tutorial");
		tutorial.obstacles = new Object[] { rock, bush };
		tutorial.fences = new Object[] { fence, fence, fence, fence, fence };
		tutorial.specialObstacles = new Object[] { crate, crate, crate, crate };
		tutorial.triggers = new Object[(int)TutorialTriggerType.NumTriggerTypes];
		for (int i = 0; i < tutorial.triggers.Length; i++) {
			GameObject t = Trigger("TutorialTrigger" + i, 1f);
			t.AddComponent<TutorialTrigger>().triggerType = (TutorialTriggerType)i;
			tutorial.triggers[i] = t;
		}

		Slice<Water>("water");
		pf.logPrefabs = new Object[] { Log(1), Log(2), Log(3) };

		Object[] herders = new Object[] { Herder("Triceratops", true), Herder("Gallimimus", false) };
		Herd fieldHerd = Slice<Herd>("fieldherd");
		fieldHerd.herderPrefab = new GameObject[] { (GameObject)herders[0], (GameObject)herders[1] };
		fieldHerd.minSpacing = 3f;
		fieldHerd.maxSpacing = 8f;
		Herd jungleHerd = Slice<Herd>("jungleherd");
		jungleHerd.herderPrefab = fieldHerd.herderPrefab;
		jungleHerd.minSpacing = 3f;
		jungleHerd.maxSpacing = 8f;
		jungleHerd.obstacles = new Object[] { bush, log };

		Pen pen = Slice<Pen>("pen");
		pen.fences = new Object[] { fence };
		pen.obstacles = new Object[] { rock, bush, log };
		Field field = Slice<Field>("field");
		field.obstacles = new Object[] { bush, log };
		field.largeObstacles = new Object[] { boulder };
		Ride ride = Slice<Ride>("ride");
		ride.obstacles = new Object[] { bush, crate };
		ride.specialObstacles = new Object[] { Block("MasterHut", 10, false, Piercing.Metal), Block("Hut", 10, false, Piercing.Metal) };

		Road(Slice<Road>("mudroad"), 1f, 2f);
		Road(Slice<Road>("dustroad"), 2f, 4f);
		Road(Slice<Road>("trackroad"), 3f, 5f);
		pf.regularVehiclePrefabs = new Object[] { Car("Jeep", 1.8f), Car("Truck", 2.8f) };

		pf.slicePrefabs = slices.ToArray();
	}

	static T Slice<T>(string id) where T : Slice {
		GameObject g = Host.Prefab(id);
		g.AddComponent<MeshRenderer>();
		T s = g.AddComponent<T>();
		s.colors = new Color[] { new Color(0.45f, 0.7f, 0.3f, 1f), new Color(0.4f, 0.62f, 0.27f, 1f) };
		s.exteriors = exteriors;
		SlicePrefab sp = new SlicePrefab();
		sp.prefab = g;
		sp.id = id;
		slices.Add(sp);
		return s;
	}

	static void Road(Road road, float minSpeed, float maxSpeed) {
		road.minSpeed = minSpeed;
		road.maxSpeed = maxSpeed;
	}

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger) {
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.5f, 0f);
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Block(string name, int layer, bool breakable, Piercing piercing) {
		GameObject g = Host.Prefab(name);
		g.layer = layer;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<AudioSource>();
		Box(g, new Vector3(0.9f, 1f, 0.9f), false);
		Obstacle o = g.AddComponent<Obstacle>();
		o.breakable = breakable;
		o.health = breakable ? 2 : 1;
		o.minimumImpact = ImpactStrength.None;
		o.piercing = piercing;
		return g;
	}

	static GameObject Trigger(string name, float width) {
		GameObject g = Host.Prefab(name);
		Box(g, new Vector3(width, 1f, 0.9f), true).center = new Vector3((width - 1f) * 0.5f, 0.5f, 0f);
		return g;
	}

	static GameObject PoisonPlant() {
		GameObject g = Trigger("PoisonPlant", 0.9f);
		g.layer = 10;
		g.AddComponent<AudioSource>();
		g.AddComponent<PlayerHarmingVolume>().damage = 1;
		Obstacle o = g.AddComponent<Obstacle>();
		o.breakable = true;
		o.health = 1;
		o.piercing = Piercing.Flesh;
		return g;
	}

	static GameObject Rain(bool start) {
		GameObject g = Trigger(start ? "RainStart" : "RainStop", 10f);
		g.AddComponent<RainTrigger>().startRain = start;
		return g;
	}

	static GameObject Log(int length) {
		GameObject g = Host.Prefab("Log" + length);
		g.transform.localScale = new Vector3(length, 0.3f, 0.8f);
		g.AddComponent<MeshRenderer>();
		g.AddComponent<AudioSource>();
		g.AddComponent<Log>();
		return g;
	}

	static GameObject Herder(string name, bool squash) {
		GameObject g = Host.Prefab(name);
		g.AddComponent<AudioSource>();
		g.AddComponent<Animation>();
		Box(g, new Vector3(0.9f, 1f, 0.9f), true);
		g.AddComponent<Herder>().doesSquash = squash;
		return g;
	}

	static GameObject Car(string name, float length) {
		GameObject g = Host.Prefab(name);
		g.AddComponent<AudioSource>();
		Box(g, new Vector3(0.8f, 1f, length), true);
		g.AddComponent<Car>();
		g.AddComponent<PlayerHarmingVolume>().damage = 5;
		return g;
	}
}
