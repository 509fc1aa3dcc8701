using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldTests {
	static bool[] full = { true, true, true, true, true, true, true, true, true, true };

	static MapGenerator Scene(int hasDoneTutorial = 1) {
		Host.Reset();
		GameData.hasDoneTutorial = hasDoneTutorial;
		GameData.gameState = GameState.RUNNING;
		Host.LoadScene(() => {
			PrefabFactory pf = new GameObject("PrefabFactory").AddComponent<PrefabFactory>();
			WorldPrefabs.Build(pf);
			EnemyPrefabs.Build(pf);
			new GameObject("MapGenerator").AddComponent<MapGenerator>();
		});
		return MapGenerator.Instance;
	}

	static bool Reachable(Slice prev, Slice s) {
		for (int x = 0; x < 10; x++) {
			if (!(prev is Liquid || prev.Traversability()[x])) {
				continue;
			}
			for (int dir = -1; dir <= 1; dir += 2) {
				for (int y = x; y >= 0 && y < 10 && s.Walkable(y); y += dir) {
					if (s.Traversability()[y]) {
						return true;
					}
				}
			}
		}
		return false;
	}

	[Fact]
	public void MapScrollsThroughEveryZoneKeepingAPath() {
		MapGenerator map = Scene();
		map.StartMap();
		Assert.IsType<Clearing>(map.SliceAtIndex(0));
		HashSet<string> kinds = new HashSet<string>();
		for (int progress = 0; progress < 500; progress++) {
			while (map.UpdateProgress(progress) != 0) {
				Slice prev = map.SliceAtIndex(18), s = map.SliceAtIndex(19);
				Assert.Equal(prev.Index() + 1, s.Index());
				Assert.Equal(s.Index(), (int)s.transform.position.z);
				kinds.Add(s.GetType().Name);
				if (!(s is Liquid)) {
					Assert.True(Reachable(prev, s), "no path into row " + s.Index());
				}
			}
			Host.Step();
		}
		Assert.Equal(509, map.SliceAtIndex(19).Index());
		foreach (string k in new[] { "Jungle", "Water", "Herd", "Pen", "Field", "Ride", "Road" }) {
			Assert.Contains(k, kinds);
		}
		foreach (Enemy e in Object.FindObjectsOfType<Enemy>()) {
			Assert.True(e.transform.position.z >= map.SliceAtIndex(0).Index() - 0.5f);
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PlantsNeverCutANarrowPath() {
		Scene();
		for (int i = 0; i < 40; i++) {
			Slice gate = Pen.CreateEntrance(2 * i, full);
			Slice plants = Jungle.CreatePlants(2 * i + 1, gate.Traversability());
			Assert.True(Reachable(gate, plants), "row " + plants.Index());
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FirstRunIsTheTutorial() {
		MapGenerator map = Scene(0);
		map.StartMap();
		Assert.Equal(1, GameData.hasDoneTutorial);
		Slice row1 = map.SliceAt(1);
		Assert.IsType<Tutorial>(row1);
		Assert.True(row1.Traversability()[5] && row1.Walkable(5));
		Assert.False(row1.Walkable(4));
		Assert.False(row1.Walkable(6));
		for (int progress = 0; progress < 20; progress++) {
			map.UpdateProgress(progress);
			Host.Step();
		}
		Assert.Contains(Object.FindObjectsOfType<Slice>(), s => s is Jungle);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StreamFloatersDriftAtItsSpeed() {
		Scene();
		Water water = (Water)Water.Create(3, full);
		Host.Step();
		Assert.True(water.Death(0) && water.Death(9));
		Floater log = null;
		foreach (Floater f in Object.FindObjectsOfType<Floater>()) {
			if (f.transform.position.x > 2f && f.transform.position.x < 7f) {
				log = f;
			}
		}
		Assert.NotNull(log);
		Assert.Equal(3f, log.transform.position.z);
		float x = log.transform.position.x;
		Host.Run(0.5f);
		Assert.InRange(log.transform.position.x - x - water.Speed() * 0.5f, -0.02f, 0.02f);
		Assert.Same(log, water.FloaterAt(log.transform.position.x));
		Assert.Same(log, water.FloaterAt(log.PositionAt(0).x + water.Speed(), 1f));
		Assert.Equal(log.Length() - 1, log.IndexAt(log.PositionAt(log.Length() - 1).x));
		Assert.Equal(Mathf.Sign(water.Speed()), Mathf.Sign(water.Force().x));
		bool[] rightOnly = { false, false, false, false, false, false, false, false, false, true };
		for (int i = 0; i < 8; i++) {
			Assert.Contains(true, Water.Create(10 + i, rightOnly).Traversability());
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnimatedFloaterCarriesWhatStandsOnIt() {
		Scene();
		Slice row = Centre.CreateBlank(5, full);
		GameObject platform = new GameObject("Platform");
		platform.AddComponent<AudioSource>();
		AnimatedFloater floater = platform.AddComponent<AnimatedFloater>();
		platform.transform.position = new Vector3(3f, 0f, 5f);
		Host.Step();
		Raptor raptor = Raptor.Create(row, 3);
		floater.BindEnemy(raptor);
		platform.transform.position += Vector3.right;
		Host.Step();
		Assert.Equal(4f, raptor.transform.position.x, 3);
		Assert.Equal(30f, floater.Velocity().x, 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HerdersKillEnemiesAndBreakObstacles() {
		Scene();
		Herd.SetDirection(true);
		Slice row = Herd.CreateJungle(4, full, true);
		List<int> blocked = new List<int>();
		int free = -1;
		for (int x = 0; x < 10; x++) {
			if (!row.Walkable(x)) {
				blocked.Add(x);
			} else {
				free = x;
			}
		}
		Assert.NotEmpty(blocked);
		Raptor raptor = Raptor.Create(row, free);
		Host.Run(15f);
		Assert.True(raptor == null);
		foreach (int x in blocked) {
			Assert.True(row.Walkable(x));
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CarsCrossTheRoadAndKillEnemies() {
		Scene();
		Slice road = Road.CreateDustRoad(6, full);
		Raptor raptor = Raptor.Create(road, 5);
		Host.Step();
		Car[] cars = Object.FindObjectsOfType<Car>();
		Assert.NotEmpty(cars);
		Car car = System.Array.Find(cars, c => c.transform.position.x > 0f && c.transform.position.x < 10f);
		float speed = car.Speed();
		Assert.InRange(Mathf.Abs(speed), 2f, 4f);
		float x = car.transform.position.x;
		Host.Step();
		Assert.InRange(car.transform.position.x - x - speed / 30f, -0.001f, 0.001f);
		Assert.All(cars, c => Assert.Equal(speed, c.Speed()));
		Assert.All(cars, c => Assert.NotNull(c.GetComponent<PlayerHarmingVolume>()));
		Host.Run(20f);
		Assert.True(raptor == null);
		Object.Destroy(road.gameObject);
		Host.Step();
		Assert.Empty(Object.FindObjectsOfType<Car>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ObstaclesBlockUntilBroken() {
		Scene();
		Slice field = Field.CreateFilled(2, new bool[] { false, false, false, false, false, true, false, false, false, false }, false);
		Assert.True(field.Traversability()[5] && field.Walkable(5));
		Obstacle bush = System.Array.Find(field.GetComponentsInChildren<Obstacle>(), o => o.breakable && o.transform.position.x >= 0f && o.transform.position.x <= 9f);
		Assert.NotNull(bush);
		int x = Mathf.RoundToInt(bush.transform.position.x);
		Assert.False(field.Walkable(x));
		bush.Hit(999, ImpactStrength.All);
		Host.Step();
		Assert.True(bush == null);
		Assert.True(field.Walkable(x));
		Slice gate = Pen.CreateEntrance(3, field.Traversability());
		Obstacle fence = System.Array.Find(gate.GetComponentsInChildren<Obstacle>(), o => o.transform.position.x >= 0f && o.transform.position.x <= 9f);
		fence.Hit(999, ImpactStrength.All);
		Host.Step();
		Assert.False(gate.Walkable(Mathf.RoundToInt(fence.transform.position.x)));
		Assert.Empty(Host.Exceptions);
	}
}
