// Stand-in for Unity's physics, on boxes only: every collider is the box of its transform
// (BoxCollider's center and size; a capsule's box around it). Raycasts hit those boxes, and the
// physics step sends OnTriggerEnter to both sides when a trigger box first overlaps another box
// (one side having a Rigidbody, as in Unity), honouring IgnoreLayerCollision. Rigidbody and
// forces are plain fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public class Collider : Component
	{
		private bool isEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 BoxSize { get { return Vector3.one; } }

		internal bool Live { get { return isEnabled && !destroyed && gameObject.active; } }

		public Bounds bounds
		{
			get
			{
				Vector3 e = BoxSize * 0.5f, min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(BoxCenter + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 o = transform.InverseTransformPoint(ray.origin) - BoxCenter;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - BoxCenter - o;
			Vector3 e = BoxSize * 0.5f;
			// A ray that starts inside the box hits at distance 0 with a zero normal (axis stays
			// -1), whereas Unity's raycasts do not detect a collider whose inside the ray starts
			// from.
			float tmin = 0, tmax = distance;
			int axis = -1;
			float sign = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < -e[i] || o[i] > e[i]) return false;
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				float s = -1;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			Vector3 n = Vector3.zero;
			if (axis >= 0) n[axis] = sign;
			hit = new RaycastHit { collider = this, distance = tmin, point = ray.GetPoint(tmin), normal = transform.TransformDirection(n).normalized };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 BoxCenter { get { return center; } }
		internal override Vector3 BoxSize { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		public int direction = 1;
		internal override Vector3 BoxCenter { get { return center; } }
		/// <summary>
		/// The capsule is tested as its bounding box: with radius 0.5 and height 2 along y, it is a
		/// 1×2×1 box, so rounded ends are hit where Unity's capsule would be missed.
		/// </summary>
		internal override Vector3 BoxSize
		{
			get { Vector3 s = new Vector3(2 * radius, 2 * radius, 2 * radius); s[direction] = Math.Max(height, 2 * radius); return s; }
		}
	}

	/// <summary>
	/// A MeshCollider here is a unit box at the object's origin, unlike Unity, which tests the mesh
	/// itself.
	/// </summary>
	public class MeshCollider : Collider { }

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force / mass : force * Time.fixedDeltaTime / mass; }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(x, y, z, ForceMode.Force); }
		/// <summary>
		/// The mode is ignored and the torque is divided by mass alone, whereas Unity uses the
		/// body's inertia tensor and honours the mode.
		/// </summary>
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode) { angularVelocity += transform.TransformDirection(new Vector3(x, y, z)) / mass; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static readonly HashSet<int> ignored = new HashSet<int>();
		private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			int k1 = a * 32 + b, k2 = b * 32 + a;
			if (ignore) { ignored.Add(k1); ignored.Add(k2); } else { ignored.Remove(k1); ignored.Remove(k2); }
		}

		internal static IEnumerable<Collider> All()
		{
			foreach (GameObject g in Host.objects.ToArray())
				if (g.active)
					foreach (Component c in g.components)
						if (c is Collider col && col.Live) yield return col;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			return Raycast(ray, out hit, distance, layerMask, All());
		}

		internal static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask, IEnumerable<Collider> colliders)
		{
			hit = new RaycastHit();
			bool any = false;
			foreach (Collider c in colliders)
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Raycast(ray, out RaycastHit h, distance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
			}
			return any;
		}

		private static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
			return null;
		}

		/// <summary>One physics step: OnTriggerEnter for trigger boxes that start overlapping.</summary>
		internal static void Step()
		{
			List<Collider> all = All().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody ra = Body(a), rb = Body(b);
					if (ra == null && rb == null || ra == rb) continue;
					if (ignored.Contains(a.gameObject.layer * 32 + b.gameObject.layer)) continue;
					// The overlap test uses world axis-aligned bounds, so rotated boxes can
					// overlap here where Unity's oriented shapes would not touch.
					if (!a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
				}
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
			{
				if (!pair.Item1.Live || !pair.Item2.Live) continue;
				Send(pair.Item1, "OnTriggerEnter", pair.Item2);
				Send(pair.Item2, "OnTriggerEnter", pair.Item1);
			}
			touching.Clear();
			foreach (var p in now) touching.Add(p);
		}

		private static void Send(Collider to, string message, Collider other)
		{
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Host.Call(mb, message, other);
		}
	}
}
