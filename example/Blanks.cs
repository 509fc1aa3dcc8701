using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Plays the editor's part: what a scene author drags into a component's slots, here blank placeholders.
public static class Blanks {
	public static void Fill(Component c) {
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsNotSerialized) {
					continue;
				}
				Type ft = f.FieldType;
				if (typeof(Object).IsAssignableFrom(ft)) {
					if ((Object)f.GetValue(c) == null) {
						Object blank = Blank(c, ft, f.Name);
						if (blank != null) {
							f.SetValue(c, blank);
						}
					}
				} else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType())) {
					Array a = (Array)f.GetValue(c);
					for (int i = 0; a != null && i < a.Length; i++) {
						if ((Object)a.GetValue(i) == null) {
							a.SetValue(Blank(c, ft.GetElementType(), f.Name + i), i);
						}
					}
				}
			}
		}
	}

	static Object Blank(Component owner, Type t, string name) {
		if (t == typeof(GameObject)) {
			return Child(owner, name);
		}
		if (t == typeof(Transform)) {
			return Child(owner, name).transform;
		}
		if (t.Assembly != typeof(Object).Assembly || t.IsAbstract) {
			return null;
		}
		if (typeof(Component).IsAssignableFrom(t)) {
			GameObject child = Child(owner, name);
			return child.GetComponent(t) ?? child.AddComponent(t);
		}
		if (t == typeof(Object) || t.GetConstructor(Type.EmptyTypes) == null) {
			return null;
		}
		Object o = (Object)Activator.CreateInstance(t);
		o.name = name;
		return o;
	}

	public static GameObject Child(Component owner, string name) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(owner.transform, false);
		return child;
	}
}
