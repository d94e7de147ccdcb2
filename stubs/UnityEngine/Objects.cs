// Stands in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), written from the game's calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	/// <summary>
	/// Base of everything the engine owns. A destroyed object compares equal to null and is false
	/// in a condition, as in the engine.
	/// </summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a);
			bool aliveB = IsAlive(b);
			if (!aliveA || !aliveB)
			{
				return aliveA == aliveB;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			return (other == null || o != null) && this == o;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		/// <summary>
		/// Destroyed at the end of the frame, or after the delay.
		/// </summary>
		public static void Destroy(Object obj, float delay = 0)
		{
			if (IsAlive(obj))
			{
				Engine.ScheduleDestroy(obj, delay);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				// The stub marks the root of any object's hierarchy. Unity applies
				// DontDestroyOnLoad only to a root GameObject or a component on one, and logs a
				// warning for anything else.
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keptOnLoad;
		internal bool isPrefab;
		internal int createdOrder;
		Transform ownTransform;

		public int layer;
		/// <summary>
		/// Any string is accepted as a tag in this stub. Unity throws when a tag is set that is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			ownTransform = rect ? new RectTransform() : new Transform();
			ownTransform.gameObject = this;
			this.components.Add(ownTransform);
			Engine.Register(this);
			foreach (Type type in components)
			{
				if (type != typeof(RectTransform) && type != typeof(Transform))
				{
					AddComponent(type);
				}
			}
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue || destroyed)
				{
					return false;
				}
				Transform parent = ownTransform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>
		/// Part of a prefab: kept out of the scene, it gets no messages and only serves Instantiate.
		/// </summary>
		internal bool IsPrefab
		{
			get { return ownTransform.root.gameObject.isPrefab; }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			Engine.HierarchyActivityChanged(this, wasActive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			Engine.ComponentAdded(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(GetComponents<T>());
			foreach (Transform child in ownTransform.children.ToArray())
			{
				child.gameObject.CollectInChildren(found, includeInactive);
			}
		}

		/// <summary>
		/// The first active object of the scene with that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				// The whole name is compared as it stands in this stub. In Unity a name that
				// contains '/' is followed down the hierarchy like a path.
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method on every script of the active object that has it, at any access level.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null && !behaviour.destroyed && Messages.Call(behaviour, methodName, value))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue != value)
				{
					enabledValue = value;
					Engine.EnabledChanged(this);
				}
			}
		}
	}

	/// <summary>
	/// Base of the scripts: the engine sends them its messages by name and runs their invokes and
	/// coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.Scheduler.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			Engine.Scheduler.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.Scheduler.CancelInvoke(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Scheduler.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.CallRoutine(this, methodName, value);
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.Scheduler.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.Scheduler.StopCoroutines(this, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.stopped = true;
			}
		}
	}
}
