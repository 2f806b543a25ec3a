// Stand-in for the engine: the application, saved settings, time, screen and input, set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static int loadedLevel;
		// Set by Quit; the host ends when it sees it.
		public static bool quit;

		// The stand-in plays an Android phone.
		public static RuntimePlatform platform => RuntimePlatform.Android;

		// The scene is rebuilt at the end of the frame.
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			quit = true;
		}
	}

	// Kept in memory; the host may load and save `values`.
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Time
	{
		public const float step = 0.02f;
		public static float timeScale = 1;
		public static float deltaTime => step * timeScale;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static float dpi = 160;
	}

	public enum KeyCode { Escape }

	// Position counted from the bottom-left of the screen.
	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	// Set by the host for the coming frame.
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 acceleration;

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}
}
