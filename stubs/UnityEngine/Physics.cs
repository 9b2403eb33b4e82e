// Stand-in for the Unity engine (UnityEngine): Physics queries against collider bounds, colliders, Rigidbody, RaycastHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		/// <summary>
		/// Every collider is tested as a box here, the base class as a unit cube around its
		/// transform, while Unity tests each collider's own shape.
		/// </summary>
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		public virtual Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 c = LocalCenter, e = LocalSize * 0.5f;
				Bounds b = new Bounds(t.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}

		internal virtual bool RaycastLocal(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Transform t = transform;
			Vector3 lo = t.InverseTransformPoint(origin);
			Vector3 ld = t.InverseTransformPoint(origin + direction) - lo;
			Vector3 e = LocalSize * 0.5f;
			float dist;
			Vector3 n;
			if (!Physics.RayBox(lo, ld, LocalCenter - e, LocalCenter + e, out dist, out n) || dist > maxDistance) return false;
			hit.distance = dist;
			hit.point = origin + direction * dist;
			hit.normal = t.TransformDirection(n).normalized;
			hit.collider = this;
			return true;
		}

		internal virtual bool OverlapsSphere(Vector3 center, float radius)
		{
			Transform t = transform;
			Vector3 lc = t.InverseTransformPoint(center);
			Vector3 e = LocalSize * 0.5f;
			Vector3 closest = Vector3.Min(Vector3.Max(lc, LocalCenter - e), LocalCenter + e);
			return (t.TransformPoint(closest) - center).sqrMagnitude <= radius * radius;
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!m_Enabled || !gameObject.activeInHierarchy) return false;
			return RaycastLocal(ray.origin, ray.direction, maxDistance, out hitInfo);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public float maxAngularVelocity = 7f;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		static Vector3 Delta(Vector3 f, float m, ForceMode mode)
		{
			m = m > 0f ? m : 1f;
			switch (mode)
			{
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / m;
				case ForceMode.VelocityChange: return f;
				default: return f / m * Time.fixedDeltaTime;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			// Velocity changes at once here, while Unity applies added forces during the next
			// physics step.
			velocity += Delta(force, mass, mode);
		}
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic || freezeRotation) return;
			// Torque is divided by mass like a linear force, with no inertia tensor and no centre
			// of mass offset, unlike Unity, which uses the body's inertia.
			angularVelocity = Vector3.ClampMagnitude(angularVelocity + Delta(torque, mass, mode), maxAngularVelocity);
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0f || axis < 0) return false;
			distance = tmin;
			normal[axis] = d[axis] > 0f ? -1f : 1f;
			return true;
		}

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (GameObject go in Host.SceneObjects())
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if (col != null && col.enabled && !col.m_Destroyed) yield return col;
				}
			}
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude < 1e-12f) return hits.ToArray();
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit h;
				if (c.RaycastLocal(origin, dir, distance, out h)) hits.Add(h);
			}
			// Hits are sorted nearest first here, while Unity gives RaycastAll results in no set
			// order, so code that relies on this order works only with the stub.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if (c.OverlapsSphere(position, radius)) r.Add(c);
			return r.ToArray();
		}
	}
}
