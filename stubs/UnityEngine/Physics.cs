// Stand-in for Unity's physics, plain: box colliders, gravity on rigidbodies that come to rest on a solid
// box below them, raycasts against boxes, and OnTriggerEnter / OnCollisionEnter when two colliders meet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				Quaternion r = transform.rotation;
				Vector3 ex = Vector3.zero;
				foreach (Vector3 axis in new[] { new Vector3(half.x, 0, 0), new Vector3(0, half.y, 0), new Vector3(0, 0, half.z) })
				{
					Vector3 a = r * axis;
					ex += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
				}
				return new Bounds(transform.TransformPoint(center), ex * 2);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1;
		public void AddForce(Vector3 force) { velocity += force / mass; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float contact = 0.01f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> colliders()
		{
			return EngineHost.liveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}

		internal static void simulate()
		{
			float dt = Time.fixedDeltaTime * Time.timeScale;
			List<Collider> all = colliders();
			foreach (Rigidbody body in EngineHost.liveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				Collider own = body.GetComponentInChildren<Collider>();
				float bottomBefore = own != null ? own.bounds.min.y : body.transform.position.y;
				body.transform.position += body.velocity * dt;
				if (own == null || body.velocity.y > 0) continue;
				Bounds b = own.bounds;
				foreach (Collider solid in all)
				{
					if (solid.isTrigger || solid.attachedRigidbody == body) continue;
					Bounds s = solid.bounds;
					bool over = b.min.x < s.max.x && b.max.x > s.min.x && b.min.z < s.max.z && b.max.z > s.min.z;
					if (over && b.min.y < s.max.y && bottomBefore >= s.max.y - contact)
					{
						body.transform.position += new Vector3(0, s.max.y - b.min.y, 0);
						body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
						b = own.bounds;
					}
				}
			}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], c = all[j];
					if (a.attachedRigidbody == null && c.attachedRigidbody == null || a.attachedRigidbody == c.attachedRigidbody) continue;
					Bounds ba = a.bounds, bc = c.bounds;
					ba.extents += Vector3.one * contact;
					if (!ba.Intersects(bc)) continue;
					now.Add((a, c));
					if (touching.Contains((a, c))) continue;
					if (a.isTrigger || c.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
						c.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = c }, SendMessageOptions.DontRequireReceiver);
						c.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
					}
				}
			touching = now;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
		}
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Raycast(ray, out RaycastHit hit, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			float best = maxDistance;
			bool any = false;
			foreach (Collider c in colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float tmin = 0, tmax = best;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					if (Math.Abs(ray.direction[k]) < 1e-8f)
					{
						miss = ray.origin[k] < b.min[k] || ray.origin[k] > b.max[k];
						continue;
					}
					float t1 = (b.min[k] - ray.origin[k]) / ray.direction[k], t2 = (b.max[k] - ray.origin[k]) / ray.direction[k];
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (miss || b.Contains(ray.origin)) continue;
				best = tmin;
				any = true;
				hitInfo = new RaycastHit { collider = c, distance = tmin, point = ray.GetPoint(tmin) };
			}
			return any;
		}
	}
}
