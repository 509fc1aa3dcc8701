// Stands in for Unity's legacy Animation, AnimationState, AnimationClip and AnimationEvent (clip timing and events, no pose); not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationEvent {
		public float time;
		public string functionName = "", stringParameter = "";
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object {
		public float length;
		public WrapMode wrapMode;
		public AnimationEvent[] events = new AnimationEvent[0];
		public void AddEvent(AnimationEvent evt) {
			var list = new List<AnimationEvent>(events) { evt };
			list.Sort((a, b) => a.time.CompareTo(b.time));
			events = list.ToArray();
		}
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float speed = 1f, time, weight = 1f;
		public WrapMode wrapMode;
		public float length => clip.length;
		public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
	}

	public class Animation : Behaviour, IEnumerable {
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		List<AnimationClip> clips = new List<AnimationClip>();
		List<string> clipNames = new List<string>();
		[NonSerialized] List<AnimationState> states;
		[NonSerialized] List<string> queue = new List<string>();

		List<AnimationState> States() {
			if (states == null) states = new List<AnimationState>();
			for (int i = states.Count; i < clips.Count; i++)
				states.Add(new AnimationState { name = clipNames[i], clip = clips[i], wrapMode = clips[i].wrapMode });
			if (clip != null && !clips.Contains(clip)) { AddClip(clip, clip.name); return States(); }
			return states;
		}

		public void AddClip(AnimationClip clip, string newName) {
			int i = clipNames.IndexOf(newName);
			if (i >= 0) { clips[i] = clip; if (states != null && i < states.Count) states[i].clip = clip; return; }
			clips.Add(clip);
			clipNames.Add(newName);
		}
		public void RemoveClip(string clipName) {
			int i = clipNames.IndexOf(clipName);
			if (i < 0) return;
			States();
			clips.RemoveAt(i); clipNames.RemoveAt(i); states.RemoveAt(i);
		}
		public AnimationClip GetClip(string name) { int i = clipNames.IndexOf(name); return i < 0 ? null : clips[i]; }
		public int GetClipCount() => States().Count;
		public AnimationState this[string name] => States().Find(s => s.name == name);
		public IEnumerator GetEnumerator() => States().ToArray().GetEnumerator();

		public bool isPlaying => States().Exists(s => s.enabled);
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

		public bool Play(PlayMode mode = PlayMode.StopSameLayer) {
			if (clip == null) return false;
			var s = States().Find(x => x.clip == clip);
			return Play(s.name, mode);
		}
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) {
			var s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var o in states) if (o != s) { o.enabled = false; o.time = 0f; }
			queue.Clear();
			s.enabled = true;
			return true;
		}
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) {
			var s = this[animation];
			if (s == null) return null;
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
			else this.queue.Add(animation);
			return s;
		}
		public void Stop() {
			foreach (var s in States()) { s.enabled = false; s.time = 0f; }
			queue.Clear();
		}
		public void Stop(string name) {
			var s = this[name];
			if (s != null) { s.enabled = false; s.time = 0f; }
		}

		void OnEnable() {
			if (playAutomatically && clip != null) Play();
		}

		internal void Step(float dt) {
			foreach (var s in States().ToArray()) if (s.enabled) Advance(s, dt);
			if (queue.Count > 0 && !isPlaying) {
				var rest = queue.GetRange(1, queue.Count - 1);
				Play(queue[0]);
				queue.AddRange(rest);
			}
		}

		void Advance(AnimationState s, float dt) {
			float len = s.length, from = s.time, to = from + dt * s.speed;
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			var due = new List<AnimationEvent>();
			if ((w == WrapMode.Loop || w == WrapMode.PingPong) && len > 0f) {
				for (int n = 0; to >= len && n < 100; n++) { Due(s, from, len, false, due); from = 0f; to -= len; }
				for (int n = 0; to < 0f && n < 100; n++) { Due(s, from, 0f, false, due); from = len; to += len; }
				Due(s, from, to, false, due);
				s.time = to;
			} else {
				bool ended = s.speed >= 0f ? to >= len : to <= 0f;
				Due(s, from, Mathf.Max(0f, Mathf.Min(to, len)), ended, due);
				if (!ended) s.time = to;
				else if (w == WrapMode.ClampForever) s.time = s.speed >= 0f ? len : 0f;
				else { s.enabled = false; s.time = 0f; }
			}
			foreach (var e in due) Fire(e);
		}

		static void Due(AnimationState s, float a, float b, bool includeEnd, List<AnimationEvent> due) {
			foreach (var e in s.clip.events) {
				bool hit = a <= b ? e.time >= a && (e.time < b || includeEnd && e.time <= b) : e.time <= a && (e.time > b || includeEnd && e.time >= b);
				if (hit) due.Add(e);
			}
		}

		void Fire(AnimationEvent e) {
			if (this == null || !gameObject.activeInHierarchy) return;
			object arg = null;
			foreach (var mb in GetComponents<MonoBehaviour>())
				for (var t = mb.GetType(); t != null && arg == null; t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == e.functionName && m.GetParameters().Length == 1) { arg = Argument(m.GetParameters()[0].ParameterType, e); break; }
			if (arg != null) gameObject.SendMessage(e.functionName, arg);
			else gameObject.SendMessage(e.functionName);
		}

		static object Argument(Type t, AnimationEvent e) {
			if (t == typeof(int)) return e.intParameter;
			if (t == typeof(float)) return e.floatParameter;
			if (t == typeof(string)) return e.stringParameter;
			if (t == typeof(AnimationEvent)) return e;
			return e.objectReferenceParameter;
		}
	}
}
