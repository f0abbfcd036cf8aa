// Stand-in for Unity's 2D physics, kept plain: box and circle colliders as rectangles, bodies that
// move by velocity and gravity and stop at solid surfaces, trigger and collision messages, and the
// area, line and ray queries by layer mask. 3D physics has no colliders: Physics.Raycast finds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 center;

		internal virtual Vector2 Extents { get { return Vector2.zero; } }
		// The collider's rectangle in world space: min and max corners.
		internal void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale;
			Vector2 e = Extents, c = transform.TransformPoint(center);
			e = new Vector2(Math.Abs(e.x * s.x), Math.Abs(e.y * s.y));
			min = c - e;
			max = c + e;
		}
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
		internal Rigidbody2D Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody2D != null)
						return t.gameObject.rigidbody2D;
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Extents { get { return size * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// Extents are those of the circle's bounding square, so overlap, area, line and ray tests
		/// treat the circle as a box. Unity's CircleCollider2D is a true circle, which its corner
		/// regions miss.
		/// </summary>
		internal override Vector2 Extents { get { return new Vector2(radius, radius); } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>
		/// Gravity is fixed and private in this stub. In Unity, Physics2D.gravity is a public
		/// property that can be set.
		/// </summary>
		static readonly Vector2 gravity = new Vector2(0, -9.81f);
		const float Skin = 0.01f;
		static HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		// The live colliders, those on a layer in layerMask.
		static List<Collider2D> Colliders(int layerMask = ~0)
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.all)
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (Component c in go.components)
						if (c is Collider2D && ((Collider2D)c).Live)
							list.Add((Collider2D)c);
			return list;
		}

		static bool Overlap(Collider2D a, Collider2D b, float skin)
		{
			Vector2 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x < bmax.x + skin && bmin.x < amax.x + skin && amin.y < bmax.y + skin && bmin.y < amax.y + skin;
		}

		static bool Solid(Collider2D c) { return !c.isTrigger; }

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Colliders();
			foreach (GameObject go in Engine.all.ToArray())
			{
				Rigidbody2D body = go.activeInHierarchy ? go.rigidbody2D : null;
				if (body == null)
					continue;
				if (!body.isKinematic)
					body.velocity += gravity * body.gravityScale * dt;
				Move(body, colliders, new Vector2(body.velocity.x * dt, 0), true);
				Move(body, colliders, new Vector2(0, body.velocity.y * dt), false);
			}
			foreach (GameObject go in Engine.all.ToArray())
			{
				Rigidbody body = go.activeInHierarchy ? go.rigidbody : null;
				if (body != null && !body.isKinematic)
				{
					if (body.useGravity)
						body.velocity += (Vector3)gravity * dt;
					// Only velocity is integrated here, so angularVelocity never turns the body,
					// unlike Unity, which rotates a 3D rigidbody by it.
					go.transform.position += body.velocity * dt;
				}
			}
			SendContacts(Colliders());
		}

		// Moves a body along one axis; a dynamic body with a solid collider stops at a solid surface.
		static void Move(Rigidbody2D body, List<Collider2D> colliders, Vector2 delta, bool xAxis)
		{
			if (delta == Vector2.zero)
				return;
			Transform t = body.transform;
			t.position = t.position + (Vector3)delta;
			if (body.isKinematic)
				return;
			foreach (Collider2D own in colliders)
			{
				if (!Solid(own) || own.Body != body || !own.Live)
					continue;
				foreach (Collider2D other in colliders)
				{
					if (!Solid(other) || !other.Live || other.Body == body || !Overlap(own, other, -1e-4f))
						continue;
					Vector2 amin, amax, bmin, bmax;
					own.Bounds(out amin, out amax);
					other.Bounds(out bmin, out bmax);
					float d = xAxis ? (delta.x > 0 ? bmin.x - amax.x : bmax.x - amin.x) : (delta.y > 0 ? bmin.y - amax.y : bmax.y - amin.y);
					t.position = t.position + (xAxis ? new Vector3(d, 0, 0) : new Vector3(0, d, 0));
					body.velocity = xAxis ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
				}
			}
		}

		static void SendContacts(List<Collider2D> colliders)
		{
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ba = a.Body, bb = b.Body;
					if ((ba == null && bb == null) || ba == bb)
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (Overlap(a, b, trigger ? 0 : Skin))
						now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in now)
			{
				bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
				bool stay = contacts.Contains(pair);
				if (trigger)
					Send(pair.Key, pair.Value, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D", false);
				else
					Send(pair.Key, pair.Value, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", true);
			}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in contacts)
				if (!now.Contains(pair) && pair.Key.Live && pair.Value.Live)
				{
					bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
					Send(pair.Key, pair.Value, trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", !trigger);
				}
			contacts = now;
		}

		static void Send(Collider2D a, Collider2D b, string message, bool collision)
		{
			Deliver(a.gameObject, message, collision ? (object)new Collision2D { collider = b } : b);
			Deliver(b.gameObject, message, collision ? (object)new Collision2D { collider = a } : a);
		}

		static void Deliver(GameObject go, string message, object arg)
		{
			if (go.destroyed)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Call(c, message, arg);
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
		{
			Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			return Colliders(layerMask).FindAll(c =>
			{
				Vector2 cmin, cmax;
				c.Bounds(out cmin, out cmax);
				return cmin.x <= max.x && min.x <= cmax.x && cmin.y <= max.y && min.y <= cmax.y;
			}).ToArray();
		}

		/// <summary>The nearest collider on the segment from start to end (one that holds start counts).</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			foreach (Collider2D c in Colliders(layerMask))
			{
				Vector2 min, max;
				c.Bounds(out min, out max);
				float t;
				if (SegmentHits(start, end, min, max, out t) && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D { collider = c };
				}
			}
			return best;
		}

		static bool SegmentHits(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float enter)
		{
			float t0 = 0, t1 = 1;
			enter = 0;
			float[] p = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(d[i]) < 1e-7f)
				{
					if (p[i] < lo[i] || p[i] > hi[i])
						return false;
					continue;
				}
				float ta = (lo[i] - p[i]) / d[i], tb = (hi[i] - p[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(ta, tb));
				t1 = Math.Min(t1, Math.Max(ta, tb));
				if (t0 > t1)
					return false;
			}
			enter = t0;
			return true;
		}

		/// <summary>The collider under the ray: rays from the camera run along z, so the one that holds the ray's x and y, nearest in z.</summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestZ = float.MaxValue;
			foreach (Collider2D c in Colliders(layerMask))
			{
				Vector2 min, max;
				c.Bounds(out min, out max);
				float z = c.transform.position.z;
				// The ray's direction and the distance argument are ignored here. Unity's
				// GetRayIntersection reports only colliders within distance along the ray.
				if (ray.origin.x >= min.x && ray.origin.x <= max.x && ray.origin.y >= min.y && ray.origin.y <= max.y && z < bestZ)
				{
					bestZ = z;
					best = new RaycastHit2D { collider = c };
				}
			}
			return best;
		}

		internal static void Reset() { contacts.Clear(); }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.layers, layerName); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collider : Component { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
