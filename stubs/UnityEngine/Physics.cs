// Stand-in for the engine's physics types. Nothing is simulated: colliders have world bounds that
// Physics.Raycast tests, Rigidbody keeps its fields, and the host sends the collision and trigger
// messages (with Collision and ContactPoint) as the physics engine would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
		internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.one);
		public Bounds bounds => Physics.WorldBounds(transform, LocalBounds);
		/// <summary>
		/// A rotated box is tested as its world axis-aligned box, which is larger than the oriented
		/// collider that Unity tests.
		/// </summary>
		internal virtual bool Hit(Ray ray, out float distance) => bounds.IntersectRay(ray, out distance);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBounds => new Bounds(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Bounds LocalBounds => new Bounds(center, Vector3.one * radius * 2);
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			distance = 0;
			if (disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) t = -b + (float)Math.Sqrt(disc);
			if (t < 0) return false;
			// An origin inside the sphere counts as a hit at distance 0, while Unity's raycasts
			// skip colliders that contain the origin.
			distance = q <= 0 ? 0 : t;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public RigidbodyConstraints constraints;
		public bool useGravity = true;
		public float angularDrag = 0.05f;
		/// <summary>
		/// Forces and velocity move nothing here, because no step integrates them as Unity's
		/// physics does.
		/// </summary>
		public void AddForce(Vector3 force) { }
		public void AddTorque(float x, float y, float z, ForceMode mode) { }
	}

	public struct ContactPoint
	{
		public Vector3 normal { get; internal set; }
	}

	/// <summary>What a collision message carries: one contact point between the two objects while they touch,
	/// none once they have separated.</summary>
	public class Collision
	{
		/// <summary>
		/// Unity's Collision also gives the other object, its collider and the relative velocity;
		/// this one keeps only the contacts.
		/// </summary>
		public Collision(GameObject other, GameObject self, bool touching)
		{
			Vector3 a = self.transform.position, b = other.transform.position;
			contacts = touching ? new[] { new ContactPoint { normal = (a - b).normalized } } : new ContactPoint[0];
		}
		public ContactPoint[] contacts { get; }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		/// <summary>The world-space box around a local box under a transform.</summary>
		internal static Bounds WorldBounds(Transform t, Bounds local)
		{
			Vector3 min = local.min, max = local.max;
			Bounds world = new Bounds(t.TransformPoint(min), Vector3.zero);
			for (int i = 1; i < 8; i++)
				world.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
			return world;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in World.LiveObjects())
			{
				if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled && !col.destroyed && col.Hit(ray, out float d) && d <= distance)
						hits.Add(new RaycastHit { collider = col, distance = d });
			}
			// Unity's RaycastAll gives hits in no set order, but these are sorted nearest first.
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance) => RaycastAll(ray, distance, DefaultRaycastLayers);

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray, out hit, distance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);
	}
}
