// Stands in for Unity's physics components: Rigidbody and the Box, Capsule and Sphere colliders.
// Stubs.Engine reports trigger contacts from the world axis-aligned boxes these colliders give.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		// The local centre and half extents of the collider's box.
		internal abstract Vector3 Center { get; }
		internal abstract Vector3 Half { get; }

		internal (Vector3 min, Vector3 max) WorldBox()
		{
			Vector3 c = transform.TransformPoint(Center), h = Half, e = Vector3.zero;
			foreach (Vector3 axis in new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) })
			{
				Vector3 d = transform.TransformPoint(Center + axis) - c;
				e += new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z));
			}
			return (c - e, c + e);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Half { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Half { get { return Vector3.one * radius; } }
	}

	// direction: 0 = x, 1 = y, 2 = z.
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;

		internal override Vector3 Center { get { return center; } }

		internal override Vector3 Half
		{
			get
			{
				float along = Math.Max(height / 2, radius);
				return new Vector3(direction == 0 ? along : radius, direction == 1 ? along : radius, direction == 2 ? along : radius);
			}
		}
	}
}
