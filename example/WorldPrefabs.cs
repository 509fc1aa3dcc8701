using UnityEngine;

public static class WorldPrefabs {
	public static void Build(PrefabFactory pf) {
	}
}
