/*
 * Builds scene objects for the host and records each object made through Obj, UI or Prefab in the
 * static list made. Scene clears that list, runs a builder, and then gives every public field that
 * a made object's scripts leave unset a placeholder. FillFields finds those fields by reflection
 * and descends into serializable classes from outside the core library. Placeholder turns a
 * field's type into a material, a texture, an AudioSource on the owner, or a named child that
 * carries the wanted component. The button helpers set the control and the method name that the
 * button scripts call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Makes scene objects as the scene files would, and fills the inspector fields a scene leaves
	/// unset with blank placeholders (an empty child, a blank material) so the scripts can run.
	/// </summary>
	public static class Make
	{
		/// <summary>
		/// Holds the objects made since Scene last cleared it. Placeholder children made while
		/// filling are added here too, but the loop in Scene never visits them.
		/// </summary>
		static List<GameObject> made = new List<GameObject>();

		public static GameObject Obj(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			// With false, the child keeps its local position, rotation and scale as given instead
			// of keeping its world pose.
			go.transform.SetParent(parent, false);
			made.Add(go);
			return go;
		}

		public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = Obj(name, parent);
			go.transform.localPosition = localPosition;
			return go;
		}

		public static GameObject Inactive(string name, Transform parent)
		{
			GameObject go = Obj(name, parent);
			go.SetActive(false);
			return go;
		}

		public static GameObject UI(string name, Transform parent)
		{
			// Creating the object with a RectTransform gives UI components the transform they
			// expect, and it lets a caller cast transform to RectTransform.
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			made.Add(go);
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component
		{
			return go.AddComponent<T>();
		}

		/// <summary>
		/// Marks a material whose art shows words; the screen prints them.
		/// </summary>
		public const string PictureMark = "picture: ";

		/// <summary>
		/// The words travel in the material's name. Picture("Gold trophy") is named "picture: Gold
		/// trophy", and Runner.Screen strips the mark and prints "[Gold trophy]".
		/// </summary>
		public static Material Picture(string words)
		{
			return new Material(PictureMark + words);
		}

		public static MeshRenderer Renderer(GameObject go)
		{
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			// The material is named after the object, so it starts with PictureMark only if the
			// object's name does. An ordinary face is therefore never printed as a picture.
			renderer.sharedMaterial = new Material(go.name);
			return renderer;
		}

		public static TextMesh Text(string name, Transform parent, string text)
		{
			GameObject go = Obj(name, parent);
			// The renderer comes first, so the text has a material whose alpha, together with the
			// renderer's enabled state, decides in Runner.Drawn whether the text is printed.
			Renderer(go);
			TextMesh mesh = go.AddComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		public static UnityEngine.UI.Text UIText(string name, Transform parent, string text)
		{
			UnityEngine.UI.Text ui = UI(name, parent).AddComponent<UnityEngine.UI.Text>();
			ui.text = text;
			return ui;
		}

		/// <summary>
		/// An object that takes a tap: a collider for the touch's ray and a drawn face.
		/// </summary>
		public static GameObject Tappable(string name, Transform parent)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<BoxCollider>();
			Renderer(go);
			return go;
		}

		/// <summary>
		/// The scripts' generic button: calls the named method on its control.
		/// </summary>
		public static Button Button(string name, Transform parent, MonoBehaviour control, string method)
		{
			Button button = Tappable(name, parent).AddComponent<Button>();
			button.control = control;
			button.methodToCall = method;
			return button;
		}

		public static MMButton MMButton(string name, Transform parent, MMControl control, string method)
		{
			MMButton button = Tappable(name, parent).AddComponent<MMButton>();
			button.control = control;
			button.methodToCall = method;
			return button;
		}

		public static MenuButton MenuButton(string name, Transform parent, UIControl control, string method)
		{
			MenuButton button = Tappable(name, parent).AddComponent<MenuButton>();
			button.control = control;
			button.methodToCall = method;
			return button;
		}

		/// <summary>
		/// An Animation already on the object is reused. Each name then gets a new empty clip, so a
		/// second call adds more clips instead of replacing the component.
		/// </summary>
		public static Animation Animation(GameObject go, params string[] clips)
		{
			Animation animation = go.GetComponent<Animation>();
			if (animation == null)
			{
				animation = go.AddComponent<Animation>();
			}
			foreach (string clip in clips)
			{
				animation.AddClip(new AnimationClip(), clip);
			}
			return animation;
		}

		public static GameObject Prefab(string name)
		{
			// A prefab has no parent and also goes into made, so a prefab built inside a Scene
			// builder gets its unset fields filled like any scene object.
			GameObject go = Obj(name, null);
			Engine.Prefab(go);
			return go;
		}

		/// <summary>
		/// Runs a scene builder, then fills what it left unset.
		/// </summary>
		public static void Scene(Action build)
		{
			// Clearing first limits filling to the objects this builder makes.
			made.Clear();
			build();
			// ToArray takes a snapshot because Placeholder adds children to made during the loop.
			// Enumerating the live list would throw once it changed.
			foreach (GameObject go in made.ToArray())
			{
				foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
				{
					FillFields(script, go);
				}
			}
			made.Clear();
		}

		static bool Fillable(Type type)
		{
			// These are the kinds Placeholder can make. Any Renderer or Texture subtype also
			// counts, and an array of a fillable element type gets an empty array.
			return type == typeof(GameObject) || type == typeof(Transform) || typeof(Renderer).IsAssignableFrom(type)
				|| type == typeof(TextMesh) || type == typeof(Material) || typeof(Texture).IsAssignableFrom(type)
				|| type == typeof(AudioSource) || type == typeof(Animation) || type == typeof(Camera)
				|| type == typeof(UnityEngine.UI.Text) || type == typeof(UnityEngine.UI.Scrollbar) || type == typeof(RectTransform);
		}

		static void FillFields(object target, GameObject owner)
		{
			foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// Fields declared in the engine's own assembly, such as those of Component's base
				// types, and readonly fields are never touched.
				if (field.DeclaringType.Assembly == typeof(Component).Assembly || field.IsInitOnly)
				{
					continue;
				}
				Type type = field.FieldType;
				object value = field.GetValue(target);
				// A field counts as set unless it is null or holds a UnityEngine.Object whose bool
				// conversion is false, as a destroyed object's is.
				if (value != null && !(value is UnityEngine.Object && !(UnityEngine.Object)value))
				{
					// A serializable class that is already set still has its own fields filled, so
					// a nested field such as a reference on an inner settings object gets a
					// placeholder too.
					if (type.IsDefined(typeof(SerializableAttribute), false) && type.IsClass && type.Assembly != typeof(object).Assembly)
					{
						FillFields(value, owner);
					}
					continue;
				}
				if (type.IsArray && Fillable(type.GetElementType()))
				{
					// The array is empty, so scripts that loop over it run zero times.
					field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (Fillable(type))
				{
					field.SetValue(target, Placeholder(type, field.Name, owner));
				}
				else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
				{
					// Passing true lets Activator use a non-public parameterless constructor. The
					// new instance is then filled on the same owner.
					object inner = Activator.CreateInstance(type, true);
					field.SetValue(target, inner);
					FillFields(inner, owner);
				}
			}
		}

		static object Placeholder(Type type, string name, GameObject owner)
		{
			// A material is named after its field, for example "trophyMat", so it never reads as a
			// picture.
			if (type == typeof(Material))
			{
				return new Material(name);
			}
			if (typeof(Texture).IsAssignableFrom(type))
			{
				return new Texture2D(1, 1);
			}
			// An AudioSource goes on the owner itself, not on a child.
			if (type == typeof(AudioSource))
			{
				return owner.AddComponent<AudioSource>();
			}
			// All other kinds get a child named after the field, under the owner. The child is a
			// UI object for RectTransform, Text and Scrollbar fields and a plain object otherwise.
			// A GameObject field named menu gets an empty child called "menu".
			GameObject child = type == typeof(RectTransform) || type == typeof(UnityEngine.UI.Text) || type == typeof(UnityEngine.UI.Scrollbar) ? UI(name, owner.transform) : Obj(name, owner.transform);
			if (type == typeof(GameObject))
			{
				return child;
			}
			if (type == typeof(Transform) || type == typeof(RectTransform))
			{
				return child.transform;
			}
			if (typeof(Renderer).IsAssignableFrom(type))
			{
				return Renderer(child);
			}
			if (type == typeof(TextMesh))
			{
				// A TextMesh child gets a renderer first, as Make.Text does. Then it falls through
				// to AddComponent below.
				Renderer(child);
			}
			// This covers TextMesh, Animation, Camera, UI Text and Scrollbar. The component is
			// added to the fresh child and returned as an object.
			return child.AddComponent(type);
		}
	}
}
