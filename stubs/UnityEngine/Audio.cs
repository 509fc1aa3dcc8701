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
		public AudioSource source;
		public AudioClip clip;
		public Vector3 position;
		public float volume, heard, time;
		public bool oneShot;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, ignoreListenerVolume, playOnAwake = true;
		[NonSerialized] public float time;
		[NonSerialized] bool playing, paused;

		public bool isPlaying => playing;

		void OnEnable() { if (playOnAwake) Play(); }

		public void Play() {
			if (!Ready(clip)) return;
			playing = true; paused = false; time = 0f;
			Record(this, clip, transform.position, volume, false);
		}
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			if (Ready(clip)) Record(this, clip, transform.position, volume * volumeScale, true);
		}
		public void Stop() { playing = paused = false; time = 0f; }
		public void Pause() { if (playing) { playing = false; paused = true; } }
		public void UnPause() { if (paused) { playing = true; paused = false; } }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			if (clip != null) Record(null, clip, position, volume, true);
		}

		bool Ready(AudioClip c) {
			if (c == null) return false;
			if (enabled && gameObject.activeInHierarchy) return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}

		static void Record(AudioSource s, AudioClip c, Vector3 pos, float vol, bool oneShot) {
			float heard = s != null && s.mute ? 0f : s != null && s.ignoreListenerVolume ? vol : vol * AudioListener.volume;
			Host.Sounds.Add(new PlayedSound { source = s, clip = c, position = pos, volume = vol, heard = heard, time = Time.time, oneShot = oneShot });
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
