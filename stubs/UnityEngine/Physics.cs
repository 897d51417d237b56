// Stand-in for the Unity 4 player on Android: sphere and box colliders, rays, overlaps, triggers and
// collisions, and rigidbodies that move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody; return null; }
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal virtual float Distance(Vector3 p) { return Vector3.Distance(p, bounds.center); }
		internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.up; return false; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2); } }
		internal override float Distance(Vector3 p) { return Mathf.Max(0, Vector3.Distance(p, bounds.center) - WorldRadius); }
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c = bounds.center, oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			distance = 0; normal = Vector3.up;
			// A ray that starts inside the sphere doesn't hit it.
			if (disc < 0 || q <= 0) return false;
			distance = -b - Mathf.Sqrt(disc);
			if (distance < 0) return false;
			normal = (ray.GetPoint(distance) - c).normalized;
			return true;
		}
	}

	// An axis-aligned box: the object's rotation is not applied.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
		internal override float Distance(Vector3 p)
		{
			Bounds b = bounds;
			var q = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
			return Vector3.Distance(p, q);
		}
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			Bounds b = bounds;
			float tmin = 0, tmax = float.MaxValue;
			int axis = -1;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			distance = 0; normal = Vector3.up;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			// A ray that starts inside the box doesn't hit it.
			if (axis < 0) return false;
			distance = tmin;
			normal = (axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward) * -Math.Sign(d[axis]);
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Ignores position, mass and force mode: the force times the fixed step goes straight into
		/// velocity with no torque, while Unity divides by mass and turns the offset from the
		/// centre of mass into torque.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { if (!isKinematic) velocity += force * Time.fixedStep; }
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		static List<Collider> Colliders()
		{
			return Scene.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			RaycastHit[] all = RaycastAll(ray, distance);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				float d; Vector3 n;
				// Triggers are never hit here, while Unity 4 raycasts hit triggers by default.
				if (!c.isTrigger && c.Cast(ray, out d, out n) && d <= distance)
					hits.Add(new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c });
			}
			// Hits come back nearest first, while Unity gives RaycastAll hits in no set order.
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => c.Distance(position) <= radius).ToArray();
		}

		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add(Tuple.Create(a, b));
			ignored.Add(Tuple.Create(b, a));
		}

		static bool Overlap(Collider a, Collider b)
		{
			var sa = a as SphereCollider;
			var sb = b as SphereCollider;
			if (sb != null) return a.Distance(sb.bounds.center) <= sb.bounds.extents.x;
			if (sa != null) return b.Distance(sa.bounds.center) <= sa.bounds.extents.x;
			Bounds x = a.bounds, y = b.bounds;
			return x.min.x <= y.max.x && x.max.x >= y.min.x && x.min.y <= y.max.y && x.max.y >= y.min.y && x.min.z <= y.max.z && x.max.z >= y.min.z;
		}

		// Moves rigidbodies by their velocity, then tells both objects of each pair that starts to overlap.
		internal static void Step()
		{
			foreach (Rigidbody r in Scene.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				if (!r.isKinematic) r.transform.position += r.velocity * Time.deltaTime;
			List<Collider> all = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root || ignored.Contains(Tuple.Create(a, b)) || !Overlap(a, b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					// Only the enter messages are ever sent, never Stay or Exit. A trigger pair
					// fires even when neither side has a rigidbody, where Unity needs one on at
					// least one side.
					if (a.isTrigger || b.isTrigger)
					{
						Scene.Send(new[] { a.gameObject }, "OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						Scene.Send(new[] { b.gameObject }, "OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else if (a.attachedRigidbody != null || b.attachedRigidbody != null)
					{
						Scene.Send(new[] { a.gameObject }, "OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
						Scene.Send(new[] { b.gameObject }, "OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
					}
				}
			touching = now;
		}
	}
}
