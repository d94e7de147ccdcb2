// Stands in for the Unity engine's immediate-mode GUI: what OnGUI draws is kept as text for the
// host's screen, and a button returns true in the frame the host presses the button with its label.
// Written from the game's calls; not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUILayoutOption
	{
	}

	public static class GUI
	{
		static List<string> drawing = new List<string>();

		/// <summary>
		/// What the last frame's OnGUI drew, one line per button or box.
		/// </summary>
		public static List<string> Drawn = new List<string>();

		/// <summary>
		/// The label of the button the host presses in the next frame.
		/// </summary>
		public static string PressedLabel;

		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static void Clear()
		{
			drawing.Clear();
			Drawn.Clear();
			PressedLabel = null;
		}

		internal static void BeginFrame()
		{
			drawing = new List<string>();
		}

		internal static void EndFrame()
		{
			Drawn = drawing;
			PressedLabel = null;
		}

		internal static bool Button(string text)
		{
			drawing.Add("[" + text + "]");
			if (PressedLabel == text)
			{
				PressedLabel = null;
				return true;
			}
			return false;
		}

		internal static void Box(string text)
		{
			drawing.Add(text);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(text);
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Button(text);
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
			GUI.Box(text);
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void Space(float pixels)
		{
		}
	}
}
