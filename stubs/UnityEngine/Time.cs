// Stand-in for UnityEngine.Time, Debug, Application, Resources, PlayerPrefs and attributes (not the real Unity engine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) => Host.Logs.Add(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Host.Logs.Add("Warning: " + message);
		public static void LogError(object message) => Host.Logs.Add("Error: " + message);
		public static void LogException(Exception exception) {
			Host.Exceptions.Add(exception);
			Host.Logs.Add("Exception: " + exception.Message);
		}
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform => Host.Platform;
		public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
		public static void LoadLevel(string name) => Host.pendingLevel = name;
	}

	public static class Resources {
		public static Object Load(string path) => Host.resources.TryGetValue(path, out var o) && o != null ? o : null;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		static void Set(string key, object value) { values[key] = value; Save(); }

		public static void Save() {
			if (Host.PrefsFile == null) return;
			File.WriteAllLines(Host.PrefsFile, values.Select(kv => (kv.Value is int ? "i" : "s") + ":" + kv.Key + "=" + Escape(kv.Value.ToString())));
		}
		internal static void Clear() => values.Clear();
		internal static void Load() {
			values.Clear();
			if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile)) return;
			foreach (var line in File.ReadAllLines(Host.PrefsFile)) {
				int eq = line.IndexOf('=');
				if (line.Length < 3 || line[1] != ':' || eq < 0) continue;
				string key = line.Substring(2, eq - 2), v = line.Substring(eq + 1);
				if (line[0] == 'i' && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) values[key] = i;
				else if (line[0] == 's') values[key] = Unescape(v);
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s) => s.Replace("\\\\", "\u0001").Replace("\\n", "\n").Replace("\\r", "\r").Replace("\u0001", "\\");
	}
}
