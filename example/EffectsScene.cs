using UnityEngine;

public static class EffectsScene {
	public static void Build() {
	}
}
