// Stands in for the Unity engine's drawing, animation and sound components, which here only keep
// their state (nothing is drawn or heard); written from the game's calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset = Vector2.zero;

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Material(string name)
		{
			this.name = name;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			mainTextureOffset = offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			mainTextureScale = scale;
		}
	}

	/// <summary>
	/// Its material is shared until first asked for through material, which then gives the renderer
	/// its own copy, as in the engine.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized]
		bool ownsMaterial;

		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					sharedMaterial = sharedMaterial == null ? new Material("Default") : new Material(sharedMaterial);
				}
				ownsMaterial = true;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownsMaterial = true;
			}
		}

		public Material[] materials
		{
			get { return sharedMaterials; }
			set { sharedMaterials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// The first enabled camera of the active objects tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.activeInHierarchy && go.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float halfHeight = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	/// <summary>
	/// Keeps the keys it is given; between two keys the value runs straight from one to the other.
	/// </summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public float Evaluate(float time)
		{
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				if (time < keys[i].time)
				{
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>
	/// Its curves move the local position of the transforms at their paths below the animated object.
	/// </summary>
	public class AnimationClip : Object
	{
		public float length = 1;
		List<string> paths = new List<string>();
		List<int> axes = new List<int>();
		List<AnimationCurve> curves = new List<AnimationCurve>();

		/// <summary>
		/// Only Transform's "localPosition.x", ".y" and ".z" are animated.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			paths.Add(relativePath);
			axes.Add("xyz".IndexOf(propertyName[propertyName.Length - 1]));
			curves.Add(curve);
		}

		internal void Sample(Transform root, float time)
		{
			for (int i = 0; i < curves.Count; i++)
			{
				Transform target = paths[i] == "" ? root : root.Find(paths[i]);
				if (target != null)
				{
					Vector3 position = target.localPosition;
					position[axes[i]] = curves[i].Evaluate(time);
					target.localPosition = position;
				}
			}
		}
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float length;
		public float speed = 1;
		public float time;
		public bool enabled;
	}

	/// <summary>
	/// Clips by name; the playing one's time advances each frame and its clip's curves are applied at it.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get { return states.Find(delegate(AnimationState s) { return s.name == name; }); }
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = new AnimationState();
			state.name = newName;
			state.clip = clip;
			state.length = clip.length;
			states.Add(state);
		}

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states)
			{
				other.enabled = false;
			}
			state.enabled = true;
			state.time = 0;
			return true;
		}

		public void CrossFade(string name, float fadeLength)
		{
			Play(name);
		}

		internal void Advance(float deltaTime)
		{
			if (!enabled)
			{
				return;
			}
			foreach (AnimationState state in states)
			{
				if (state.enabled)
				{
					state.time += deltaTime * state.speed;
					if (state.time >= state.length)
					{
						state.time = state.length;
						state.enabled = false;
					}
					state.clip.Sample(transform, state.time);
				}
			}
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}
}
