/*
 * Builds a log floater from one of three prefabs chosen by length and places it on a slice's
 * surface.
 */
using UnityEngine;

public class Log : Floater
{
	
	public static Log Create(Slice slice, float speed, int length, Floater nextFloater)
	{
		
		GameObject logGO;
		// Length is clamped to 1..3 and selects prefab index length minus one; for example, 5
		// becomes 3 and uses prefab 2.
		int usedLength = Mathf.Max(Mathf.Min(length, 3), 1);
		switch (usedLength) {
		case(1):
			logGO = PrefabFactory.Instance.CreateLog(0);
			break;
		case(2):
			logGO = PrefabFactory.Instance.CreateLog(1);
			break;
		default:
			logGO = PrefabFactory.Instance.CreateLog(2);
			break;
		}

		Log log = logGO.GetComponent<Log>();
		log.nextFloater = nextFloater;
		log.speed = speed;
		log.length = usedLength;
		log.downSpeed = 2f;
		log.upSpeed = 1f;
		// Turns 0 or 180 degrees about the vertical axis, so the log faces either way at random.
		log.transform.Rotate(0, Random.Range(0, 2) * 180, 0);
		log.transform.position += Vector3.up * slice.SurfaceHeight();
		// Depth comes from the slice index, so each slice's floaters sit at their own z.
		log.transform.position += Vector3.forward * slice.Index();
		log.SetFloatHeights(0.1f);
		return log;
		
	}
	
}
