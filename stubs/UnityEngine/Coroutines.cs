// Stand-in for Unity's coroutine types (not the real Unity engine): Coroutine, WaitForSeconds, CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner; frame = Time.frameCount;
			stack.Push(routine);
		}

		bool Ready() => wait switch {
			WaitForSeconds _ => Time.time + 1e-4f >= until,
			Coroutine c => c.done,
			_ => true
		};

		internal void Run() {
			while (!done) {
				if (owner == null || !owner.gameObject.activeInHierarchy) { done = true; return; }
				if (!Ready()) return;
				var e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogException(x); done = true; return; }
				wait = null;
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				var y = e.Current;
				if (y is IEnumerator n) { stack.Push(n); continue; }
				wait = y;
				if (y is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}
	}
}
