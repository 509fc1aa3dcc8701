/*
 * Pools line-renderer raindrops around this object and spawns them at a rate that ramps toward a
 * target. Static StartRaining and StopRaining set that target on the registered instance. Update
 * advances the rate and spawns whole drops from an accumulator, raycasting each to the ground for
 * its end point and splash. It also fades active drops and returns faded ones to the inactive
 * pool, which is destroyed once rain has fully stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class RainEffect : MonoBehaviour {
	
	public Vector3 range;
	public float dropsPerSecond;
	public float dropTTL;
	public Color dropColor;
	public Color splashColor;
	public GameObject dropPrefab;
	public LayerMask splashCollidesWith;

	protected class Raindrop {
		public GameObject go;
		public LineRenderer lr;
		public float alpha;

		public Raindrop(GameObject prefab) {
			go = Instantiate(prefab);
			lr = go.GetComponent<LineRenderer>();
			lr.SetVertexCount(2);
		}
	}

	List<Raindrop> activeDrops;
	List<Raindrop> inactiveDrops;

	float dps;
	float dpsTarget;
	bool isRaining = false;
	float makeDrops;
	float dropFadeRate;
	Color clearColor;

	const float dpsChangeRate = 50.0f;

	static RainEffect instance;
	public static void StartRaining() {
		instance.dps = 0.0f;
		instance.dpsTarget = instance.dropsPerSecond;
	}
	public static void StopRaining() {
		instance.dpsTarget = 0.0f;
	}

	void Start() {
		if(GameData.platform == Platform.AMAZON_TV) {
			// The halvings compound: on Amazon TV in low quality mode the rate becomes a quarter.
			dropsPerSecond /= 2.0f;
		}

		if(GameData.lowQualityMode == 1) {
			dropsPerSecond /= 2.0f;
		}

		instance = this;

		activeDrops = new List<Raindrop>();
		inactiveDrops = new List<Raindrop>();

		// Alpha falls from 1 to 0 over dropTTL seconds; for example, dropTTL 0.5 gives 2 per
		// second.
		dropFadeRate = 1.0f / dropTTL;
		clearColor = new Color(dropColor.r, dropColor.g, dropColor.b, 0.0f);

		StopRaining();
		GetComponent<AudioSource>().volume = 0.0f;
	}
	
	void Update () {

		if(GameData.gameState == GameState.PAUSED) {
			return;
		}

		// Ramps at 50 drops per second each second going up and three times faster going down; a
		// target of 100 takes two seconds to reach.
		dps = Mathf.MoveTowards(dps, dpsTarget, (dpsTarget == 0.0f ? dpsChangeRate * 3.0f : dpsChangeRate) * Time.deltaTime);
		// Fractions carry over: at 30 drops per second and 0.05 s a frame, 1.5 accumulates, one
		// drop spawns and 0.5 remains.
		makeDrops += dps * Time.deltaTime;

		if(dps != dpsTarget) {
			GetComponent<AudioSource>().volume = dps / dropsPerSecond;
		}

		if(dps == 0.0f && dpsTarget == 0.0f) {
			foreach(Raindrop r in inactiveDrops) {
				Destroy (r.go);
			}
			inactiveDrops.Clear();
		}

		List< Raindrop > toRemove = new List< Raindrop >();
		foreach(Raindrop d in activeDrops) {
			d.alpha -= dropFadeRate * Time.deltaTime;
			if(d.alpha <= 0.0f) {
				d.go.SetActive(false);
				toRemove.Add(d);
			} else {
				Color transitCol = Color.Lerp(dropColor, clearColor, 1.0f - d.alpha);
				d.lr.SetColors( transitCol, transitCol );
			}
		}

		foreach(Raindrop d in toRemove) {
			activeDrops.Remove(d);
			inactiveDrops.Add(d);
		}

		for(int i = (int)makeDrops; i > 0; i--) {
			Raindrop r = null;
			if(inactiveDrops.Count > 0) {
				r = inactiveDrops[0];
				inactiveDrops.Remove(r);
			} else {
				r = new Raindrop(dropPrefab);
			}

			Vector3 start = transform.position + new Vector3(	Random.Range(-range.x, range.x),
			                                         			Random.Range(-range.y, range.y),
			                                         			Random.Range(-range.z, range.z)) + Vector3.up * 20.0f;
			Vector3 end = start + Vector3.down * 15.0f;
			float estimated = 25.0f;

			// The end defaults to 15 below the start; the nearest hit within 25 replaces it.
			RaycastHit[] hits = Physics.RaycastAll(start, Vector3.down, 25.0f, splashCollidesWith);

			for(int j = 0; j < hits.Length; j++) {
				if(hits[j].distance < estimated) {
					estimated = hits[j].distance;
					end = hits[j].point;
				}
			}

			r.go.SetActive(true);
			r.lr.SetColors(dropColor, dropColor);
			r.lr.SetPosition(0, start);
			r.lr.SetPosition(1, end);

			Vector3 direction = 0.5f * Vector3.right + Vector3.up;
			for(int j = 0; j < 6; j++) {
				GetComponent<ParticleSystem>().Emit(end, Quaternion.Euler(0.0f, j * 1.0f/6.0f * 360.0f, 0.0f) * direction, 0.1f, 0.7f, splashColor);
			}

			r.alpha = 1.0f;
			makeDrops--;

			activeDrops.Add(r);
		}
	}
}
