/*
 * Drives the host. Start resets the engine with the options' prefs path and seed, registers the
 * scenes and loads the first one by name. Execute turns one typed line into a command. Tap, Drag,
 * Swipe, Back and Press act through simulated input and step the engine a frame between each
 * phase. Screen and Find scan Engine.SceneObjects and judge what is on screen from active state, a
 * non-zero scale, the renderer and the material's alpha. Scene builders read the static Options,
 * and Stop saves PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	/// <summary>
	/// The defaults are used when the matching argument is absent: the prefs file, seed 1, the Boot
	/// scene, and debug off.
	/// </summary>
	public class HostOptions
	{
		public string prefsPath = "playerprefs.txt";
		public int seed = 1;
		public string scene = "Boot";
		public bool debug;
	}

	/// <summary>
	/// Starts the engine on the host's scenes and carries out the typed commands: screen, tap, drag,
	/// swipe, wait, back, press, quit.
	/// </summary>
	public static class Runner
	{
		/// <summary>
		/// A script declaring any one of these methods makes an object with an enabled collider
		/// count as tappable.
		/// </summary>
		static readonly string[] touchMessages = { "OnTouchDown", "OnTouchUp", "OnMouseDown", "OnMouseUp" };

		/// <summary>
		/// Stays null until Start runs. Scene builders check for null before reading the debug
		/// flag.
		/// </summary>
		public static HostOptions Options;

		public static void Start(HostOptions options)
		{
			Options = options;
			// The engine is reset before the scenes are registered, and the first scene is loaded
			// by name only after Register has filled Engine.Scenes.
			Engine.Reset(options.prefsPath, options.seed);
			Scenes.Register();
			Engine.LoadScene(options.scene);
		}

		public static void Stop()
		{
			PlayerPrefs.Save();
		}

		public static void Execute(string line)
		{
			// Everything from '#' on is dropped, so "tap Play # start" taps Play. A line that is
			// only a comment ends up empty and is ignored without an echo.
			int comment = line.IndexOf('#');
			if (comment >= 0)
			{
				line = line.Substring(0, comment);
			}
			string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return;
			}
			Console.WriteLine("> " + line.Trim());
			// rest is the raw text after the command word, inner spaces included, so "tap Play
			// Button" looks for an object named "Play Button".
			string rest = line.Trim().Substring(words[0].Length).Trim();
			try
			{
				switch (words[0])
				{
					case "screen": Console.Write(Screen()); break;
					case "tap": Tap(rest); break;
					// The last two words are dx and dy, and every word between is the name,
					// rejoined with single spaces. "drag Policy View 0 -200" drags "Policy View"
					// by 0, -200.
					case "drag": Drag(string.Join(" ", words, 1, words.Length - 3), Number(words[words.Length - 2]), Number(words[words.Length - 1])); break;
					// swipe takes dx, dy and a duration in seconds, with no name.
					case "swipe": Swipe(Number(words[1]), Number(words[2]), Number(words[3])); break;
					case "wait": Engine.Run(Number(words[1])); break;
					case "back": Back(); break;
					case "press": Press(rest); break;
					case "quit": Engine.QuitRequested = true; break;
					default: Console.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (IndexOutOfRangeException)
			{
				Console.WriteLine("missing arguments for " + words[0]);
			}
			catch (FormatException)
			{
				Console.WriteLine("not a number in: " + line.Trim());
			}
		}

		static float Number(string word)
		{
			// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
			return float.Parse(word, CultureInfo.InvariantCulture);
		}

		static bool Visible(GameObject go)
		{
			// An active object with any world scale axis below 1e-4 counts as hidden, such as a
			// popup whose local scale is zero.
			Vector3 scale = go.transform.lossyScale;
			return go.activeInHierarchy && Mathf.Abs(scale.x) > 1e-4f && Mathf.Abs(scale.y) > 1e-4f && Mathf.Abs(scale.z) > 1e-4f;
		}

		static bool Drawn(GameObject go)
		{
			Renderer renderer = go.GetComponent<Renderer>();
			// An object counts as drawn when it is visible and has no renderer, or an enabled
			// renderer whose material is missing or has alpha above 0.01.
			return Visible(go) && (renderer == null || (renderer.enabled && (renderer.sharedMaterial == null || renderer.sharedMaterial.color.a > 0.01f)));
		}

		static bool Handles(GameObject go, string message)
		{
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				// Walks each script's class chain up to, but not including, MonoBehaviour,
				// checking only the methods declared at each level. An inherited handler counts,
				// and a private one counts too.
				for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				{
					if (type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// An object takes a tap when it is on screen, has an enabled collider for the touch's ray and
		/// a script that answers touches.
		/// </summary>
		public static bool TakesTap(GameObject go)
		{
			Collider collider = go.GetComponent<Collider>();
			// A missing or disabled collider, or a hidden object, rules out a tap before any
			// script is looked at.
			if (collider == null || !collider.enabled || !Visible(go))
			{
				return false;
			}
			foreach (string message in touchMessages)
			{
				if (Handles(go, message))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A scroll view on screen takes drags, besides what takes a tap.
		/// </summary>
		static bool TakesDrag(GameObject go)
		{
			// A visible ScrollRect takes drags even without a collider.
			return TakesTap(go) || (Visible(go) && go.GetComponent<UnityEngine.UI.ScrollRect>() != null);
		}

		public static GameObject FindTappable(string name)
		{
			return Find(name, TakesTap);
		}

		static GameObject Find(string name, Predicate<GameObject> takes)
		{
			// Keeps the last match in SceneObjects order. With two objects of the same name, the
			// later one that passes takes wins, and a hidden one is skipped.
			GameObject found = null;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name == name && takes(go))
				{
					found = go;
				}
			}
			return found;
		}

		/// <summary>
		/// The scene, every text on screen with its object's name (a picture with words shows them in
		/// brackets), what takes a tap, and what the debug overlays draw.
		/// </summary>
		public static string Screen()
		{
			StringBuilder text = new StringBuilder();
			List<string> taps = new List<string>();
			List<string> drags = new List<string>();
			// The header is the loaded scene's name.
			text.AppendLine("== " + Application.loadedLevelName + " ==");
			foreach (GameObject go in Engine.SceneObjects())
			{
				TextMesh mesh = go.GetComponent<TextMesh>();
				UnityEngine.UI.Text ui = go.GetComponent<UnityEngine.UI.Text>();
				// A TextMesh wins over a UI Text on the same object. shown stays null only when
				// neither component exists.
				string shown = mesh != null ? mesh.text : (ui != null ? ui.text : null);
				Renderer renderer = go.GetComponent<Renderer>();
				if (!string.IsNullOrEmpty(shown) && Drawn(go))
				{
					// Lines after the first of a multi-line text are indented under the name.
					text.AppendLine("  " + go.name + ": " + shown.Replace("\n", "\n    "));
				}
				else if (shown == null && renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.name.StartsWith(Make.PictureMark) && Drawn(go))
				{
					text.AppendLine("  " + go.name + ": [" + renderer.sharedMaterial.name.Substring(Make.PictureMark.Length) + "]");
				}
				// An object lands in one list only. The drag list holds scroll views that cannot
				// also be tapped.
				if (TakesTap(go))
				{
					taps.Add(go.name);
				}
				else if (TakesDrag(go))
				{
					drags.Add(go.name);
				}
			}
			text.AppendLine("  tap: " + string.Join(", ", taps.ToArray()));
			if (drags.Count > 0)
			{
				text.AppendLine("  drag: " + string.Join(", ", drags.ToArray()));
			}
			// GUI.Drawn holds what the immediate-mode GUI drew in the frames run so far. Press
			// looks up buttons there by their bracketed label.
			if (UnityEngine.GUI.Drawn.Count > 0)
			{
				text.AppendLine("  gui: " + string.Join(" | ", UnityEngine.GUI.Drawn.ToArray()));
			}
			return text.ToString();
		}

		static void Touch(GameObject target, string phase)
		{
			// OnTouch handlers are preferred. Only when none is declared is the OnMouse form sent,
			// so an object never receives both.
			if (Handles(target, "OnTouch" + phase))
			{
				target.SendMessage("OnTouch" + phase, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				target.SendMessage("OnMouse" + phase, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// A scroll view takes the drag as the event system hands it on: the begin, each move with
		/// the pointer's delta while it still drags, the end.
		/// </summary>
		static void Touch(GameObject target, string phase, PointerEventData pointer)
		{
			if (target.GetComponent<UnityEngine.UI.ScrollRect>() == null)
			{
				Touch(target, phase);
			}
			else if (phase == "Down" || pointer.dragging)
			{
				// Down maps to OnBeginDrag, Drag to OnDrag, and any other phase to OnEndDrag.
				target.SendMessage(phase == "Down" ? "OnBeginDrag" : (phase == "Drag" ? "OnDrag" : "OnEndDrag"), pointer);
			}
		}

		static GameObject Target(string name, Predicate<GameObject> takes)
		{
			GameObject target = Find(name, takes);
			if (target == null)
			{
				Console.WriteLine("nothing to tap named " + name);
			}
			return target;
		}

		public static bool Tap(string name)
		{
			GameObject target = Target(name, TakesTap);
			if (target == null)
			{
				return false;
			}
			// The mouse sits at the screen's centre for the tap, with the halves rounded down by
			// integer division.
			Input.mousePosition = new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
			Touch(target, "Down");
			// A frame runs between Down and Up and after Up, so scripts see each phase in its own
			// frame.
			Engine.Frame();
			Touch(target, "Up");
			Engine.Frame();
			return true;
		}

		/// <summary>
		/// Moves the pointer from the screen's centre by dx, dy over the frames, sending the drags.
		/// </summary>
		static void Move(GameObject target, float dx, float dy, int frames)
		{
			Vector3 start = new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
			PointerEventData pointer = new PointerEventData();
			Input.mousePosition = start;
			pointer.position = start;
			Touch(target, "Down", pointer);
			for (int i = 1; i <= frames; i++)
			{
				Engine.Frame();
				// The pointer moves linearly. With dx 0, dy -200 and 10 frames, step 5 is at start
				// + (0, -100).
				Input.mousePosition = start + new Vector3(dx, dy, 0) * i / frames;
				// The delta is taken from the previous position, so each of those 10 moves carries
				// (0, -20).
				pointer.delta = (Vector2)Input.mousePosition - pointer.position;
				pointer.position = Input.mousePosition;
				Touch(target, "Drag", pointer);
			}
			// The whole gesture takes frames + 2 engine frames: one after each move, and two
			// around Up.
			Engine.Frame();
			Touch(target, "Up", pointer);
			Engine.Frame();
		}

		public static bool Drag(string name, float dx, float dy)
		{
			GameObject target = Target(name, TakesDrag);
			if (target != null)
			{
				// Every drag command uses 10 moves, whatever the distance.
				Move(target, dx, dy, 10);
			}
			return target != null;
		}

		/// <summary>
		/// A swipe on the swipe area on screen, from the centre, lasting the given seconds.
		/// </summary>
		public static bool Swipe(float dx, float dy, float seconds)
		{
			// Only the first SwipeController area that takes a tap is swiped, in FindObjectsOfType
			// order.
			foreach (SwipeController area in UnityEngine.Object.FindObjectsOfType(typeof(SwipeController)))
			{
				if (TakesTap(area.gameObject))
				{
					// The move count is the duration in frames less one, never below 1. If
					// FrameTime were 0.02, a 0.5 s swipe would make 24 moves.
					Move(area.gameObject, dx, dy, Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime) - 1));
					return true;
				}
			}
			Console.WriteLine("no swipe area on screen");
			return false;
		}

		public static void Back()
		{
			// Escape stays down for one frame and is then released for one, so a script polling
			// for it sees it exactly once.
			Input.SetKey(KeyCode.Escape, true);
			Engine.Frame();
			Input.SetKey(KeyCode.Escape, false);
			Engine.Frame();
		}

		public static bool Press(string label)
		{
			// The label is set before the frame, so the GUI code drawing that button during the
			// frame can act on it. Success is judged afterwards by "[label]" appearing in
			// GUI.Drawn, so "Retry" looks for "[Retry]".
			UnityEngine.GUI.PressedLabel = label;
			Engine.Frame();
			bool pressed = UnityEngine.GUI.Drawn.Contains("[" + label + "]");
			if (!pressed)
			{
				Console.WriteLine("no button labelled " + label);
			}
			return pressed;
		}
	}
}
