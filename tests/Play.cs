using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays scene 0 as the example builds it, through the stand-in engine's frames and input.
static class Play {
	public static GameObject Ball => GameObject.Find("Player");
	public static Menu Menu => GameObject.Find("Menu").GetComponent<Menu>();

	// A fresh start with these saved settings, on the main menu.
	public static void Start(params (string key, int value)[] prefs) {
		PlayerPrefs.values.Clear();
		foreach (var (key, value) in prefs) {
			PlayerPrefs.SetInt(key, value);
		}
		global::Menu.gameMode = false;
		global::Menu.menuMode = "main";
		BallController.x = 0;
		Application.quit = false;
		Input.touches.Clear();
		Input.acceleration = Vector3.zero;
		Screen.width = 800;
		Screen.height = 480;
		Engine.sceneBuilder = Scene0.Build;
		Engine.Load(0);
		// The ball waits off the maze, so that what the random maze puts on the start cell does not
		// fire before the test moves it.
		Ball.transform.position = new Vector3(1000, 1, 990);
		Frames(2);
	}

	public static void Frames(int n) {
		for (int i = 0; i < n; i++) {
			Engine.Frame();
		}
	}

	public static bool Shows(string text) => GUI.drawn.Any(d => d.text == text);

	// The control drawn last frame with this text (or kind), exact matches first.
	public static Rect Control(string text) => GUI.drawn.Where(d => d.kind == text || d.text.Contains(text)).OrderBy(d => d.text != text).First().rect;

	// Taps a control at a fraction of its width and height, and runs that frame and the next, which
	// draws what the tap led to.
	public static void Tap(string text, float fx = 0.5f, float fy = 0.5f) {
		Rect r = Control(text);
		GUI.tap = new Vector2(r.x + r.width * fx, r.y + r.height * fy);
		Frames(2);
	}

	public static void StartGame(params (string key, int value)[] prefs) {
		Start(prefs);
		Tap("Start Game");
	}

	// Puts the object on a clear spot off the maze and rolls the ball onto it by tilt from just
	// south of it, then stops the ball there.
	public static void RollOnto(GameObject target) {
		target.transform.position = new Vector3(1000, 1, 1000);
		Ball.transform.position = new Vector3(1000, 1, 998.5f);
		Input.acceleration = new Vector3(1, 0, 0);
		for (int i = 0; i < 100 && Ball.transform.position.z < 1000; i++) {
			Engine.Frame();
		}
		Input.acceleration = Vector3.zero;
		Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	public static bool OnFreeCell(Vector3 p) => Creator.maze[(int)Mathf.Round((p.x - 1200) / 3), (int)Mathf.Round((p.z - 900) / 3)] == 0;
}
