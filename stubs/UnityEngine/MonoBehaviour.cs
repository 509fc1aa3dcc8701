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
	}
}
