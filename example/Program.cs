using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using InControl;
using Object = UnityEngine.Object;

// The start: plays Unity's part for the "Play" scene and reads player commands from stdin, one a line.
public static class Program {
	public static void Main(string[] args) {
		int seed = Environment.TickCount;
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--seed") {
				seed = int.Parse(args[i + 1]);
			}
		}
		Host.Reset();
		Host.UsePrefsFile(Path.Combine(Directory.GetCurrentDirectory(), "jurassichopper.prefs"));
		PlayScene.Build(seed);
		Host.Step();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) {
				continue;
			}
			try {
				Command(w);
			} catch (Exception e) {
				Console.WriteLine("? " + line + ": " + e.Message);
			}
			foreach (Exception e in Host.Exceptions) {
				Console.Error.WriteLine("exception: " + e);
			}
			Host.Exceptions.Clear();
		}
		Console.Write(State());
		// the end of input quits: Unity destroys every object
		foreach (GameObject g in Object.FindObjectsOfType<GameObject>()) {
			Object.Destroy(g);
		}
		Host.Step();
	}

	static void Command(string[] w) {
		switch (w[0]) {
		case "up": Hop(Vector2.up); break;
		case "down": Hop(Vector2.down); break;
		case "left": Hop(Vector2.left); break;
		case "right": Hop(Vector2.right); break;
		case "wait": Host.Run(Seconds(w)); break;
		case "attack":
			InputManager.ActiveDevice.Action1.Set(1f);
			Host.Run(Seconds(w));
			InputManager.ActiveDevice.Action1.Set(0f);
			Host.Step();
			break;
		case "click": Click(w[1], w[2], w.Length > 3 ? w[3] : null); break;
		case "state": Console.Write(State()); break;
		default: Console.WriteLine("? " + w[0] + " (up, down, left, right, attack <s>, wait <s>, click <object> <method> [arg], state)"); break;
		}
	}

	static float Seconds(string[] w) {
		return w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1f;
	}

	public static void Hop(Vector2 dir) {
		InputManager.ActiveDevice.DPad.Set(dir);
		Host.Step();
		InputManager.ActiveDevice.DPad.Set(Vector2.zero);
		Host.Run(0.3f);
	}

	public static void Click(string objectName, string method, string arg) {
		GameObject go = GameObject.Find(objectName);
		if (go == null) {
			throw new Exception("no active object " + objectName);
		}
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) {
					continue;
				}
				try {
					m.Invoke(mb, arg == null ? null : new object[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) });
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
				Host.Step();
				return;
			}
		}
		throw new Exception("no public " + method + " on " + objectName);
	}

	public static string State() {
		StringBuilder sb = new StringBuilder();
		MainPlayer p = MainPlayer.Instance;
		Vector3 pos = p.GroundPosition();
		int px = Mathf.RoundToInt(pos.x), pz = p.SliceIndex();
		sb.AppendLine("score " + GameData.GetScore() + "  top " + GameData.GetTopScore() + "  coins " + GameData.GetNumCoins()
			+ "  health " + GameData.playerHealth + "  level " + GameData.GetPlayerXPLevel() + "  menu " + GameController.curMenuType
			+ "  " + GameData.gameState + (p.IsDead() ? "  DEAD" : ""));
		if (GameController.curMenuType == MenuType.CHARACTERS) {
			sb.AppendLine("character " + MenuCharacter.selectedInMenu);
		}
		sb.AppendLine("player " + pos.x.ToString("0.0", CultureInfo.InvariantCulture) + "," + pz);
		Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
		foreach (Enemy e in enemies) {
			Vector3 ep = e.transform.position;
			if (Mathf.Abs(ep.z - pz) <= 5f) {
				sb.AppendLine("enemy " + e.GetType().Name + " " + Mathf.RoundToInt(ep.x) + "," + Mathf.RoundToInt(ep.z) + " health " + e.Health());
			}
		}
		for (int z = pz + 5; z >= pz - 2; z--) {
			Slice s = MapGenerator.Instance.SliceAt(z);
			if (s == null) {
				continue;
			}
			sb.Append(z.ToString().PadLeft(4) + " " + s.GetType().Name.PadRight(9) + " |");
			for (int x = 0; x < 10; x++) {
				char c = s.Walkable(x) ? '.' : '#';
				if (s.Death(x)) {
					c = s.FloaterAt(x) != null ? '=' : '~';
				}
				foreach (Enemy e in enemies) {
					if (Mathf.RoundToInt(e.transform.position.x) == x && Mathf.RoundToInt(e.transform.position.z) == z) {
						c = 'E';
					}
				}
				if (x == px && z == pz) {
					c = '@';
				}
				sb.Append(c);
			}
			sb.AppendLine("|");
		}
		sb.AppendLine("     . walkable  # blocked  ~ water  = floater  E enemy  @ player");
		return sb.ToString();
	}
}
