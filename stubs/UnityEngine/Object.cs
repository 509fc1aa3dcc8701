// Stand-in for UnityEngine.Object (not the real Unity engine): identity, Unity null semantics, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = "";
		public virtual string name { get => objName; set => objName = value; }

		public override string ToString() => name + " (" + GetType().FullName + ")";
		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool an = Dead(a), bn = Dead(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o == null ? destroyed : o is Object x && this == x;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public static Object Instantiate(Object original) => Clone(original, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

		public static void Destroy(Object obj, float t = 0f) {
			if (obj != null) Host.doomed.Add((obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object target) {
			var go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object {
			if (typeof(T) == typeof(GameObject))
				return Host.objects.Where(g => !g.destroyed && g.activeInHierarchy && !g.IsAsset).Cast<T>().ToArray();
			return Host.comps.Where(c => !c.destroyed && c is T && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset).Cast<T>().ToArray();
		}

		static Object Clone(Object orig, bool place, Vector3 pos, Quaternion rot) {
			if (orig == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Object, Object)>();
			GameObject src = orig is Component oc ? oc.gameObject : orig as GameObject;
			if (src == null) {
				var o = (Object)Make(orig.GetType());
				map[orig] = o;
				CopyFields(orig, o, map, 0);
				o.name = orig.name + "(Clone)";
				return o;
			}
			var root = CopyTree(src, map, pairs);
			foreach (var (s, d) in pairs) { CopyFields(s, d, map, 0); Defaults(d, 0); }
			root.name = src.name + "(Clone)";
			var rt = root.transform;
			if (place) { rt.position = pos; rt.rotation = rot; }
			Host.SyncTree(root);
			return map[orig];
		}

		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map, List<(Object, Object)> pairs) {
			var d = new GameObject(s.name, s.transform.GetType());
			d.active = s.active; d.layer = s.layer;
			map[s] = d;
			Transform st = s.transform, dt = d.transform;
			dt.lp = st.lp; dt.lr = st.lr; dt.ls = st.ls;
			map[st] = dt; pairs.Add((st, dt));
			foreach (var c in s.comps.ToArray()) {
				if (c == st || c.destroyed) continue;
				var n = (Component)Make(c.GetType());
				d.Attach(n);
				map[c] = n; pairs.Add((c, n));
			}
			foreach (var ch in st.children.ToArray()) {
				var cd = CopyTree(ch.gameObject, map, pairs).transform;
				cd.parentT = dt; dt.children.Add(cd);
			}
			return d;
		}

		internal static object Make(Type t) {
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static readonly object Skip = new object();
		static bool Stubs(FieldInfo f) => f.DeclaringType.Assembly == typeof(Object).Assembly;
		static bool Serialized(FieldInfo f) => !f.IsNotSerialized && !f.IsLiteral && (Stubs(f) || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
		static IEnumerable<FieldInfo> Fields(Type t) {
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Serialized(f)) yield return f;
		}
		static bool SerializableClass(Type t) => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
			&& !(t.Namespace ?? "").StartsWith("System");

		static void CopyFields(object s, object d, Dictionary<Object, Object> map, int depth) {
			foreach (var f in Fields(s.GetType())) {
				var v = CloneValue(f.GetValue(s), map, Stubs(f), depth);
				if (v != Skip) f.SetValue(d, v);
			}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, bool stubs, int depth) {
			if (v == null || v is string || v is ValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
			var t = v.GetType();
			if (v is Array a) {
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { var e = CloneValue(a.GetValue(i), map, stubs, depth); na.SetValue(e == Skip ? null : e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) { var x = CloneValue(e, map, stubs, depth); nl.Add(x == Skip ? null : x); }
				return nl;
			}
			if (SerializableClass(t) && depth < 10) {
				var n = Make(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return stubs ? v : Skip;
		}

		internal static void Defaults(object o, int depth) {
			foreach (var f in Fields(o.GetType())) {
				if (Stubs(f) || f.GetValue(o) != null) continue;
				var t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
				else if (SerializableClass(t) && depth < 10) { v = Make(t); Defaults(v, depth + 1); }
				if (v != null) f.SetValue(o, v);
			}
		}
	}
}
