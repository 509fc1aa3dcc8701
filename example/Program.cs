using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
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
		Quit();
	}

	// the end of input quits: Unity destroys every object
	public static void Quit() {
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
		case "click":
			if (!Click(w[1])) {
				Console.WriteLine("? click " + w[1] + ": no button of that name is shown");
			}
			break;
		case "state": Console.Write(State()); break;
		default: Console.WriteLine("? " + w[0] + " (up, down, left, right, attack <s>, wait <s>, click <button>, state)"); break;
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

	// taps the Button on the active object of that name (its onClick, as a tap or a submit does); false when none is shown
	public static bool Click(string objectName) {
		GameObject go = GameObject.Find(objectName);
		if (go == null || go.GetComponent<Button>() == null) {
			return false;
		}
		ExecuteEvents.Execute(go, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);
		Host.Step();
		Host.Step(); // a tap that reloads "Play" leaves the new scene started
		return true;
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
		Car[] cars = Object.FindObjectsOfType<Car>();
		Herder[] herders = Object.FindObjectsOfType<Herder>();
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
				c = Mark(c, x, z, enemies, 'E');
				c = Mark(c, x, z, cars, 'C');
				c = Mark(c, x, z, herders, 'H');
				if (x == px && z == pz) {
					c = '@';
				}
				sb.Append(c);
			}
			sb.AppendLine("|");
		}
		sb.AppendLine("     . walkable  # blocked  ~ water  = floater  E enemy  C car  H herder  @ player");
		return sb.ToString();
	}

	static char Mark(char c, int x, int z, Component[] things, char mark) {
		foreach (Component t in things) {
			if (Mathf.RoundToInt(t.transform.position.x) == x && Mathf.RoundToInt(t.transform.position.z) == z) {
				return mark;
			}
		}
		return c;
	}
}
