// Stand-in for UnityEngine.MonoBehaviour (not the real Unity engine): script base with coroutines.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine(this, routine);
			Host.routines.Add(c);
			c.Run();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(IEnumerator routine) {
			foreach (var c in Host.routines) if (c.owner == this && c.root == routine) c.done = true;
		}
		public void StopAllCoroutines() {
			foreach (var c in Host.routines) if (c.owner == this) c.done = true;
		}
	}
}
