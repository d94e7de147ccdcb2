// Stands in for the Unity engine's services (Time, Input, Screen, Application, PlayerPrefs,
// Resources, Debug, SystemInfo, Handheld, LayerMask, WWW, AsyncOperation and the enums the game
// uses), written from the game's calls; not the engine's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		LinuxPlayer
	}

	public enum ThreadPriority
	{
		Low,
		Normal
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public static class Time
	{
		static float scaledTime;
		static float scaledDelta;
		static float unscaledDelta;
		internal static bool inFixedStep;

		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return scaledTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			scaledTime = scaledDelta = unscaledDelta = 0;
			realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			inFixedStep = false;
		}

		internal static void Advance(float frame)
		{
			frameCount++;
			unscaledDelta = frame;
			scaledDelta = frame * Mathf.Max(timeScale, 0);
			scaledTime += scaledDelta;
			realtimeSinceStartup += frame;
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Input as the host sets it: the pointer, touches and keys of the current frame.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>
		/// The host presses (true) or releases (false) a key for the next frame.
		/// </summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				held.Add(key);
				down.Add(key);
			}
			else if (held.Remove(key))
			{
				up.Add(key);
			}
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Clear()
		{
			held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values here, unlike the engine, which reports the size of the real
		/// screen or window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Loads the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			AsyncOperation operation = LoadLevelAsync(name);
			operation.progress = 0.9f;
		}

		/// <summary>
		/// Loads over a few frames; with allowSceneActivation off it holds at 0.9 until let in.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			operation.sceneName = name;
			Engine.RequestLoad(operation);
			return operation;
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Leaves the game for the address as the device does: the scripts get
		/// OnApplicationPause(true), then OnApplicationPause(false) on the next frame, when the player
		/// comes back.
		/// </summary>
		public static void OpenURL(string url)
		{
			// Nothing is opened here and the address is only logged, whereas the engine hands it
			// to the system's browser or app.
			Debug.Log("OpenURL: " + url);
			Engine.SendAll("OnApplicationPause", true);
			Engine.NextFrame(delegate { Engine.SendAll("OnApplicationPause", false); });
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	/// <summary>
	/// Saved values, written to one file so they last from one run to the next.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (path != null && File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
					{
						values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				}
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) { return s.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		public static void SetInt(string key, int value) { values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = "s:" + value; }

		static string Get(string key, string kind)
		{
			string stored;
			return values.TryGetValue(key, out stored) && stored.StartsWith(kind) ? stored.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, "i:");
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string value = Get(key, "f:");
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value = Get(key, "s:");
			return value == null ? defaultValue : value;
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (path == null)
			{
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
			{
				lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
			}
			File.WriteAllLines(path, lines);
		}
	}

	/// <summary>
	/// What the host registered under each path; missing art comes from the host's placeholder.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static Func<string, Object> Placeholder;

		public static void Register(string path, Object asset)
		{
			registered[path] = asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			if (registered.TryGetValue(path, out asset))
			{
				return asset;
			}
			// With a placeholder set, a path that nothing was registered under still gives an
			// object here, whereas the engine's Resources.Load gives null.
			return Placeholder == null ? null : Placeholder(path);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is released here and the operation comes back already done, whereas the
			// engine unloads over the following frames.
			AsyncOperation done = new AsyncOperation();
			done.progress = 1;
			done.isDone = true;
			return done;
		}

		internal static void Clear()
		{
			registered.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		/// <summary>
		/// The exception and where in the scripts it came from, as the engine's console shows it.
		/// </summary>
		public static void LogException(Exception exception)
		{
			string[] stack = (exception.StackTrace ?? "").Split('\n');
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message + (stack.Length > 0 ? "\n" + stack[0].TrimEnd() : ""));
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This is a fixed name here, whereas the engine reports the model of the device it runs
		/// on.
		/// </summary>
		public static string deviceModel = "Host";
		public static bool supportsShadows = true;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			// This is only logged here, whereas the engine makes the device vibrate.
			Debug.Log("Vibrate");
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		public static int NameToLayer(string layerName)
		{
			// Only these built-in names are known, so a layer named in a project's settings gives
			// -1 here, whereas the engine gives its index.
			return Array.IndexOf(names, layerName);
		}
	}

	/// <summary>
	/// A real HTTP GET through the system's proxy settings. The engine's frame waits for a request
	/// to end, so its network time costs no game time.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		static readonly List<WWW> pending = new List<WWW>();

		Task task;

		public string url;
		public string text = "";
		public string error;
		public bool isDone;

		static WWW()
		{
			client.Timeout = TimeSpan.FromSeconds(5);
		}

		public WWW(string url)
		{
			this.url = url;
			task = Fetch();
			lock (pending)
			{
				pending.Add(this);
			}
		}

		/// <summary>
		/// This jumps from 0 to 1 when the request ends, whereas the engine's progress rises as the
		/// download goes on.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }

		async Task Fetch()
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		internal static void WaitForPending()
		{
			WWW[] requests;
			lock (pending)
			{
				requests = pending.ToArray();
				pending.Clear();
			}
			foreach (WWW request in requests)
			{
				request.task.Wait();
				request.isDone = true;
			}
		}
	}
}
