using UnityEngine;
using System.Collections.Generic;

public class Slice : MonoBehaviour {

	public Object[] fences;
	public Object[] obstacles;
	public Object[] largeObstacles;
	public Object[] specialObstacles;
	public Object[] exteriors;
	public UnityEngine.Color[] colors;

	protected int index;
	protected bool[] traversability = new bool[10];
	protected bool[] walkability = new bool[] { true, true, true, true, true, true, true, true, true, true };
	protected bool[] death = new bool[10];

	private bool[] taken = new bool[10];
	private bool[] claims = new bool[10];
	private List<Enemy> enemies = new List<Enemy>();
	private Slice previous;
	private static Slice last;

	void Awake () {
		previous = last;
		last = this;
	}

	public int Index () {
		return index;
	}

	public float SurfaceHeight () {
		return transform.position.y;
	}

	public bool Walkable (int x) {
		return x >= 0 && x < walkability.Length && walkability[x];
	}

	public bool Death (int x) {
		return x >= 0 && x < death.Length && death[x];
	}

	public virtual Vector3 Force () {
		return Vector3.zero;
	}

	public virtual Floater FloaterAt (float x, float atTime = 0f) {
		return null;
	}

	protected void Color () {
		Renderer r = GetComponent<Renderer>();
		if (r != null && colors.Length > 0) {
			r.material.color = colors[Mathf.Abs(index) % colors.Length];
		}
	}

	public bool[] Traversability () {
		return traversability;
	}

	protected void CopyTraversability (bool[] previousTraversability) {
		for (int i = 0; i < traversability.Length; i++) {
			traversability[i] = i < previousTraversability.Length && previousTraversability[i];
		}
	}

	protected void SetTraversability (bool[] previousTraversability) {
		List<int> open = new List<int>();
		for (int i = 0; i < traversability.Length; i++) {
			traversability[i] = false;
			if (i < previousTraversability.Length && previousTraversability[i]) {
				open.Add(i);
			}
		}
		if (open.Count > 0) {
			traversability[open[Random.Range(0, open.Count)]] = true;
		}
	}

	protected void SetFullyTraversable () {
		for (int i = 0; i < traversability.Length; i++) {
			traversability[i] = true;
		}
	}

	protected void ComputeTraversability () {
		bool[] from = previous != null && previous.index == index - 1 ? previous.traversability : traversability;
		List<int> open = new List<int>();
		bool[] reached = new bool[traversability.Length];
		bool any = false;
		for (int i = 0; i < reached.Length; i++) {
			if (from[i]) {
				open.Add(i);
			}
		}
		if (open.Count == 0) {
			for (int i = 0; i < reached.Length; i++) {
				open.Add(i);
			}
		}
		foreach (int i in open) {
			reached[i] = walkability[i];
			any |= reached[i];
		}
		if (!any) {
			int x = open[Random.Range(0, open.Count)];
			clearCell(x);
			reached[x] = true;
		}
		for (int pass = 0; pass < 2; pass++) {
			for (int i = 1; i < reached.Length; i++) {
				reached[i] |= reached[i - 1] && walkability[i];
			}
			for (int i = reached.Length - 2; i >= 0; i--) {
				reached[i] |= reached[i + 1] && walkability[i];
			}
		}
		traversability = reached;
	}

	void clearCell (int x) {
		foreach (Obstacle o in GetComponentsInChildren<Obstacle>()) {
			if (Mathf.RoundToInt(o.transform.position.x) == x) {
				Destroy(o.gameObject);
			}
		}
		walkability[x] = true;
	}

	public void SetWalkability (int x, bool walkable) {
		if (x >= 0 && x < walkability.Length) {
			walkability[x] = walkable;
		}
	}

	protected int GetFreeIndex () {
		List<int> free = new List<int>();
		for (int i = 0; i < walkability.Length; i++) {
			if (walkability[i] && !taken[i] && !claims[i]) {
				free.Add(i);
			}
		}
		return free.Count > 0 ? free[Random.Range(0, free.Count)] : -1;
	}

	public bool Claim (int x) {
		if (claims[x]) {
			return false;
		}
		claims[x] = true;
		return true;
	}

	public void Unclaim (int x) {
		claims[x] = false;
	}

	public void AddEnemy (Enemy enemy) {
		enemies.Add(enemy);
	}

	public void RemoveEnemy (Enemy enemy) {
		enemies.Remove(enemy);
	}

	protected Enemy AddZombie (int x) {
		return Zombie.Create(this, x);
	}

	protected void makeExterior (bool sparse, bool left, bool right, bool turn) {
		if (exteriors.Length == 0) {
			return;
		}
		for (int x = -5; x < 15; x++) {
			if ((x < 0 && !left) || (x >= 0 && x < 10) || (x >= 10 && !right) || (sparse && Random.Range(0, 2) == 0)) {
				continue;
			}
			place(exteriors[Random.Range(0, exteriors.Length)], x, turn ? Random.Range(0, 4) : 0);
		}
	}

	protected void makeInterior (int count, bool large, bool breakable) {
		List<int> free = new List<int>();
		for (int i = 0; i < walkability.Length; i++) {
			if (!traversability[i] && walkability[i] && !taken[i] && !claims[i]) {
				free.Add(i);
			}
		}
		for (int n = 0; n < count && free.Count > 0 && obstacles.Length > 0; n++) {
			int x = free[Random.Range(0, free.Count)];
			free.Remove(x);
			Object[] pool = large && largeObstacles.Length > 0 && Random.Range(0, 2) == 0 ? largeObstacles : obstacles;
			Obstacle o = block(pool[Random.Range(0, pool.Length)], x, Random.Range(0, 4), false);
			if (breakable && o != null) {
				o.breakable = true;
			}
		}
	}

	protected void createFenceObstacle (int x, int fenceIndex, int quarterTurns) {
		block(fences[fenceIndex], x, quarterTurns, false);
	}

	protected void createSpecialObstacle (int x, int specialIndex, int quarterTurns, bool breakable, bool walkable) {
		Obstacle o = block(specialObstacles[specialIndex], x, quarterTurns, walkable);
		if (breakable && o != null) {
			o.breakable = true;
		}
	}

	protected void createObstacle (int x, int obstacleIndex, int quarterTurns, int health) {
		Obstacle o = block(obstacles[obstacleIndex], x, quarterTurns, false);
		if (health >= 0 && o != null) {
			o.health = health;
		}
	}

	Obstacle block (Object prefab, int x, int quarterTurns, bool walkable) {
		GameObject obj = place(prefab, x, quarterTurns);
		if (x >= 0 && x < walkability.Length) {
			taken[x] = true;
			walkability[x] &= walkable;
		}
		return obj.GetComponent<Obstacle>();
	}

	GameObject place (Object prefab, int x, int quarterTurns) {
		GameObject obj = Instantiate(prefab) as GameObject;
		obj.transform.position = new Vector3(x, SurfaceHeight(), index);
		obj.transform.Rotate(0f, quarterTurns * 90f, 0f);
		obj.transform.parent = transform;
		return obj;
	}

	protected virtual void OnDestroy () {
		foreach (Enemy e in enemies.ToArray()) {
			if (e != null) {
				Destroy(e.gameObject);
			}
		}
		enemies.Clear();
	}
}
