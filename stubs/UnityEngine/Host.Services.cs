// Stands in for the engine's own per-frame work in Unity's player loop (physics, animation, audio time); host side, not the real engine.
using System.Collections.Generic;

namespace UnityEngine {
	public static partial class Host {
		public static List<PlayedSound> Sounds = new List<PlayedSound>();

		static partial void ResetServices() {
			Sounds.Clear();
			Physics.Reset();
			AudioListener.volume = 1f;
			RenderTexture.active = null;
		}

		static partial void StepServices(float dt) {
			Physics.Step(dt);
			foreach (var a in Object.FindObjectsOfType<Animation>()) if (a.enabled && a) a.Step(dt);
			foreach (var s in Object.FindObjectsOfType<AudioSource>()) s.Step(dt);
		}
	}
}
