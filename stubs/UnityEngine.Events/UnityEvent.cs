// Stand-in for UnityEngine.Events.UnityEvent (not the real Unity engine): the listeners a scene wires to a button.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[System.Serializable]
	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() {
			foreach (var call in calls.ToArray()) call();
		}
	}

	[System.Serializable]
	public class UnityEvent<T0> {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0) {
			foreach (var call in calls.ToArray()) call(arg0);
		}
	}
}
