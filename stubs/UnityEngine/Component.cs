// Stand-in for UnityEngine.Component and Behaviour (not the real Unity engine): a part of a GameObject.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, onEnabled, started;
		internal virtual bool IsOn => true;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal override bool IsOn => isEnabled;
		public bool enabled {
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; Host.Sync(this); }
		}
		public bool isActiveAndEnabled => onEnabled;
	}
}
