// Stands in for Unity's Physics queries, RaycastHit, LayerMask and ForceMode (plain boxes; collision messages carry no Collision); not the real engine.
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode { Force = 0, VelocityChange = 2 }

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static Dictionary<long, (Collider a, Collider b, bool trigger)> contacts = new Dictionary<long, (Collider, Collider, bool)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Raycast(origin, direction, out _, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Nearest(Cast(origin, direction, maxDistance, 0f, layerMask), out hitInfo);
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Cast(origin, direction, maxDistance, 0f, layerMask).ToArray();
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) {
			Vector3 d = end - start;
			return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
		}
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Cast(origin, direction, maxDistance, radius, layerMask).ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			var found = new List<Collider>();
			foreach (var c in Live(layerMask)) {
				var b = new Box(c);
				float d2 = 0f;
				for (int i = 0; i < 3; i++) {
					float o = Dot(position - b.c, b.ax[i]), out_ = Mathf.Abs(o) - b.h[i];
					if (out_ > 0f) d2 += out_ * out_;
				}
				if (d2 <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}

		static bool Nearest(List<RaycastHit> hits, out RaycastHit hit) {
			hit = default;
			bool any = false;
			foreach (var h in hits) if (!any || h.distance < hit.distance) { hit = h; any = true; }
			return any;
		}

		static List<Collider> Live(int mask) {
			var list = new List<Collider>();
			foreach (var c in Object.FindObjectsOfType<Collider>())
				if (c.enabled && (mask & (1 << c.gameObject.layer)) != 0) list.Add(c);
			return list;
		}

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, float radius, int mask) {
			var hits = new List<RaycastHit>();
			float len = direction.magnitude;
			if (len < 1e-6f) return hits;
			Vector3 d = direction / len;
			foreach (var c in Live(mask)) {
				var b = new Box(c);
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity, sign = 0f;
				int face = 0;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					float o = Dot(origin - b.c, b.ax[i]), dd = Dot(d, b.ax[i]), h = b.h[i] + radius;
					if (Mathf.Abs(dd) < 1e-7f) { miss = Mathf.Abs(o) > h; continue; }
					float t1 = (-h - o) / dd, t2 = (h - o) / dd, s = -1f;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; s = 1f; }
					if (t1 > tmin) { tmin = t1; face = i; sign = s; }
					if (t2 < tmax) tmax = t2;
					miss = tmin > tmax;
				}
				if (miss || tmax < 0f || tmin > maxDistance) continue;
				if (tmin < 0f) {
					if (radius > 0f) hits.Add(new RaycastHit { collider = c });
					continue;
				}
				Vector3 n = b.ax[face] * sign;
				hits.Add(new RaycastHit { collider = c, distance = tmin, point = origin + d * tmin - n * radius });
			}
			return hits;
		}

		static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		class Box {
			public Vector3 c, min, max;
			public Vector3[] ax;
			public float[] h;
			public Collider col;
			public Rigidbody rb;
			public Box(Collider k, Rigidbody body = null) {
				col = k; rb = body;
				Transform t = k.transform;
				Vector3 s = t.lossyScale;
				c = t.TransformPoint(k.center);
				Quaternion r = t.rotation;
				ax = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
				h = new[] { Mathf.Abs(k.size.x * s.x) / 2f, Mathf.Abs(k.size.y * s.y) / 2f, Mathf.Abs(k.size.z * s.z) / 2f };
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++) e += new Vector3(Mathf.Abs(ax[i].x), Mathf.Abs(ax[i].y), Mathf.Abs(ax[i].z)) * h[i];
				min = c - e; max = c + e;
			}
			public bool Overlaps(Box o) => min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}

		internal static void Reset() {
			contacts.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		internal static void Step(float dt) {
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);
			var boxes = new List<Box>();
			foreach (var c in Object.FindObjectsOfType<Collider>()) {
				var rb = c.enabled ? c.attachedRigidbody : null;
				if (c.enabled && (rb == null || rb.detectCollisions)) boxes.Add(new Box(c, rb));
			}
			boxes.Sort((p, q) => p.min.x.CompareTo(q.min.x));
			var now = new Dictionary<long, (Collider a, Collider b, bool trigger)>();
			for (int i = 0; i < boxes.Count; i++) {
				Box p = boxes[i];
				for (int j = i + 1; j < boxes.Count && boxes[j].min.x <= p.max.x; j++) {
					Box q = boxes[j];
					if (p.col.gameObject == q.col.gameObject || !p.Overlaps(q)) continue;
					Rigidbody ra = p.rb, rb = q.rb;
					bool trigger = p.col.isTrigger || q.col.isTrigger;
					if (ra != null && ra == rb || !trigger && !Dynamic(ra) && !Dynamic(rb)) continue;
					var (a, b) = p.col.id < q.col.id ? (p.col, q.col) : (q.col, p.col);
					now[((long)a.id << 32) | (uint)b.id] = (a, b, trigger);
				}
			}
			var old = contacts;
			contacts = now;
			foreach (var kv in old)
				if (!now.ContainsKey(kv.Key)) Contact(kv.Value, kv.Value.trigger ? "OnTriggerExit" : "OnCollisionExit");
			foreach (var kv in now)
				if (!old.ContainsKey(kv.Key)) Contact(kv.Value, kv.Value.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
		}

		static bool Dynamic(Rigidbody r) => r != null && !r.isKinematic;

		static void Contact((Collider a, Collider b, bool trigger) p, string message) {
			Send(p.a, p.b, message, p.trigger);
			Send(p.b, p.a, message, p.trigger);
		}

		static void Send(Collider to, Collider other, string message, bool trigger) {
			if (to == null) return;
			object arg = trigger ? other : null;
			GameObject go = to.gameObject, rbo = to.attachedRigidbody == null ? null : to.attachedRigidbody.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (rbo != null && rbo != go && to != null) rbo.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
