// Stand-in for the Unity engine: box colliders, 3D raycasts and 2D linecasts against them, 2D trigger overlaps, layer masks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.m_Mask = i; return m; }
	}

	public class Collision { public Collider collider; public GameObject gameObject; public Transform transform; }

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>
		/// Only BoxCollider overrides this, so in this stub rays pass through every other kind of
		/// collider, unlike Unity, where sphere, capsule and mesh colliders are hit too.
		/// </summary>
		internal virtual bool Hit(Vector3 o, Vector3 d, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				return b;
			}
		}
		// The ray goes into the box's own space, where the box is axis aligned; slab test there.
		internal override bool Hit(Vector3 o, Vector3 d, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Transform t = transform;
			Vector3 lo = t.InverseTransformPoint(o) - center, ld = t.InverseTransformPoint(o + d) - t.InverseTransformPoint(o);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				float h = Mathf.Abs(size[i]) * 0.5f;
				if (Mathf.Abs(ld[i]) < 1e-9f) { if (Mathf.Abs(lo[i]) > h) return false; continue; }
				float t1 = (-h - lo[i]) / ld[i], t2 = (h - lo[i]) / ld[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0f) return false;
			Vector3 n = Vector3.zero;
			n[axis] = ld[axis] > 0f ? -1f : 1f;
			hit.point = o + d * tmin;
			hit.distance = tmin;
			hit.normal = t.TransformDirection(n).normalized;
			hit.m_Collider = this;
			return true;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = -1, IgnoreRaycastLayer = 1 << 2;
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> r = new List<RaycastHit>();
			direction = direction.normalized;
			foreach (GameObject g in EngineHost.Live(true))
				if ((layerMask & (1 << g.layer)) != 0)
					foreach (Collider c in g.GetComponents<Collider>())
					{
						RaycastHit h;
						if (c.enabled && c.Hit(origin, direction, out h) && h.distance <= maxDistance) r.Add(h);
					}
			// Hits come back nearest first in this stub, while Unity promises no order for
			// RaycastAll results.
			r.Sort((a, b) => a.distance.CompareTo(b.distance));
			return r.ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] a = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = a.Length > 0 ? a[0] : new RaycastHit();
			return a.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(ray.origin, ray.direction, out h, maxDistance, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Linecast(start, end, out h, layerMask); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one, center;
		public Vector2 offset { get { return center; } set { center = value; } }
		// World corners (x, y): the box is the parallelogram c[0] + u*(c[1]-c[0]) + v*(c[3]-c[0]), u, v in 0..1.
		internal Vector2[] Corners()
		{
			Vector2[] c = new Vector2[4];
			for (int i = 0; i < 4; i++)
			{
				Vector2 s = new Vector2((i == 1 || i == 2) ? 0.5f : -0.5f, i >= 2 ? 0.5f : -0.5f);
				c[i] = transform.TransformPoint(center + new Vector2(size.x * s.x, size.y * s.y));
			}
			return c;
		}
		public override Bounds bounds
		{
			get
			{
				Vector2[] c = Corners();
				Bounds b = new Bounds(new Vector3(c[0].x, c[0].y, transform.position.z), Vector3.zero);
				foreach (Vector2 p in c) b.Encapsulate(new Vector3(p.x, p.y, transform.position.z));
				return b;
			}
		}
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;
		public Vector2 point, normal;
		public float fraction, distance;
		public Collider2D collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D h) { return h.m_Collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = -1;
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D best = new RaycastHit2D();
			best.fraction = float.PositiveInfinity;
			Vector2 d = end - start;
			foreach (BoxCollider2D b in Colliders())
			{
				if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
				Vector2[] c = Corners(b);
				Vector2 e1 = c[1] - c[0], e2 = c[3] - c[0];
				float det = e1.x * e2.y - e1.y * e2.x;
				if (Mathf.Abs(det) < 1e-12f) continue;
				Vector2 so = Local(start - c[0], e1, e2, det), dl = Local(d, e1, e2, det);
				float tmin = 0f, tmax = 1f;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 2 && !miss; i++)
				{
					if (Mathf.Abs(dl[i]) < 1e-12f) { miss = so[i] < 0f || so[i] > 1f; continue; }
					float t1 = -so[i] / dl[i], t2 = (1f - so[i]) / dl[i];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tmin) { tmin = t1; axis = i; }
					if (t2 < tmax) tmax = t2;
					miss = tmin > tmax;
				}
				if (miss || tmin >= best.fraction) continue;
				best.m_Collider = b;
				best.fraction = tmin;
				best.point = start + d * tmin;
				best.distance = d.magnitude * tmin;
				Vector2 edge = axis == 0 ? e2 : e1, n = new Vector2(-edge.y, edge.x).normalized;
				best.normal = axis < 0 ? -d.normalized : (Vector2.Dot(n, d) > 0f ? -n : n);
			}
			if (best.m_Collider == null) best.fraction = 0f;
			return best;
		}
		static Vector2 Local(Vector2 p, Vector2 e1, Vector2 e2, float det) { return new Vector2((p.x * e2.y - p.y * e2.x) / det, (e1.x * p.y - e1.y * p.x) / det); }
		static Vector2[] Corners(BoxCollider2D b) { return b.Corners(); }

		/// <summary>
		/// Only enabled BoxCollider2D components take part in 2D linecasts and triggers here,
		/// unlike Unity, where every Collider2D shape counts.
		/// </summary>
		static List<BoxCollider2D> Colliders()
		{
			List<BoxCollider2D> r = new List<BoxCollider2D>();
			foreach (GameObject g in EngineHost.Live(true))
				foreach (BoxCollider2D b in g.GetComponents<BoxCollider2D>()) if (b.enabled) r.Add(b);
			return r;
		}

		// Separating axis test of two parallelograms.
		static bool Overlap(Vector2[] a, Vector2[] b)
		{
			foreach (Vector2[] poly in new Vector2[][] { a, b })
				for (int i = 0; i < 2; i++)
				{
					Vector2 e = poly[i + 1] - poly[i], n = new Vector2(-e.y, e.x);
					float amin = float.MaxValue, amax = float.MinValue, bmin = float.MaxValue, bmax = float.MinValue;
					foreach (Vector2 p in a) { float v = Vector2.Dot(n, p); amin = Mathf.Min(amin, v); amax = Mathf.Max(amax, v); }
					foreach (Vector2 p in b) { float v = Vector2.Dot(n, p); bmin = Mathf.Min(bmin, v); bmax = Mathf.Max(bmax, v); }
					if (amax < bmin || bmax < amin) return false;
				}
			return true;
		}

		/// <summary>
		/// Only OnTriggerEnter2D is sent, with no OnTriggerStay2D or OnTriggerExit2D, and neither
		/// object needs a Rigidbody2D, unlike Unity.
		/// </summary>
		internal static void StepTriggers(HashSet<long> overlaps)
		{
			List<BoxCollider2D> all = Colliders();
			List<Vector2[]> corners = all.ConvertAll(Corners);
			HashSet<long> now = new HashSet<long>();
			List<BoxCollider2D[]> entered = new List<BoxCollider2D[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					if (!all[i].isTrigger && !all[j].isTrigger) continue;
					if (all[i].gameObject == all[j].gameObject || !Overlap(corners[i], corners[j])) continue;
					long key = ((long)Math.Min(all[i].id, all[j].id) << 32) | (uint)Math.Max(all[i].id, all[j].id);
					now.Add(key);
					if (!overlaps.Contains(key)) entered.Add(new BoxCollider2D[] { all[i], all[j] });
				}
			overlaps.Clear();
			overlaps.UnionWith(now);
			foreach (BoxCollider2D[] p in entered)
			{
				if (p[0]) EngineHost.Send(p[0].gameObject, "OnTriggerEnter2D", p[1], true, SendMessageOptions.DontRequireReceiver, null);
				if (p[1]) EngineHost.Send(p[1].gameObject, "OnTriggerEnter2D", p[0], true, SendMessageOptions.DontRequireReceiver, null);
			}
		}
	}
}
