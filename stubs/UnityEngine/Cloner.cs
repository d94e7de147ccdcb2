// Stands in for the Unity engine's Instantiate: the object tree is copied with its components and
// their serialized fields; references inside the copied tree point at the copies, references outside
// it stay. Written from the game's calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Material material = original as Material;
			if (material != null)
			{
				return new Material(material);
			}
			GameObject source = original as GameObject;
			if (source == null && original is Component)
			{
				source = ((Component)original).gameObject;
			}
			if (source == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Engine.Build(delegate
			{
				copy = CopyTree(source, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position.HasValue ? position.Value : source.transform.position;
				copy.transform.localRotation = rotation.HasValue ? rotation.Value : source.transform.rotation;
				copy.transform.localScale = source.transform.localScale;
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Component from = pair.Key as Component;
					if (from != null && !(from is Transform))
					{
						CopyFields(from, (Component)pair.Value, map);
					}
				}
			});
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform.GetType());
			map[source] = copy;
			if (source.transform is RectTransform)
			{
				((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			}
			map[source.transform] = copy.transform;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelfValue;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component added = copy.AddComponent(component.GetType());
				if (component is Behaviour)
				{
					((Behaviour)added).enabledValue = ((Behaviour)component).enabledValue;
				}
				map[component] = added;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields the engine would serialize: public ones and those marked SerializeField,
		/// of the class and its bases.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), false) || field.DeclaringType.Assembly == typeof(Object).Assembly);
					if (!serialized || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType) || field.Name == "owner")
					{
						continue;
					}
					field.SetValue(to, CopyValue(field.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
			{
				return value;
			}
			Object reference = value as Object;
			if (reference != null)
			{
				Object mapped;
				return map.TryGetValue(reference, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			if (value.GetType().IsValueType)
			{
				return value;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			// In this stub, a field that holds an object of a class without [Serializable] is set
			// to null in the copy. Unity does not serialize such a field, so the field in its
			// clone keeps the value its own constructor or field initializer gave.
			return null;
		}
	}
}
