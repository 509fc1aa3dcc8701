/*
 * Builds jungle slices of the track, each placed at a z position equal to its index, in blank,
 * start, end and populated forms. CreatePlants uses static counters shared across calls to space
 * out roads, poison plants and dinosaurs. The rainy flag chosen in CreateStart selects mud or dust
 * roads and weights the dinosaur choice.
 */
using UnityEngine;

public class Jungle : Slice {

	public static Slice CreateBlank(int index, bool[] previousTraversability) {
		GameObject path = PrefabFactory.Instance.CreateSlice("jungle");
		Jungle jungle = path.GetComponent<Jungle>();
		jungle.index = index;
		jungle.transform.position += Vector3.forward * index;
		jungle.Color();
		jungle.makeExterior(false, true, true, true);
		jungle.SetFullyTraversable();
		return jungle;
	}

	public static Slice CreateStart(int index, bool[] previousTraversability) {
		Ride.inField = false;
		GameObject path = PrefabFactory.Instance.CreateSlice("jungle");
		Jungle jungle = path.GetComponent<Jungle>();
		jungle.index = index;
		jungle.transform.position += Vector3.forward * index;
		jungle.Color();
		jungle.makeExterior(false, true, true, true);
		// Half of all starts are rainy. The flag is static, so it holds for later slices until the
		// next start changes it.
		if (Random.Range(0, 2) == 0) {
			jungle.createSpecialObstacle(0, 1, 0, false, true);
			rainy = true;
		} else {
			rainy = false;
		}
		jungle.SetFullyTraversable();
		return jungle;
	}

	public static Slice CreateEnd(int index, bool[] previousTraversability) {
		GameObject path = PrefabFactory.Instance.CreateSlice("jungle");
		Jungle jungle = path.GetComponent<Jungle>();
		jungle.index = index;
		jungle.transform.position += Vector3.forward * index;
		jungle.Color();
		jungle.makeExterior(false, true, true, true);
		jungle.createSpecialObstacle(0, 2, 0, false, true);
		jungle.SetFullyTraversable();
		return jungle;
	}

	/// <summary>
	/// Count slices since each feature was last placed; each counter is reset here when its feature
	/// is placed.
	/// </summary>
	private static int spacesSincePoisonPlant = 0;
	private const int minPoisonPlantSpacing = 2;

	private static int spacesSinceRoad = 0;
	public static bool rainy = false;
	private const int minRoadSpacing = 6;
	private const float roadProbability = 0.15f;
	
	private static int spacesSinceDino = 0;
	private const int minDinoSpacing = 2;

	public static Slice CreatePlants(int index, bool[] previousTraversability) {
		// After six or more slices without a road, each call has a 15 percent chance of returning
		// a road slice instead of jungle.
		if (spacesSinceRoad >= minRoadSpacing && Random.Range(0f, 1f) < roadProbability) {
			spacesSinceRoad = 0;
			if (rainy) {
				return Road.CreateMudRoad(index, previousTraversability);
			} else {
				return Road.CreateDustRoad(index, previousTraversability);
			}
		} else {
			spacesSinceRoad += 1;
		}

		GameObject path = PrefabFactory.Instance.CreateSlice("jungle");
		Jungle jungle = path.GetComponent<Jungle>();
		jungle.index = index;
		jungle.transform.position += Vector3.forward * index;
		jungle.Color();
		jungle.makeExterior(false, true, true, true);
		jungle.makeInterior(Random.Range(0, 4), false, false);

		int freeIndex = jungle.GetFreeIndex();

		// A due poison plant takes priority over a dinosaur, and both need a free index.
		if (spacesSincePoisonPlant >= minPoisonPlantSpacing && freeIndex != -1) {
			jungle.createSpecialObstacle(freeIndex, 0, Random.Range(0, 4), false, true);
			spacesSincePoisonPlant = 0;
			spacesSinceDino += 1;
		} else {
			// Dinosaurs need a gap of four slices before index 50 and two after that.
			if (spacesSinceDino >= (index < 50 ? 4 : minDinoSpacing) && freeIndex != -1) {
				// Rainy runs always spawn a Dilophosaurus; dry runs spawn one a third of the time
				// and a Raptor otherwise.
				if (rainy || Random.Range(0, 3) == 0) {
					Dilophosaurus.Create(jungle, freeIndex);
				} else {
					Raptor.Create(jungle, freeIndex);
				}
				spacesSinceDino = 0;
			} else {
				spacesSinceDino += 1;
			}
			spacesSincePoisonPlant += 1;
		}

		// Traversability is computed after the plant or dinosaur is placed and before
		// Rex.TryCreate sees the slice.
		jungle.ComputeTraversability();

		Rex.TryCreate(jungle);

		return jungle;
	}

}
