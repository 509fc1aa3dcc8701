using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class H5Dbg {
	ITestOutputHelper o; public H5Dbg(ITestOutputHelper o) { this.o = o; }
	[Fact] public void Dump() {
		Host.Reset(); GameData.hasDoneTutorial = 1; GameData.gameState = GameState.RUNNING;
		Host.LoadScene(() => { PrefabFactory pf = new GameObject("PF").AddComponent<PrefabFactory>(); WorldPrefabs.Build(pf); EnemyPrefabs.Build(pf); new GameObject("MG").AddComponent<MapGenerator>(); });
		MapGenerator map = MapGenerator.Instance; map.StartMap();
		int cleared = 0;
		for (int p = 0; p < 300; p++) { while (map.UpdateProgress(p) != 0) { Slice s = map.SliceAtIndex(19); string row = ""; for (int x = 0; x < 10; x++) row += s.Death(x) ? (s.Traversability()[x] ? "~" : "w") : !s.Walkable(x) ? "#" : s.Traversability()[x] ? "." : "o"; o.WriteLine(s.Index() + " " + row + " " + s.GetType().Name + " e=" + Object.FindObjectsOfType<Enemy>().Count(e => Mathf.RoundToInt(e.transform.position.z) == s.Index())); } Host.Step(); }
		foreach (var l in Host.Logs.Distinct().Take(20)) o.WriteLine("LOG " + l);
		o.WriteLine("objs " + Object.FindObjectsOfType<Transform>().Length + " exc " + Host.Exceptions.Count);
	}
}
