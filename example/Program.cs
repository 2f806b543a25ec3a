/*
 * Each command either sets input state that the next Engine.Frame reads, or prints the GUI calls
 * recorded in the last frame. After every command the prefs are serialised again and compared with
 * the last written text, so the file is rewritten only when something changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// Plays the engine's part: loads scene 0 and runs frames from commands read one a line. PlayerPrefs
// live in a text file (the first argument, else prefs.txt), written back whenever they change.
string path = args.Length > 0 ? args[0] : "prefs.txt";
if (File.Exists(path)) {
	foreach (string line in File.ReadAllLines(path)) {
		string[] pair = line.Split('=');
		// Each line is read as key=integer, the form Prefs writes.
		PlayerPrefs.values[pair[0]] = int.Parse(pair[1]);
	}
}
string saved = Prefs();
Engine.sceneBuilder = Scene0.Build;
Engine.Load(0);

string command;
// Ends on "quit", end of input, or the game calling Application.Quit.
while (!Application.quit && (command = Console.ReadLine()) != null && command.Trim() != "quit") {
	string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Word i as an invariant-culture float, 0 when absent: "touch 10 20" gets delta (0, 0).
	float F(int i) => w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : 0;
	switch (w.FirstOrDefault()) {
		case "frames":
			// Stops early if a frame quits the game.
			for (int n = (int)F(1); n > 0 && !Application.quit; n--) {
				Engine.Frame();
			}
			break;
		case "click":
			GUI.tap = new Vector2(F(1), F(2));
			break;
		case "touch":
			// Touches stay held across frames until "release".
			Input.touches.Add(new Touch { position = new Vector2(F(1), F(2)), deltaPosition = new Vector2(F(3), F(4)) });
			break;
		case "release":
			Input.touches.Clear();
			break;
		case "key":
			// Any "key" command presses Escape; Engine.Frame clears it after one frame.
			Input.keysDown.Add(KeyCode.Escape);
			break;
		case "tilt":
			Input.acceleration = new Vector3(F(1), F(2), 0);
			break;
		case "screen":
			Screen.width = (int)F(1);
			Screen.height = (int)F(2);
			Screen.dpi = F(3);
			break;
		case "show":
			foreach (var (kind, r, text) in GUI.drawn) {
				Console.WriteLine($"{kind} ({r.x}, {r.y}, {r.width}, {r.height}) {text}");
			}
			Console.WriteLine("ball " + GameObject.Find("Player").transform.position);
			break;
		case "map":
			Map();
			break;
		case null:
			break;
		default:
			Console.WriteLine("commands: frames N, click X Y, touch X Y [DX DY], release, key escape, tilt X Y, screen W H DPI, show, map, quit");
			break;
	}
	// A changed value or a new key alters the joined text.
	if (Prefs() != saved) {
		File.WriteAllText(path, saved = Prefs());
	}
}

string Prefs() => string.Join("\n", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value));

// Top-down, north up, a character a maze cell: the ball O, walls #, crystals *, portals @, bombs b,
// spikes ^, boxes B, speed s and armour a pickups, stars 1 2 3, free cells '.'.
void Map() {
	var marks = new Dictionary<string, char> {
		["stena"] = '#', ["cristal"] = '*', ["portal"] = '@', ["bomb"] = 'b', ["shupu"] = '^', ["box"] = 'B',
		["SfSpeed"] = 's', ["SfArmor"] = 'a', ["zvezda1"] = '1', ["zvezda2"] = '2', ["zvezda3"] = '3', ["Player"] = 'O',
	};
	char[,] cells = new char[Creator.width + 1, Creator.height + 1];
	// The ball sorts last, so its O overwrites anything on its cell.
	foreach (GameObject o in Engine.objects.OrderBy(o => o.name == "Player")) {
		// Inverts Scene0's mapping: x = 1206 gives i = 2; templates at z = 0 give j = -300 and are
		// skipped.
		int i = (int)Math.Round((o.transform.position.x - 1200) / 3), j = (int)Math.Round((o.transform.position.z - 900) / 3);
		if (marks.TryGetValue(o.name.Replace("(Clone)", ""), out char mark) && i >= 0 && i <= Creator.width && j >= 0 && j <= Creator.height) {
			cells[i, j] = mark;
		}
	}
	Console.WriteLine($"maze {Creator.width} x {Creator.height}");
	// Highest j first, so north is up.
	for (int j = Creator.height; j >= 0; j--) {
		// Unmarked cells hold '\0' and print as '.'.
		Console.WriteLine(string.Concat(Enumerable.Range(0, Creator.width + 1).Select(i => cells[i, j] == 0 ? '.' : cells[i, j])));
	}
}
