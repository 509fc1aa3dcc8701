using UnityEngine;
using System.Collections.Generic;

public class Pickup : MonoBehaviour {

	List<Magnet> magnets = new List<Magnet>();

	public void AddMagnet(Magnet magnet) {
		if (!magnets.Contains(magnet)) {
			magnets.Add(magnet);
		}
	}

	public void RemoveMagnet(Magnet magnet) {
		magnets.Remove(magnet);
	}

	void Update () {
		magnets.RemoveAll(m => m == null);
		foreach (Magnet m in magnets) {
			float speed = m.AttractSpeed(transform.position);
			transform.position = Vector3.MoveTowards(transform.position, m.transform.position, speed * Time.deltaTime);
		}
	}
}
