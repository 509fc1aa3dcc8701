// Host frame driver standing in for the Unity player loop (not Unity API, not the real engine): used by example/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static partial class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object obj, float at)> doomed = new List<(Object, float)>();
		internal static bool loading;
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

		public static string PrefsFile;
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static List<string> OpenedUrls = new List<string>();
		public static List<Exception> Exceptions = new List<Exception>();
		public static List<string> Logs = new List<string>();

		static partial void ResetServices();
		static partial void StepServices(float dt);
		static partial void ResetSdks();
		static partial void BeginFrameSdks();

		public static void Reset() {
			foreach (var g in objects) g.destroyed = true;
			foreach (var c in comps) c.destroyed = true;
			objects.Clear(); comps.Clear(); routines.Clear(); doomed.Clear();
			levels.Clear(); resources.Clear();
			loading = false; pendingLevel = null;
			Time.time = 0f; Time.deltaTime = 0f; Time.frameCount = 0;
			PlayerPrefs.Clear(); PrefsFile = null;
			Platform = RuntimePlatform.Android;
			Random.InitState(0);
			OpenedUrls.Clear(); Exceptions.Clear(); Logs.Clear();
			ResetServices();
			ResetSdks();
		}

		public static void Step(float dt = 1f / 30f) {
			Time.deltaTime = dt; Time.time += dt; Time.frameCount++;
			BeginFrameSdks();
			for (int i = 0; i < comps.Count; i++) {
				var c = comps[i];
				if (c.onEnabled && !c.started && !c.destroyed) { c.started = true; Call(c, "Start"); }
			}
			Each("Update");
			int n = routines.Count;
			for (int i = 0; i < n; i++) if (routines[i].frame != Time.frameCount) routines[i].Run();
			routines.RemoveAll(r => r.done);
			Each("LateUpdate");
			StepServices(dt);
			DestroyDue();
			if (pendingLevel != null) LoadLevelNow();
		}

		public static void Run(float seconds, float dt = 1f / 30f) {
			float end = Time.time + seconds - dt * 0.5f;
			while (Time.time < end) Step(dt);
		}

		public static void LoadScene(Action build) {
			bool was = loading;
			loading = true;
			try { build(); } finally { loading = was; }
			if (!loading) foreach (var c in comps.ToArray()) Sync(c);
		}

		public static GameObject Prefab(string name, Transform parent = null) {
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			else go.asset = true;
			return go;
		}

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
		public static void UsePrefsFile(string path) { PrefsFile = path; PlayerPrefs.Load(); }

		// a pass calls only the behaviours that were enabled when it began
		static void Each(string message) {
			foreach (var c in comps.Where(c => c.onEnabled && c.started && !c.destroyed).ToList())
				if (c.onEnabled && !c.destroyed) Call(c, message);
		}

		static void DestroyDue() {
			while (true) {
				var due = doomed.Where(d => d.at <= Time.time + 1e-4f).ToList();
				if (due.Count == 0) break;
				doomed.RemoveAll(d => d.at <= Time.time + 1e-4f);
				foreach (var d in due) DestroyNow(d.obj);
			}
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
		}

		static void LoadLevelNow() {
			string name = pendingLevel;
			pendingLevel = null;
			if (!levels.TryGetValue(name, out var build)) { Debug.LogError("Level '" + name + "' is not registered"); return; }
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.keep && !g.asset) DestroyNow(g);
			DestroyDue();
			LoadScene(build);
		}

		internal static void DestroyNow(Object o) {
			if (o == null) return;
			if (o is GameObject g) {
				var all = g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
				foreach (var x in all) foreach (var c in x.comps.ToArray()) Disable(c);
				foreach (var x in all) foreach (var c in x.comps.ToArray()) { if (c.awoken) Call(c, "OnDestroy"); c.destroyed = true; }
				foreach (var x in all) x.destroyed = true;
				g.transform.parentT?.children.Remove(g.transform);
			} else if (o is Component c) {
				if (c is Transform) return;
				Disable(c);
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.comps.Remove(c);
			} else o.destroyed = true;
		}

		static void Disable(Component c) {
			if (c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable"); }
			Stop(c);
		}
		static void Stop(Component c) {
			foreach (var r in routines) if (r.owner == c) r.done = true;
		}

		internal static void SyncTree(GameObject g) {
			foreach (var c in g.comps.ToArray()) Sync(c);
			foreach (var ch in g.transform.children.ToArray()) SyncTree(ch.gameObject);
		}

		internal static void Sync(Component c) {
			if (loading || c.destroyed || c.go == null || c.go.IsAsset) return;
			if (!c.awoken && c.go.activeInHierarchy) { c.awoken = true; Call(c, "Awake"); }
			bool act = c.go.activeInHierarchy, on = act && c.IsOn && !c.destroyed;
			if (on && !c.onEnabled) { c.onEnabled = true; Call(c, "OnEnable"); }
			else if (!on && c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable"); }
			if (!act) Stop(c);
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static MethodInfo Find(Type type, string name, bool hasArg) {
			if (methods.TryGetValue((type, name, hasArg), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType) {
				var ms = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1).ToList();
				m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			return methods[(type, name, hasArg)] = m;
		}

		internal static bool Call(Component target, string name, object arg = null, bool hasArg = false) {
			var m = Find(target.GetType(), name, hasArg);
			if (m == null) return false;
			try {
				var r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException x) { Debug.LogException(x.InnerException ?? x); }
			catch (ArgumentException x) { Debug.LogException(x); }
			return true;
		}
	}
}
