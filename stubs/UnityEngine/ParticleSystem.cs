// Stands in for Unity's ParticleSystem (play state and a count of emitted particles, nothing is simulated or drawn); not the real engine.
using System;

namespace UnityEngine {
	public class ParticleSystem : Component {
		public float emissionRate = 10f;
		[NonSerialized] public int emitted;
		[NonSerialized] bool playing;

		public bool isPlaying => playing;

		public void Play(bool withChildren = true) { foreach (var p in Systems(withChildren)) p.playing = true; }
		public void Stop(bool withChildren = true) { foreach (var p in Systems(withChildren)) p.playing = false; }
		public void Emit(int count) { emitted += count; }
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color) { emitted++; }
		public void Simulate(float t, bool withChildren = true, bool restart = true) {
			foreach (var p in Systems(withChildren)) p.playing = false;
		}

		ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
	}
}
