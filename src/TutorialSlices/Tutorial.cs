/*
 * Builds fixed tutorial slices, one static factory per layout, each shifted forward by its index.
 * Every factory runs the same sequence: create the prefab through PrefabFactory, set index, move
 * the transform, call Color, then place fences, special obstacles, zombies and trigger prefabs on
 * columns derived from three constants. It then marks the open columns in traversability; most
 * factories call makeInterior, and all finish with makeExterior(false, true, true, true). Only
 * CreateBlank, CreateSparse and CreateSparseZombies read the previous slice's traversability; the
 * other layouts do not.
 */
using UnityEngine;

public class Tutorial : Slice {

	/// <summary>
	/// Read by fixed index, 1 through 5, in the factories below, so reordering the inspector array
	/// changes which trigger each layout spawns.
	/// </summary>
	public UnityEngine.Object[] triggers;

	/// <summary>
	/// Column indices: secondPathX sits one left of centerPathX and firstPathX two right of it, so
	/// centerPathX + 1 is 6 and secondPathX - 1 is 3. Changing one constant shifts every layout
	/// built from it.
	/// </summary>
	private const int firstPathX = 7;
	private const int centerPathX = 5;
	private const int secondPathX = 4;

	/// <summary>
	/// Equal bounds make Random.Range(minObstacles, maxObstacles + 1) always 10, because the int
	/// form excludes the upper bound.
	/// </summary>
	private const int minObstacles = 10;
	private const int maxObstacles = 10;

	/// <summary>
	/// Prefab id every factory passes to PrefabFactory.CreateSlice.
	/// </summary>
	private const string tutID = "tutorial";


	/// <summary>
	/// Starts from the previous traversability and forces columns 3, 4 and 5 open. Only then does
	/// it call ComputeTraversability, so the forced columns are included; no interior is added.
	/// </summary>
	public static Slice CreateBlank(int index, bool[] previousTraversability) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		tCol.SetTraversability(previousTraversability);
		tCol.traversability[secondPathX] = true;
		tCol.traversability[centerPathX] = true;
		tCol.traversability[secondPathX - 1] = true;
		tCol.ComputeTraversability();
		
		tCol.makeExterior(false, true, true, true);

		return tCol;
	}

	/// <summary>
	/// Centre-column corridor whose edges depend on index; for an index below -2 nothing is placed
	/// or marked before makeInterior.
	/// </summary>
	public static Slice CreateCenterPath(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		
		// An index above 0 gets fences on columns 4 and 6, while -1 and -2 mark those columns open
		// instead. Index 0 falls to the last branch and gets a special obstacle on column 4.
		// Column 5 is marked open in all three cases.
		if (index >= -2) {
			if (index > 0) {
				tCol.createFenceObstacle(secondPathX, 0, 1);
				tCol.createFenceObstacle(centerPathX + 1, 0, 1);
			}
			else if (index == -1 || index == -2) {
				tCol.traversability[secondPathX] = true;
				tCol.traversability[centerPathX + 1] = true;
			}
			else {
				tCol.createSpecialObstacle(secondPathX, 0, 0, false, false);
			}
			tCol.traversability[centerPathX] = true;
		}
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}

	/// <summary>
	/// Fences columns 0 to 3 and 5 up to walkability.Length - 1, leaving column 4 the only one
	/// marked open, and puts triggers[5] there; no interior is generated.
	/// </summary>
	public static Slice CreateSecondPathExit(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();

		for (int i = 0; i < centerPathX - 2; i++) {
			tCol.createFenceObstacle(i, 0, 0);
		}

		tCol.createFenceObstacle(secondPathX - 1, 1, 0);
		tCol.createFenceObstacle(centerPathX, 4, 0);
		tCol.traversability[secondPathX] = true;
		
		for (int i = centerPathX; i < tCol.walkability.Length; i++) {
			tCol.createFenceObstacle(i, 0, 0);
		}
		
		// The world position is set before parenting, and assigning the parent keeps it; the
		// trigger is then destroyed along with the slice.
		GameObject trigger = Instantiate(tCol.triggers[5]) as GameObject;
		trigger.transform.position = new Vector3(secondPathX, tCol.SurfaceHeight(), index);
		trigger.transform.parent = tCol.transform;

		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}

	/// <summary>
	/// Column 4 corridor between fences on columns 3 and 5.
	/// </summary>
	public static Slice CreateSecondPath(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();

		tCol.createFenceObstacle(secondPathX - 1, 0, 1);
		tCol.createFenceObstacle(centerPathX, 0, 1);
		tCol.traversability[secondPathX] = true;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Column 4 corridor between fences on 3 and 5, with extra fences on 6 and 7; the loop runs x =
	/// 7, then 6.
	/// </summary>
	public static Slice CreateSecondPathBlockage(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		
		tCol.createFenceObstacle(centerPathX + 1, 4, 0);
		
		for (int x = (centerPathX + 2); x > centerPathX; x--) {
			tCol.createFenceObstacle(x, 0, 0);
		}
		
		tCol.createFenceObstacle(secondPathX - 1, 2, 0);
		
		tCol.createFenceObstacle(centerPathX, 0, 1);

		tCol.traversability[secondPathX] = true;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);

		return tCol;
	}

	/// <summary>
	/// Column 4 corridor plus a zombie on column 7 between special obstacles on 6 and 8, with
	/// column 7 also marked open. AddZombie can return null, in which case the tutorial setup is
	/// skipped.
	/// </summary>
	public static Slice CreateSecondPathZombie(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		
		tCol.createSpecialObstacle(centerPathX + 1, 3, 0, false, false);
		Enemy zombie = tCol.AddZombie(centerPathX + 2);
		if (zombie != null) {
			zombie.MakeTutorialEnemy();
		}
		tCol.createSpecialObstacle(centerPathX + 3, 3, 0, false, false);
		
		tCol.createFenceObstacle(secondPathX - 1, 0, 1);
		tCol.createFenceObstacle(centerPathX, 0, 1);
		
		tCol.traversability[centerPathX + 2] = true;
		tCol.traversability[secondPathX] = true;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}

	/// <summary>
	/// Fences columns 6 to 8 and leaves column 5 marked open beside a fence on 4.
	/// </summary>
	public static Slice CreateFirstKinkPre(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();

		for (int i = firstPathX - 1; i <= firstPathX; i++) {
			tCol.createFenceObstacle(i, 0, 0);
		}
		
		tCol.createFenceObstacle(firstPathX + 1, 3, 0);
		
		tCol.createFenceObstacle(firstPathX - 1, 1, 0);
		tCol.createFenceObstacle(centerPathX - 1, 0, 1);
		
		tCol.traversability[centerPathX] = true;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Opens columns 5 to 7 together between fences on 4 and 8, and puts triggers[1] on column 5.
	/// </summary>
	public static Slice CreateFirstKink(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();

		tCol.createFenceObstacle(centerPathX - 1, 0, 1);
		tCol.createFenceObstacle(firstPathX + 1, 0, 1);
		
		for (int i = centerPathX; i <= firstPathX; i++) {
			tCol.traversability[i] = true;
		}
		
		GameObject trigger = Instantiate(tCol.triggers[1]) as GameObject;
		trigger.transform.position = new Vector3(centerPathX, tCol.SurfaceHeight(), index);
		trigger.transform.parent = tCol.transform;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Puts a fence on 8 with column 7 open, fences on 5 and 6, column 5 also marked open, and
	/// triggers[2] on column 7. The loop from centerPathX to below firstPathX - 1 covers column 5
	/// only.
	/// </summary>
	public static Slice CreateFirstKinkPost(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();

		tCol.createFenceObstacle(firstPathX + 1, 0, 1);
		tCol.traversability[firstPathX] = true;

		tCol.createFenceObstacle(firstPathX - 1, 2, 0);
		
		for (int i = centerPathX; i < firstPathX - 1; i++) {
			tCol.createFenceObstacle(i, 0, 0);
		}
		
		tCol.createFenceObstacle(firstPathX - 1, 1, 0);

		
		tCol.traversability[centerPathX] = true;
		
		GameObject trigger = Instantiate(tCol.triggers[2]) as GameObject;
		trigger.transform.position = new Vector3(firstPathX, tCol.SurfaceHeight(), index);
		trigger.transform.parent = tCol.transform;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}

	/// <summary>
	/// Leaves column 7 open beside a fence on 8 and fences columns 3 to 6, with column 4 marked
	/// open. It adds a special obstacle on 2 and triggers[2] on column 7.
	/// </summary>
	public static Slice CreateSecondKinkPre(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		
		tCol.createFenceObstacle(firstPathX + 1, 0, 1);
		tCol.traversability[firstPathX] = true;
		
		tCol.createFenceObstacle(firstPathX - 1, 4, 0);
		
		for (int i = secondPathX; i < firstPathX; i++) {
			tCol.createFenceObstacle(i, 0, 0);
		}
		
		tCol.createFenceObstacle(secondPathX - 1, 2, 0);

		tCol.traversability[secondPathX] = true;
		
		tCol.createSpecialObstacle(centerPathX - 3, 2, 0, false, false);
		
		// Descends from column 2 to 0, placing three plain obstacles.
		for (int i = (centerPathX - 3); i >= centerPathX - 5; i--) {
			tCol.createObstacle(i, 0, 0, -1);
		}
		
		GameObject trigger = Instantiate(tCol.triggers[2]) as GameObject;
		trigger.transform.position = new Vector3(firstPathX, tCol.SurfaceHeight(), index);
		trigger.transform.parent = tCol.transform;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Opens columns 4 to 7 beside a fence on 8, and puts triggers[4] on column 5 and triggers[3]
	/// on column 7. Column 2 gets a zombie and is marked open, with a special obstacle on 3 and an
	/// obstacle on 1.
	/// </summary>
	public static Slice CreateSecondKink(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		
		tCol.createFenceObstacle(firstPathX + 1, 0, 1);
		
		for (int i = secondPathX; i <= firstPathX; i++) {
			tCol.traversability[i] = true;
		}
		
		GameObject trigger = Instantiate(tCol.triggers[4]) as GameObject;
		trigger.transform.position = new Vector3(centerPathX, tCol.SurfaceHeight(), index);
		trigger.transform.parent = tCol.transform;
		
		tCol.createSpecialObstacle(secondPathX - 1, 2, 0, false, false);
		Enemy zombie2 = tCol.AddZombie(centerPathX - 3);
		if (zombie2 != null) {
			zombie2.MakeTutorialEnemy();
		}
		
		tCol.traversability[centerPathX - 3] = true;
		
		tCol.createObstacle(centerPathX - 4, 0, 0, -1);
		
		GameObject trigger2 = Instantiate(tCol.triggers[3]) as GameObject;
		trigger2.transform.position = new Vector3(firstPathX, tCol.SurfaceHeight(), index);
		trigger2.transform.parent = tCol.transform;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Places fences on 8, 6, 5 and 3 and special obstacles on 7 and 2, leaving column 4 the only
	/// one marked open.
	/// </summary>
	public static Slice CreateSecondKinkPost(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		
		tCol.createFenceObstacle(firstPathX + 1, 4, 0);
		
		for (int i = firstPathX - 1; i < firstPathX; i++) {
			tCol.createFenceObstacle(i, 0, 0);
		}
		
		tCol.createSpecialObstacle(firstPathX, 2, 0, false, false);
		
		tCol.createFenceObstacle(centerPathX, 2, 0);
		tCol.createFenceObstacle(secondPathX - 1, 0, 1);
		
		tCol.traversability[secondPathX] = true;
		tCol.createSpecialObstacle(centerPathX - 3, 3, 0, false, false);
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Column 7 corridor between fences on 6 and 8.
	/// </summary>
	public static Slice CreateFirstPath(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();

		tCol.createFenceObstacle(firstPathX - 1, 0, 1);
		tCol.createFenceObstacle(firstPathX + 1, 0, 1);
		
		tCol.traversability[firstPathX] = true;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Same corridor as CreateFirstPath, with triggers[2] added on column 7.
	/// </summary>
	public static Slice CreateFirstPathPistol(int index) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();

		tCol.createFenceObstacle(firstPathX - 1, 0, 1);
		tCol.createFenceObstacle(firstPathX + 1, 0, 1);

		GameObject trigger = Instantiate(tCol.triggers[2]) as GameObject;
		trigger.transform.position = new Vector3(firstPathX, tCol.SurfaceHeight(), index);
		trigger.transform.parent = tCol.transform;
		
		tCol.traversability[firstPathX] = true;
		
		tCol.makeInterior(Random.Range(minObstacles, maxObstacles + 1), false, false);
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
	
	/// <summary>
	/// Carries the previous traversability forward and adds just two interior obstacles before
	/// calling ComputeTraversability.
	/// </summary>
	public static Slice CreateSparse(int index, bool[] previousTraversability) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		tCol.SetTraversability(previousTraversability);
		tCol.makeInterior(2, false, false);
		tCol.ComputeTraversability();

		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}

	/// <summary>
	/// Adds one zombie on a random column from 0 to walkability.Length - 1, since the int upper
	/// bound is excluded. It is not made a tutorial enemy, and no interior is added.
	/// </summary>
	public static Slice CreateSparseZombies(int index, bool[] previousTraversability) {
		GameObject slice = PrefabFactory.Instance.CreateSlice(Tutorial.tutID);
		
		Tutorial tCol = slice.GetComponent<Tutorial>();
		tCol.index = index;
		tCol.transform.position += Vector3.forward * index;
		tCol.Color();
		tCol.SetTraversability(previousTraversability);
		tCol.AddZombie(Random.Range(0, tCol.walkability.Length));
		tCol.ComputeTraversability();
		
		tCol.makeExterior(false, true, true, true);
		
		return tCol;
	}
}
