using UnityEngine;

public class ZombieShockEffect : MonoBehaviour {

	public float ttl = 1.5f;

	public static ZombieShockEffect Create(Transform target) {
		GameObject newObject = PrefabFactory.Instance.CreateZombieShockEffect();
		ZombieShockEffect effect = newObject.GetComponent<ZombieShockEffect>();
		newObject.transform.parent = target;
		newObject.transform.localPosition = Vector3.zero;
		Destroy(newObject, effect.ttl);
		return effect;
	}
}
