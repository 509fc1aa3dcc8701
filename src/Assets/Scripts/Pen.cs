using UnityEngine;

public class Pen : Slice {

	private const string penID = "pen";

	static Pen create(int index) {
		GameObject path = PrefabFactory.Instance.CreateSlice(penID);
		Pen pen = path.GetComponent<Pen>();
		pen.index = index;
		pen.transform.position += Vector3.forward * index;
		pen.Color();
		pen.makeExterior(false, true, true, true);
		return pen;
	}

	public static Slice CreateBlank(int index, bool[] previousTraversability) {
		Pen pen = create(index);
		pen.SetFullyTraversable();
		return pen;
	}

	public static Slice CreateEntrance(int index, bool[] previousTraversability) {
		return createFence(index, previousTraversability);
	}

	public static Slice CreateExit(int index, bool[] previousTraversability) {
		return createFence(index, previousTraversability);
	}

	static Slice createFence(int index, bool[] previousTraversability) {
		Pen pen = create(index);
		pen.SetTraversability(previousTraversability);
		for (int i = 0; i < pen.traversability.Length; i++) {
			if (!pen.traversability[i]) {
				pen.createFenceObstacle(i, 0, 0);
			}
		}
		pen.ComputeTraversability();
		return pen;
	}

	public static Slice CreateInteriorBlank(int index, bool[] previousTraversability) {
		Pen pen = create(index);
		pen.ComputeTraversability();
		return pen;
	}

	public static Slice CreateInterior(int index, bool[] previousTraversability) {
		Pen pen = create(index);
		pen.SetTraversability(previousTraversability);
		pen.makeInterior(Random.Range(1, 4), false, false);
		int freeIndex = pen.GetFreeIndex();
		if (freeIndex != -1 && Random.Range(0, 3) == 0) {
			pen.AddZombie(freeIndex);
		}
		pen.ComputeTraversability();
		return pen;
	}
}
