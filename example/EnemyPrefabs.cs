using UnityEngine;

public static class EnemyPrefabs {
	public static void Build(PrefabFactory pf) {
	}
}
