// Stands in for the Unity engine's Transform and RectTransform, written from the game's calls; not
// the engine's code. Scales ignore rotation, which is all the game's scenes need.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// In this stub anchoredPosition is just the local position's x and y, with z kept; in Unity it
	/// is measured from the point the anchors set within the parent, so the two agree only when
	/// that point lies at the parent's pivot.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// A child by name, or a path of names separated by '/'.
		/// </summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform)
			{
				return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			Engine.HierarchyActivityChanged(gameObject, wasActive);
		}

		internal void Detach()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform = null;
			}
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		Vector3 LocalToParent(Vector3 point)
		{
			return localPosition + localRotation * Vector3.Scale(localScale, point);
		}

		Vector3 ParentToLocal(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = LocalToParent(point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return ParentToLocal(parentTransform == null ? point : parentTransform.InverseTransformPoint(point));
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			position += rotation * new Vector3(x, y, z);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	/// <summary>
	/// The transform of a UI object: its size and its place within its parent.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
