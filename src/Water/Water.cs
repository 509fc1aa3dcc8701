/*
 * Builds a water slice whose flow direction and speed depend on the previous slice and on static
 * state shared across calls (lastDir, lastSpeed, numSameDir). Direction is forced by which half of
 * the row holds the open columns; otherwise it flips after maxSameDir repeats or is picked at
 * random. When the direction repeats, speed is pushed at least minSpeedDiff away from the last
 * speed if that stays in range. It then rewrites traversability and records the state for the next
 * call.
 */
using UnityEngine;

public class Water : Liquid {

	private const float minSpeedDiff = 0.45f;
	private static bool lastDir = false;
	private static float lastSpeed = 0;

	private const float minSpeed = 1f;
	private const float maxSpeed = 2f;
	private const int maxSameDir = 2;
	
	public static int numSameDir = 0;
	
	public static Slice Create(int index, bool[] previousTraversability) {
		GameObject slice = PrefabFactory.Instance.CreateSlice("water");
		
		Water water = slice.GetComponent<Water>();

		water.CopyTraversability(previousTraversability);
		
		water.index = index;
		water.speed = Random.Range(minSpeed, maxSpeed);
		water.direction = lastDir;
		
		int left = water.traversability.Length - 1;
		int right = 0;
		
		for (int i = 0; i < water.traversability.Length; i++) {
			if (water.traversability[i]) {
				left = Mathf.Min(left, i);
				right = Mathf.Max(right, i);
			}
		}
		
		// For example, with 10 columns open at 6 to 8, left is 6, which is not below 5, so
		// direction is false.
		if (left >= water.traversability.Length / 2) {
			water.direction = false;
		}
		else if (right < water.traversability.Length / 2) {
			water.direction = true;
		}
		else if (numSameDir >= maxSameDir) {
			water.direction = !lastDir;
			numSameDir = 0;
		}
		else {
			water.direction = Random.Range(0, 2) == 0 ? true : false;
		}
		
		if (water.direction == lastDir) {
			float speedDiff = Mathf.Abs(water.speed - lastSpeed);
			if (speedDiff < minSpeedDiff) {
				if (lastSpeed + minSpeedDiff < maxSpeed) {
					water.speed = lastSpeed + minSpeedDiff;
				}
				else if (lastSpeed - minSpeedDiff >= minSpeed) {
					water.speed = lastSpeed - minSpeedDiff;
				}
			}
		}
		
		water.transform.position += Vector3.forward * index;
		
		// Closes the first open column met in the scan direction and opens every column after it;
		// earlier closed columns stay closed.
		if (water.direction) {
			bool cleared = false;
			for (int i = 0; i < water.traversability.Length; i++) {
				if(water.traversability[i] && !cleared) {
					cleared = true;
					water.traversability[i] = false;
				}
				else if (cleared) {
					water.traversability[i] = true;
				}
			}
		}
		else {
			bool cleared = false;
			for (int i = water.traversability.Length - 1; i >= 0; i--) {
				if(water.traversability[i] && !cleared) {
					cleared = true;
					water.traversability[i] = false;
				}
				else if (cleared) {
					water.traversability[i] = true;
				}
			}
		}

		lastSpeed = water.speed;
		
		if (lastDir == water.direction) {
			numSameDir++;
		}
		else {
			numSameDir = 0;
		}
		lastDir = water.direction;
		
		return water;
	}

	protected override Floater MakeNewFloater(float speed, int length, Floater lastFloater) {
		return Log.Create(this, speed, length, lastFloater);
	}
}
