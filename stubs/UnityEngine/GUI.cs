// Stand-in for the engine: immediate-mode GUI. Each call is recorded for the frame, and a tap is taken
// by the first control whose rect holds it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public static GUISkin skin;
		// A tap in GUI coordinates (from the top-left), set by the host for the coming frame.
		public static Vector2? tap;
		public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();

		static bool Take(string kind, Rect rect, string text, out Vector2 at)
		{
			drawn.Add((kind, rect, text));
			at = tap ?? default;
			if (tap == null || !rect.Contains(at))
			{
				return false;
			}
			tap = null;
			return true;
		}

		public static void Label(Rect position, string text) => drawn.Add(("Label", position, text));
		public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
		public static void Label(Rect position, Texture image) => drawn.Add(("Label", position, image.name));
		public static void Box(Rect position, string text) => drawn.Add(("Box", position, text));
		public static void DrawTexture(Rect position, Texture image) => drawn.Add(("Texture", position, image.name));
		public static bool Button(Rect position, string text) => Take("Button", position, text, out _);
		public static bool Button(Rect position, Texture image) => Take("Button", position, image.name, out _);

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) =>
			Take("Slider", position, value.ToString(), out Vector2 at) ? Along(at.x - position.x, position.width, position.height, leftValue, rightValue) : value;

		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) =>
			Take("Scrollbar", position, value.ToString(), out Vector2 at) ? Along(at.y - position.y, position.height, position.width, topValue, bottomValue) : value;

		// The value under the tap: the thumb, as long as the control is thick, is centred on it, and
		// its travel spans the values.
		static float Along(float offset, float length, float thumb, float start, float end) =>
			start + System.Math.Clamp((offset - thumb / 2) / (length - thumb), 0, 1) * (end - start);

		// Recorded as the texts joined by |, the selected one in brackets.
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			string[] shown = (string[])texts.Clone();
			shown[selected] = "[" + shown[selected] + "]";
			if (!Take("Grid", position, string.Join("|", shown), out Vector2 at))
			{
				return selected;
			}
			int rows = (texts.Length + xCount - 1) / xCount;
			return (int)((at.y - position.y) / position.height * rows) * xCount + (int)((at.x - position.x) / position.width * xCount);
		}
	}
}
