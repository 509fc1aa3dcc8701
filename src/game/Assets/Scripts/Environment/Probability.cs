using UnityEngine;

public static class Probability {

	public static T GetWeightedChoice<T>(T[] choices, int[] weights) {
		int total = 0;
		for (int i = 0; i < weights.Length; i++) {
			total += weights[i];
		}
		int pick = Random.Range(0, total);
		for (int i = 0; i < choices.Length; i++) {
			if (pick < weights[i]) {
				return choices[i];
			}
			pick -= weights[i];
		}
		return choices[choices.Length - 1];
	}
}
