// Stands in for Unity's AudioSource, AudioClip and AudioListener (state and a record of what was played, no sound); not the real engine.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length = 1f;
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}

	public class PlayedSound {
		public AudioClip clip;
		public Vector3 position;
		public float heard;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, ignoreListenerVolume, playOnAwake = true;
		[NonSerialized] public float time;
		[NonSerialized] bool playing;

		public bool isPlaying => playing;

		void OnEnable() { if (playOnAwake) Play(); }

		public void Play() {
			if (!Ready(clip)) return;
			playing = true; time = 0f;
			Record(this, clip, transform.position, volume);
		}
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			if (Ready(clip)) Record(this, clip, transform.position, volume * volumeScale);
		}
		public void Stop() { playing = false; time = 0f; }
		public void Pause() { playing = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			if (clip != null) Record(null, clip, position, volume);
		}

		bool Ready(AudioClip c) {
			if (c == null) return false;
			if (enabled && gameObject.activeInHierarchy) return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}

		static void Record(AudioSource s, AudioClip c, Vector3 pos, float vol) {
			float heard = s != null && s.ignoreListenerVolume ? vol : vol * AudioListener.volume;
			Host.Sounds.Add(new PlayedSound { clip = c, position = pos, heard = heard });
		}

		internal void Step(float dt) {
			if (!playing) return;
			if (clip == null) { Stop(); return; }
			time += dt * Mathf.Abs(pitch);
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else Stop();
		}
	}
}
