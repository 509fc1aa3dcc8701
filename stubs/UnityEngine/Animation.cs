// Stands in for Unity's legacy Animation, AnimationState, AnimationClip and AnimationEvent (clip timing and events, no pose, no wrap modes); not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationEvent {
		public float time;
		public string functionName = "";
	}

	public class AnimationClip : Object {
		public float length;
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
		public float speed = 1f, time;
		public float length => clip.length;
	}

	public class Animation : Behaviour, IEnumerable {
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationClip> clips = new List<AnimationClip>();
		List<string> clipNames = new List<string>();
		[NonSerialized] List<AnimationState> states;
		[NonSerialized] List<string> queue = new List<string>();

		List<AnimationState> States() {
			if (states == null) states = new List<AnimationState>();
			for (int i = states.Count; i < clips.Count; i++)
				states.Add(new AnimationState { name = clipNames[i], clip = clips[i] });
			if (clip != null && !clips.Contains(clip)) { AddClip(clip, clip.name); return States(); }
			return states;
		}

		public void AddClip(AnimationClip clip, string newName) {
			int i = clipNames.IndexOf(newName);
			if (i >= 0) { clips[i] = clip; if (states != null && i < states.Count) states[i].clip = clip; return; }
			clips.Add(clip);
			clipNames.Add(newName);
		}
		public AnimationClip GetClip(string name) { int i = clipNames.IndexOf(name); return i < 0 ? null : clips[i]; }
		public AnimationState this[string name] => States().Find(s => s.name == name);
		public IEnumerator GetEnumerator() => States().ToArray().GetEnumerator();

		public bool isPlaying => States().Exists(s => s.enabled);
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

		public bool Play() {
			if (clip == null) return false;
			var s = States().Find(x => x.clip == clip);
			return Play(s.name);
		}
		public bool Play(string animation) {
			var s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var o in states) if (o != s) { o.enabled = false; o.time = 0f; }
			queue.Clear();
			s.enabled = true;
			return true;
		}
		public AnimationState PlayQueued(string animation) {
			var s = this[animation];
			if (s == null) return null;
			if (!isPlaying) Play(animation);
			else queue.Add(animation);
			return s;
		}
		public void Stop() {
			foreach (var s in States()) { s.enabled = false; s.time = 0f; }
			queue.Clear();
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
			var due = new List<AnimationEvent>();
			bool ended = s.speed >= 0f ? to >= len : to <= 0f;
			Due(s, from, Mathf.Max(0f, Mathf.Min(to, len)), ended, due);
			if (!ended) s.time = to;
			else { s.enabled = false; s.time = 0f; }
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
			gameObject.SendMessage(e.functionName);
		}
	}
}
