// Stand-in for UnityEngine.Events.UnityEvent (not the real Unity engine): the listeners a scene wires to a button.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	[System.Serializable]
	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() {
			foreach (var call in calls.ToArray()) call();
		}
	}
}
