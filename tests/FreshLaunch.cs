using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[assembly: FreshLaunch]

// Each test runs as a fresh launch: the game's statics (Water, Jungle, MapGenerator zones, Rex...) shape the generated map,
// so after every test the scene is reset and they get back the values they had before the first test.
[AttributeUsage(AttributeTargets.Assembly)]
public class FreshLaunch : Xunit.Sdk.BeforeAfterTestAttribute {
	static List<(FieldInfo f, object v)> first;

	public override void Before(MethodInfo test) {
		if (first != null) {
			return;
		}
		first = new List<(FieldInfo, object)>();
		foreach (Assembly a in new[] { typeof(MainPlayer).Assembly, typeof(PlayScene).Assembly }) {
			foreach (Type t in a.GetTypes()) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters) {
						first.Add((f, Copy(f.GetValue(null))));
					}
				}
			}
		}
	}

	public override void After(MethodInfo test) {
		Host.Reset();
		foreach ((FieldInfo f, object v) in first) {
			f.SetValue(null, Copy(v));
		}
	}

	static object Copy(object v) {
		return v is Array a ? a.Clone() : v;
	}
}
