/*
 * Builds a blank centre slice placed index units forward, coloured, walled and fully traversable,
 * ignoring previousTraversability.
 */
using UnityEngine;

public class Centre : Slice {
	
	public static Slice CreateBlank(int index, bool[] previousTraversability)
	{
		GameObject floorObj = PrefabFactory.Instance.CreateSlice("centre");
		Centre cent = floorObj.GetComponent<Centre>();
		cent.index = index;
		cent.transform.position += Vector3.forward * index;
		cent.Color();
		cent.makeExterior(false, true, true, true);
		cent.SetFullyTraversable();
		return cent;
	}
	
}
