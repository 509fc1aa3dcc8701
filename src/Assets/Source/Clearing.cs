/*
 * Builds a clearing slice and sets Ride.inField to false. Row 0 opens only the middle cell, and
 * negative rows open all but three edge cells. Positive rows copy the previous row's
 * traversability and then recompute it. Every nonzero row gets an interior.
 */
using UnityEngine;

public class Clearing: Slice {
	public static Slice CreateClearing(int index, bool[] previousTraversability)
	{
		Ride.inField = false;
		GameObject floorObj = PrefabFactory.Instance.CreateSlice("clearing");
		Clearing floor = floorObj.GetComponent<Clearing>();
		floor.index = index;
		floor.transform.position += Vector3.forward * index;
		floor.Color();
		if(index == 0){
			floor.traversability[floor.traversability.Length/2] = true;
		}else{
			if(index < 0){
				for(int i = 3; i < floor.walkability.Length-3; i++){
					floor.traversability[i] = true;
				}
			}else{
				floor.SetTraversability(previousTraversability);
			}
			floor.makeInterior(UnityEngine.Random.Range(1, 3), false, false);
		}
		floor.makeExterior(false, true, true, true);
		if(index > 0){
			floor.ComputeTraversability();
		}
		return floor;
	}
}
