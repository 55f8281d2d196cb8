// Stand-in for the Unity engine, not the engine: the immediate-mode GUI draws nothing; each call
// is recorded for the frame so that the host can show the screen as text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object { }

	public enum TextAnchor { MiddleLeft, MiddleCenter }

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle box { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		internal static readonly List<string> calls = new List<string>();
		static bool clickTaken;
		static GUISkin current;

		public static GUISkin skin {
			get {
				if (!current)
					current = new GUISkin();
				return current;
			}
			set { current = value; }
		}

		public static int depth { get; set; }

		internal static void BeginFrame()
		{
			calls.Clear();
			clickTaken = false;
		}

		static void Record(string kind, Rect position, string content) { calls.Add(kind + " " + position + " " + content); }

		static string Quote(string text) { return "\"" + text.Replace("\n", "\\n") + "\""; }

		static string Name(Texture image) { return image ? image.name : "none"; }

		public static void Box(Rect position, string text) { Record("Box", position, Quote(text)); }
		public static void Label(Rect position, string text) { Record("Label", position, Quote(text)); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image)); }

		public static bool Button(Rect position, string text)
		{
			Record("Button", position, Quote(text));
			return Clicked(position);
		}

		public static bool Button(Rect position, Texture image)
		{
			Record("Button", position, Name(image));
			return Clicked(position);
		}

		// True on the frame the mouse button is released inside the rect; the first such button takes the click.
		static bool Clicked(Rect position)
		{
			if (clickTaken || !Input.GetMouseButtonUp(0) || !position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y))
				return false;
			return clickTaken = true;
		}
	}
}
