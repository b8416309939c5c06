// The example Player: does Unity's part for the game's scripts. It builds the scenes, loads the one
// named on the command line (Title by default), then runs the commands read from standard input,
// one a line; end of input quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register();
Host.LoadScene(args.Length > 0 ? args[0] : "Title");
string line;
while ((line = Console.ReadLine()) != null) Player.Run(line);
Host.Quit();

/// <summary>The commands: wait, tap, drag, click, send, key, pause, resume, show.</summary>
public static class Player {
	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
		case "wait":
			for (int i = (int)Math.Round(Number(w[1]) * 60); i > 0; i--) Host.Step();
			break;
		case "tap":
			if (!Over(w[1], out Vector3 point)) return;
			Host.Press(point);
			Host.Step();
			Host.Release();
			Host.Step();
			break;
		case "drag":
			Drag(w[1], w.Length > 2 ? Number(w[2]) : 0);
			break;
		case "click":
			Send(w[1], "OnClick");
			break;
		case "send":
			Send(w[1], w[2]);
			break;
		case "key":
			Host.HoldKey(Enum.Parse<KeyCode>(w[1]));
			Host.Step();
			break;
		case "pause":
			Host.Pause();
			break;
		case "resume":
			Host.Resume();
			break;
		case "show":
			foreach (GameObject o in Host.ActiveObjects().Where(o => o.GetComponent<UILabel>() != null)) {
				Console.WriteLine(Path(o.transform) + ": " + o.GetComponent<UILabel>().text);
			}
			break;
		default:
			Console.WriteLine("Unknown command: " + line);
			break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	static void Send(string name, string method) {
		GameObject target = GameObject.Find(name);
		if (target == null) {
			Console.WriteLine("No active object " + name);
			return;
		}
		target.SendMessage(method);
		Host.Step();
	}

	/// <summary>Press over the first object so named, move over each other one, then dx pixels right.</summary>
	static void Drag(string name, float dx) {
		var points = Host.ActiveObjects().Where(o => o.name == name).Select(ScreenPoint).ToList();
		if (!Over(name, out Vector3 point)) return;
		Host.Press(point);
		Host.Step();
		foreach (Vector3 p in points.Skip(1)) {
			Host.MoveTo(p);
			Host.Step();
		}
		Host.MoveTo(Input.mousePosition + new Vector3(dx, 0, 0));
		Host.Step();
		Host.Release();
		Host.Step();
	}

	static bool Over(string name, out Vector3 point) {
		GameObject target = Host.ActiveObjects().FirstOrDefault(o => o.name == name);
		point = target == null ? Vector3.zero : ScreenPoint(target);
		if (target == null) Console.WriteLine("No active object " + name);
		return target != null;
	}

	/// <summary>Where the object shows on the screen, through the first camera that shows its layer.</summary>
	static Vector3 ScreenPoint(GameObject o) {
		Camera camera = Host.ActiveObjects().Select(c => c.GetComponent<Camera>())
			.First(c => c != null && c.enabled && (c.cullingMask & 1 << o.layer) != 0);
		Collider box = o.GetComponent<Collider>();
		return camera.WorldToScreenPoint(box != null ? box.bounds.center : o.transform.position);
	}
}
