// Stands in for the Unity engine's physics, plainly: bodies fall and fly, colliders are boxes
// aligned with the axes (a sphere as its bounding box), and each fixed step sends OnTriggerEnter or
// OnCollisionEnter to both sides once per new overlap, testing the path of the step so that fast
// thin colliders are met. No bounce, no friction. Written from the game's calls; not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>
		/// An impulse, the one mode the game uses, changes the velocity at once by force / mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force / mass;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalExtents { get { return Vector3.zero; } }

		/// <summary>
		/// The collider's box in the world, its centre at the given position of its object.
		/// </summary>
		internal void WorldBox(Vector3 objectPosition, out Vector3 center, out Vector3 extents)
		{
			Vector3 scale = transform.lossyScale;
			center = objectPosition + transform.rotation * Vector3.Scale(scale, LocalCenter);
			Vector3 e = Vector3.Scale(scale, LocalExtents);
			extents = new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return size / 2; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return Vector3.one * radius; } }
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Clear()
		{
			touching.Clear();
		}

		internal static void Forget(Component component)
		{
			touching.RemoveWhere(delegate(KeyValuePair<Collider, Collider> p) { return p.Key == component || p.Value == component || p.Key == null || p.Value == null; });
		}

		static List<Collider> ActiveColliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.activeInHierarchy)
				{
					foreach (Collider c in go.GetComponents<Collider>())
					{
						if (c.enabled)
						{
							colliders.Add(c);
						}
					}
				}
			}
			return colliders;
		}

		/// <summary>
		/// Moves the dynamic bodies one step and reports the overlaps their paths make.
		/// </summary>
		internal static void Step(float dt)
		{
			List<Collider> colliders = ActiveColliders();
			HashSet<Collider> active = new HashSet<Collider>(colliders);
			touching.RemoveWhere(delegate(KeyValuePair<Collider, Collider> p) { return !active.Contains(p.Key) || !active.Contains(p.Value); });
			foreach (Collider own in colliders.ToArray())
			{
				Rigidbody body = own.GetComponent<Rigidbody>();
				if (body == null || body.isKinematic)
				{
					touching.RemoveWhere(delegate(KeyValuePair<Collider, Collider> p) { return p.Key == own; });
					continue;
				}
				if (body.useGravity)
				{
					body.velocity += gravity * dt;
				}
				Vector3 start = body.transform.position;
				Vector3 end = start + body.velocity * dt;
				body.transform.position = end;
				Vector3 startCenter;
				Vector3 extents;
				own.WorldBox(start, out startCenter, out extents);
				Vector3 move = end - start;
				foreach (Collider other in colliders)
				{
					if (other == own || other.gameObject == own.gameObject || !own || !other)
					{
						continue;
					}
					Vector3 otherCenter;
					Vector3 otherExtents;
					other.WorldBox(other.transform.position, out otherCenter, out otherExtents);
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(own, other);
					float hit;
					if (SegmentHitsBox(startCenter, move, otherCenter, otherExtents + extents, out hit))
					{
						if (touching.Add(pair))
						{
							Report(own, other);
						}
					}
					else
					{
						touching.Remove(pair);
					}
				}
			}
		}

		static void Report(Collider a, Collider b)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Collision withB = new Collision();
				withB.collider = b;
				Collision withA = new Collision();
				withA.collider = a;
				a.gameObject.SendMessage("OnCollisionEnter", withB, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnCollisionEnter", withA, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// Whether the segment from start along move meets the box, and where (0 to 1 along it).
		/// </summary>
		static bool SegmentHitsBox(Vector3 start, Vector3 move, Vector3 center, Vector3 extents, out float enter)
		{
			enter = 0;
			float leave = 1;
			for (int axis = 0; axis < 3; axis++)
			{
				float min = center[axis] - extents[axis];
				float max = center[axis] + extents[axis];
				if (Mathf.Abs(move[axis]) < 1e-7f)
				{
					if (start[axis] < min || start[axis] > max)
					{
						return false;
					}
					continue;
				}
				float t1 = (min - start[axis]) / move[axis];
				float t2 = (max - start[axis]) / move[axis];
				enter = Mathf.Max(enter, Mathf.Min(t1, t2));
				leave = Mathf.Min(leave, Mathf.Max(t1, t2));
				if (enter > leave)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The nearest collider on the ray within the distance, on the layers of the mask.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = Mathf.Min(distance, 1e6f);
			bool found = false;
			foreach (Collider c in ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector3 center;
				Vector3 extents;
				c.WorldBox(c.transform.position, out center, out extents);
				float enter;
				if (SegmentHitsBox(ray.origin, ray.direction * nearest, center, extents, out enter) && enter * nearest <= nearest)
				{
					nearest = enter * nearest;
					hitInfo.collider = c;
					hitInfo.distance = nearest;
					hitInfo.point = ray.origin + ray.direction * nearest;
					found = true;
				}
			}
			return found;
		}
	}
}
