// Stand-in for UnityEngine.GameObject (not the real Unity engine): components, active state, layer, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool active = true, asset, keep;
		[NonSerialized] Transform tr;
		public int layer;

		public GameObject(string name) : this(name, typeof(Transform)) { }
		public GameObject(string name, params Type[] components) : this(name, components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform)) {
			foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, Type transformType) {
			this.name = name;
			Host.objects.Add(this);
			tr = (Transform)Make(transformType);
			Attach(tr);
		}
		internal void Attach(Component c) {
			c.go = this;
			comps.Add(c);
			Host.comps.Add(c);
		}

		public Transform transform => tr;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);
		internal bool IsAsset => tr.root.gameObject.asset;

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Host.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
			var c = (Component)Make(type);
			Defaults(c, 0);
			Attach(c);
			Host.Sync(c);
			return c;
		}
		Component ReplaceTransform(Type type) {
			if (type.IsInstanceOfType(tr)) return tr;
			var n = (Transform)Make(type);
			n.go = this; n.lp = tr.lp; n.lr = tr.lr; n.ls = tr.ls; n.parentT = tr.parentT; n.children = tr.children;
			if (n.parentT != null) n.parentT.children[n.parentT.children.IndexOf(tr)] = n;
			foreach (var ch in n.children) ch.parentT = n;
			comps[0] = n;
			Host.comps[Host.comps.IndexOf(tr)] = n;
			tr.destroyed = true;
			tr = n;
			return n;
		}

		public T GetComponent<T>() => comps.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list, bool inactive) {
			if (!inactive && !g.activeInHierarchy) return;
			list.AddRange(g.GetComponents<T>());
			foreach (var ch in g.tr.children) Collect(ch.gameObject, list, inactive);
		}
		public T GetComponentInParent<T>() {
			for (var t = tr; t != null; t = t.parentT) {
				if (!t.gameObject.activeInHierarchy) continue;
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!Receive(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) {
			bool any = false;
			foreach (var g in GetComponentsInChildren<Transform>()) any |= g.gameObject.Receive(methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		bool Receive(string methodName, object value) {
			if (!activeInHierarchy) return false;
			bool any = false;
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Host.Call(c, methodName, value, value != null);
			return any;
		}

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy && !g.IsAsset);
	}
}
