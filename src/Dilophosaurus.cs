using UnityEngine;

public class Dilophosaurus : NuclearMonster
{
	public static Dilophosaurus Create(Slice slice, int x)
	{
		GameObject dilophosaurusObject = PrefabFactory.Instance.CreateDilophosaurus();
		Dilophosaurus dilophosaurus = dilophosaurusObject.GetComponent<Dilophosaurus>();

		dilophosaurus.transform.position = new Vector3(x, slice.SurfaceHeight(), slice.Index());
		dilophosaurus.groundPosition = dilophosaurus.transform.position;
		dilophosaurus.groundTarget = dilophosaurus.groundPosition;
		dilophosaurus.slice = slice;
		dilophosaurus.targetSlice = slice;

		slice.AddEnemy(dilophosaurus);
		slice.Claim(x);
		dilophosaurus.curClaim = x;

		return dilophosaurus;
	}
}
