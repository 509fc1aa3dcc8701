using UnityEngine;

public class Field : Slice {

	public static int lastRaptor = 0;
	private const int minRaptorSpacing = 4;

	private const string fieldID = "field";

	static Field create(int index) {
		GameObject path = PrefabFactory.Instance.CreateSlice(fieldID);
		Field field = path.GetComponent<Field>();
		field.index = index;
		field.transform.position += Vector3.forward * index;
		field.Color();
		field.makeExterior(false, true, true, true);
		return field;
	}

	public static Slice CreateBlank(int index, bool[] previousTraversability) {
		Field field = create(index);
		field.SetFullyTraversable();
		return field;
	}

	public static Slice CreateFilled(int index, bool[] previousTraversability, bool largeObjects) {
		Field field = create(index);
		field.SetTraversability(previousTraversability);
		field.makeInterior(Random.Range(1, 5), largeObjects, false);
		lastRaptor += 1;
		int freeIndex = field.GetFreeIndex();
		if (lastRaptor >= minRaptorSpacing && freeIndex != -1) {
			Raptor.Create(field, freeIndex);
			lastRaptor = 0;
		}
		field.ComputeTraversability();
		return field;
	}
}
