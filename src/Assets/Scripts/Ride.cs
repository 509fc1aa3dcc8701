using UnityEngine;

public class Ride : Slice {

	public static bool inField = false;

	private const string rideID = "ride";

	static Ride create(int index) {
		GameObject path = PrefabFactory.Instance.CreateSlice(rideID);
		Ride ride = path.GetComponent<Ride>();
		ride.index = index;
		ride.transform.position += Vector3.forward * index;
		ride.Color();
		ride.makeExterior(false, true, true, true);
		return ride;
	}

	public static Slice CreateBlank(int index, bool[] previousTraversability) {
		Ride ride = create(index);
		ride.SetFullyTraversable();
		return ride;
	}

	public static Slice CreateHut(int index, bool[] previousTraversability, bool master) {
		inField = true;
		Ride ride = create(index);
		ride.SetTraversability(previousTraversability);
		int width = master ? 3 : 2;
		int start = Random.Range(0, ride.traversability.Length - width + 1);
		for (int tries = 0; tries < ride.traversability.Length && !ride.hutFits(start, width); tries++) {
			start = (start + 1) % (ride.traversability.Length - width + 1);
		}
		if (ride.hutFits(start, width)) {
			ride.createSpecialObstacle(start + width / 2, master ? 0 : 1, 0, false, false);
			for (int i = start; i < start + width; i++) {
				ride.SetWalkability(i, false);
			}
		}
		ride.makeInterior(Random.Range(0, 3), false, false);
		ride.ComputeTraversability();
		return ride;
	}

	bool hutFits(int start, int width) {
		for (int i = start; i < start + width; i++) {
			if (traversability[i]) {
				return false;
			}
		}
		return true;
	}
}
