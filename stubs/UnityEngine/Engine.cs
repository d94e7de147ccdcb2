// Stands in for the Unity engine's player loop: objects' lifecycle, the messages sent by name,
// scenes, destroys and the frame. A host program drives it (Engine.Scenes, Engine.Frame). Written
// from the game's calls and the engine's documented behaviour; not the engine's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static List<Action> nextFrame = new List<Action>();
		static int building;
		static int createdCount;
		static float fixedAccumulator;

		internal static readonly Scheduler Scheduler = new Scheduler();

		/// <summary>
		/// The host's scene builders by name: each makes the scene's objects, as a scene file would.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		/// <summary>
		/// Game time of one frame: the host runs 60 frames a second.
		/// </summary>
		public static float FrameTime = 1f / 60f;

		public static bool QuitRequested;

		/// <summary>
		/// Starts a new world: every object destroyed, time at zero, the prefs read from the file.
		/// </summary>
		public static void Reset(string prefsPath, int seed)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			scripts.Clear();
			pendingDestroys.Clear();
			loads.Clear();
			nextFrame.Clear();
			Scheduler.Clear();
			Physics.Clear();
			GUI.Clear();
			Input.Clear();
			Resources.Clear();
			Time.Reset();
			Application.loadedLevelName = "";
			QuitRequested = false;
			fixedAccumulator = 0;
			Random.seed = seed;
			PlayerPrefs.Open(prefsPath);
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && !go.IsPrefab)
				{
					yield return go;
				}
			}
		}

		/// <summary>
		/// Marks an object tree as a prefab: kept out of the scene, it only serves Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject root)
		{
			root.isPrefab = true;
			return root;
		}

		/// <summary>
		/// Makes objects as a scene file would: Awake and OnEnable come once all are made and set.
		/// </summary>
		public static void Build(Action build)
		{
			int first = createdCount;
			building++;
			try
			{
				build();
			}
			finally
			{
				building--;
			}
			if (building == 0)
			{
				AwakeCreatedSince(first);
			}
		}

		/// <summary>
		/// Loads a scene at once: the old scene's objects go, the builder makes the new ones.
		/// </summary>
		public static void LoadScene(string name)
		{
			Action builder;
			if (!Scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad)
				{
					DestroyNow(go);
				}
			}
			pendingDestroys.RemoveAll(delegate(KeyValuePair<Object, float> p) { return !Object.IsAlive(p.Key); });
			Application.loadedLevelName = name;
			Application.loadedLevel = new List<string>(Scenes.Keys).IndexOf(name);
			Build(builder);
			SendAll("OnLevelWasLoaded", Application.loadedLevel);
		}

		/// <summary>
		/// Sends the message to every live script, started or not (OnLevelWasLoaded,
		/// OnApplicationPause).
		/// </summary>
		internal static void SendAll(string message, object value)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (Live(script))
				{
					Messages.Call(script, message, value);
				}
			}
		}

		/// <summary>
		/// Runs the action on the next frame, after the starts, as the device's and outside
		/// libraries' callbacks reach the game.
		/// </summary>
		internal static void NextFrame(Action action)
		{
			nextFrame.Add(action);
		}

		internal static void RequestLoad(AsyncOperation operation)
		{
			loads.Add(operation);
		}

		/// <summary>
		/// Runs one frame: time, starts, the callbacks due, fixed steps with physics, Update, coroutines and invokes,
		/// animations, OnGUI, then the destroys and scene loads due at its end.
		/// </summary>
		public static void Frame()
		{
			WWW.WaitForPending();
			Time.Advance(FrameTime);
			RunStarts();
			Action[] due = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action action in due)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			fixedAccumulator += Time.deltaTime;
			float fixedStep = Mathf.Max(Time.fixedDeltaTime, 0.0001f);
			while (fixedAccumulator >= fixedStep)
			{
				fixedAccumulator -= fixedStep;
				Time.inFixedStep = true;
				CallAll("FixedUpdate");
				Physics.Step(fixedStep);
				Time.inFixedStep = false;
			}
			CallAll("Update");
			Scheduler.RunCoroutines();
			Scheduler.RunInvokes();
			CallAll("LateUpdate");
			foreach (GameObject go in SceneObjects())
			{
				Animation animation = go.GetComponent<Animation>();
				if (animation != null && go.activeInHierarchy)
				{
					animation.Advance(Time.deltaTime);
				}
			}
			GUI.BeginFrame();
			CallAll("OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Frame();
			}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
			{
				if (pending.Value <= Time.time)
				{
					pendingDestroys.Remove(pending);
					if (Object.IsAlive(pending.Key))
					{
						DestroyNow(pending.Key);
					}
				}
			}
			foreach (AsyncOperation operation in loads.ToArray())
			{
				operation.progress = Mathf.Min(0.9f, operation.progress + 0.3f);
				if (operation.progress >= 0.9f && operation.allowSceneActivation)
				{
					loads.Remove(operation);
					LoadScene(operation.sceneName);
					operation.progress = 1;
					operation.isDone = true;
				}
			}
		}

		static bool Live(MonoBehaviour script)
		{
			return !script.destroyed && script.awoken && script.gameObject.activeInHierarchy && !script.gameObject.IsPrefab;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (!script.started && script.enabledValue && Live(script))
				{
					script.started = true;
					object routine = Messages.Invoke(script, "Start", null);
					if (routine is System.Collections.IEnumerator)
					{
						script.StartCoroutine((System.Collections.IEnumerator)routine);
					}
				}
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (script.started && script.enabledValue && Live(script))
				{
					Messages.Call(script, message, null);
				}
			}
		}

		internal static void Register(GameObject go)
		{
			go.createdOrder = createdCount++;
			objects.Add(go);
		}

		static void AwakeCreatedSince(int first)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.createdOrder >= first && go.activeInHierarchy && !go.IsPrefab)
				{
					foreach (Component c in go.components.ToArray())
					{
						Wake(c as MonoBehaviour);
					}
				}
			}
		}

		static void Wake(MonoBehaviour script)
		{
			if (script == null || script.destroyed || !script.gameObject.activeInHierarchy)
			{
				return;
			}
			if (!script.awoken)
			{
				script.awoken = true;
				Messages.Call(script, "Awake", null);
			}
			if (script.enabledValue && !script.destroyed && script.gameObject.activeInHierarchy)
			{
				Messages.Call(script, "OnEnable", null);
			}
		}

		internal static void ComponentAdded(Component component)
		{
			MonoBehaviour script = component as MonoBehaviour;
			if (script == null)
			{
				return;
			}
			scripts.Add(script);
			if (building == 0 && !component.gameObject.IsPrefab)
			{
				Wake(script);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour script = behaviour as MonoBehaviour;
			if (script != null && script.awoken && Live(script))
			{
				Messages.Call(script, script.enabledValue ? "OnEnable" : "OnDisable", null);
			}
		}

		internal static void HierarchyActivityChanged(GameObject go, bool wasActive)
		{
			bool isActive = go.activeInHierarchy;
			if (building > 0 || wasActive == isActive || go.IsPrefab)
			{
				return;
			}
			foreach (GameObject member in Subtree(go))
			{
				foreach (Component c in member.components.ToArray())
				{
					MonoBehaviour script = c as MonoBehaviour;
					if (script == null)
					{
						continue;
					}
					if (isActive)
					{
						Wake(script);
					}
					else
					{
						if (script.awoken && script.enabledValue)
						{
							Messages.Call(script, "OnDisable", null);
						}
						Scheduler.StopCoroutines(script, null);
					}
				}
			}
		}

		/// <summary>
		/// The object and its descendants that share its activity (children set inactive are left out).
		/// </summary>
		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> members = new List<GameObject>();
			members.Add(go);
			for (int i = 0; i < members.Count; i++)
			{
				foreach (Transform child in members[i].transform.children)
				{
					if (child.gameObject.activeSelfValue)
					{
						members.Add(child.gameObject);
					}
				}
			}
			return members;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				bool active = go.activeInHierarchy && !go.IsPrefab;
				List<GameObject> all = new List<GameObject>();
				all.Add(go);
				for (int i = 0; i < all.Count; i++)
				{
					foreach (Transform child in all[i].transform.children)
					{
						all.Add(child.gameObject);
					}
				}
				go.transform.Detach();
				foreach (GameObject member in all)
				{
					foreach (Component c in member.components.ToArray())
					{
						MonoBehaviour script = c as MonoBehaviour;
						if (script != null && script.awoken && active && script.enabledValue && member.activeSelfValue)
						{
							Messages.Call(script, "OnDisable", null);
						}
					}
				}
				foreach (GameObject member in all)
				{
					foreach (Component c in member.components.ToArray())
					{
						Forget(c);
					}
					member.destroyed = true;
					objects.Remove(member);
				}
			}
			else if (component != null)
			{
				if (component is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted.");
					return;
				}
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && script.awoken && script.enabledValue && Live(script))
				{
					Messages.Call(script, "OnDisable", null);
				}
				Forget(component);
				component.gameObject.components.Remove(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void Forget(Component c)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null)
			{
				if (script.awoken)
				{
					Messages.Call(script, "OnDestroy", null);
				}
				Scheduler.Forget(script);
				scripts.Remove(script);
			}
			Physics.Forget(c);
			c.destroyed = true;
		}
	}

	/// <summary>
	/// Finds a script's method by name, in its class or any base class, at any access level.
	/// </summary>
	internal static class Messages
	{
		static Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo method;
			if (cache.TryGetValue(key, out method))
			{
				return method;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && (method == null || m.GetParameters().Length == 0))
					{
						method = m;
					}
				}
				if (method != null)
				{
					break;
				}
			}
			cache[key] = method;
			return method;
		}

		/// <summary>
		/// Calls the method if the script has it; an exception is printed and the frame goes on.
		/// </summary>
		internal static bool Call(MonoBehaviour script, string name, object value)
		{
			MethodInfo method = Find(script.GetType(), name);
			if (method == null)
			{
				return false;
			}
			Run(script, method, value);
			return true;
		}

		internal static object Invoke(MonoBehaviour script, string name, object value)
		{
			MethodInfo method = Find(script.GetType(), name);
			return method == null ? null : Run(script, method, value);
		}

		internal static System.Collections.IEnumerator CallRoutine(MonoBehaviour script, string name, object value)
		{
			return Invoke(script, name, value) as System.Collections.IEnumerator;
		}

		static object Run(MonoBehaviour script, MethodInfo method, object value)
		{
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = null;
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				arguments = new object[] { value == null && type.IsValueType ? Activator.CreateInstance(type) : value };
			}
			try
			{
				return method.Invoke(script, arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return null;
			}
		}
	}
}
