// Stand-in for Unity's 2D physics (Rigidbody2D, circle and box colliders, trigger messages), the 3D raycast
// against BoxColliders, and the orthographic Camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component
	{
		[SerializeField] public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;

		/// <summary>
		/// Adds the torque straight to angular velocity; Unity applies it as a force scaled by the
		/// body's inertia.
		/// </summary>
		public void AddTorque(float torque) { angularVelocity += torque; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal Vector3 center { get { return transform.TransformPoint(offset); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal Vector2 halfSize
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
			}
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void reset() { touching.Clear(); }

		internal static void step(List<GameObject> objects)
		{
			float dt = Time.deltaTime;
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				if (rb != null && rb.bodyType != RigidbodyType2D.Static)
				{
					if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
					go.transform.position += (Vector3)(rb.velocity * dt);
					go.transform.localEulerAngles += new Vector3(0f, 0f, rb.angularVelocity * dt);
				}
				foreach (Collider2D c in go.GetComponents<Collider2D>()) if (c.enabled) colliders.Add(c);
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Pairs with no trigger are skipped, so solid colliders pass through each
					// other; Unity would push them apart and send collision messages.
					if ((ra == null && rb == null) || (ra != null && ra == rb) || (!a.isTrigger && !b.isTrigger)) continue;
					if (overlap(a, b)) now.Add((a, b));
				}
			}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (!touching.Contains((a, b))) notify(a, b, "OnTriggerEnter2D");
			}
			foreach ((Collider2D a, Collider2D b) in touching)
			{
				if (!now.Contains((a, b)) && live(a) && live(b)) notify(a, b, "OnTriggerExit2D");
			}
			touching = now;
		}

		private static bool live(Collider2D c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

		private static void notify(Collider2D a, Collider2D b, string message)
		{
			tell(a, b, message);
			tell(b, a, message);
		}

		private static void tell(Collider2D self, Collider2D other, string message)
		{
			if (!live(self) || !live(other)) return;
			foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>()) Engine.send(mb, message, other);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject)
			{
				foreach (MonoBehaviour mb in body.gameObject.GetComponents<MonoBehaviour>()) Engine.send(mb, message, other);
			}
		}

		private static bool overlap(Collider2D a, Collider2D b)
		{
			if (a is BoxCollider2D && b is CircleCollider2D) return overlap(b, a);
			Vector3 ca = a.center, cb = b.center;
			if (a is CircleCollider2D circle)
			{
				if (b is CircleCollider2D other) return Vector2.Distance(ca, cb) <= circle.worldRadius + other.worldRadius;
				Vector2 h = ((BoxCollider2D)b).halfSize;
				float nx = Mathf.Clamp(ca.x, cb.x - h.x, cb.x + h.x), ny = Mathf.Clamp(ca.y, cb.y - h.y, cb.y + h.y);
				return Vector2.Distance(ca, new Vector2(nx, ny)) <= circle.worldRadius;
			}
			// Boxes are tested axis-aligned, ignoring rotation, unlike Unity's rotated box
			// colliders.
			Vector2 ha = ((BoxCollider2D)a).halfSize, hb = ((BoxCollider2D)b).halfSize;
			return Mathf.Abs(ca.x - cb.x) <= ha.x + hb.x && Mathf.Abs(ca.y - cb.y) <= ha.y + hb.y;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		/// <summary>
		/// The direction is kept as given; Unity normalizes it.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// Hits the nearest BoxCollider (axis-aligned, in world space) on a layer in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.liveObjects())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null) continue;
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 c = box.transform.TransformPoint(box.center);
				Vector3 h = Vector3.Scale(box.size, box.transform.lossyScale) / 2f;
				// A ray starting inside a box hits it at its origin here; Unity's Raycast ignores
				// colliders that contain the origin.
				float tMin = 0f, tMax = maxDistance;
				if (!slab(ray.origin.x, ray.direction.x, c.x - Mathf.Abs(h.x), c.x + Mathf.Abs(h.x), ref tMin, ref tMax)) continue;
				if (!slab(ray.origin.y, ray.direction.y, c.y - Mathf.Abs(h.y), c.y + Mathf.Abs(h.y), ref tMin, ref tMax)) continue;
				if (!slab(ray.origin.z, ray.direction.z, c.z - Mathf.Abs(h.z), c.z + Mathf.Abs(h.z), ref tMin, ref tMax)) continue;
				if (tMin < best)
				{
					best = tMin;
					hit.point = ray.origin + ray.direction * tMin;
				}
			}
			return best < float.MaxValue;
		}

		private static bool slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
		{
			if (Mathf.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
			tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			return tMin <= tMax;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			// The ray always points along world +z, ignoring the camera's rotation, unlike Unity.
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
		}
	}
}
