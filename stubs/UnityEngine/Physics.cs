// Stand-in for the Unity engine: rigidbodies, sphere and box colliders, raycasts and a simple physics step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		internal Vector3 force;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1;
		public bool useGravity { get; set; } = true;

		public void AddForce(Vector3 force) { this.force += force; }

		/// <summary>
		/// The position is ignored, so no torque results and angularVelocity is left unchanged,
		/// unlike Unity, which also spins the body when the force is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { this.force += force; }
	}

	public abstract class Collider : Component
	{
		public Vector3 center { get; set; }

		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent(typeof(Rigidbody)) is Rigidbody r) return r;
				return null;
			}
		}

		/// <summary>Half the size of the shape, for sweeping it along a path.</summary>
		internal abstract float extent { get; }

		internal abstract Vector3 ClosestPoint(Vector3 point);

		/// <summary>Where a ray from outside, grown by inflate, first meets the shape.</summary>
		internal abstract bool Intersect(Vector3 origin, Vector3 direction, float inflate, out float distance, out Vector3 normal);

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (!Intersect(ray.origin, ray.direction, 0, out float t, out Vector3 n) || t > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = n, distance = t, collider = this };
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		internal override float extent { get { return radius; } }

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			// The radius is used as given and is not multiplied by the transform's scale, unlike
			// Unity, which scales a sphere collider with its object.
			Vector3 d = point - worldCenter;
			return d.magnitude <= radius ? point : worldCenter + d.normalized * radius;
		}

		internal override bool Intersect(Vector3 origin, Vector3 direction, float inflate, out float distance, out Vector3 normal)
		{
			float r = radius + inflate;
			Vector3 f = origin - worldCenter;
			float b = Vector3.Dot(f, direction), c = Vector3.Dot(f, f) - r * r, disc = b * b - c;
			distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0));
			normal = (f + direction * distance).normalized;
			return c > 0 && disc >= 0 && distance >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		internal override float extent { get { return Mathf.Max(size.x, Mathf.Max(size.y, size.z)) / 2; } }

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			// The box stays aligned to the world axes with its size as given, ignoring the
			// transform's rotation and scale, unlike Unity, where a box collider turns and scales
			// with its object.
			Vector3 c = worldCenter, h = size * 0.5f;
			return new Vector3(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y), Mathf.Clamp(point.z, c.z - h.z, c.z + h.z));
		}

		internal override bool Intersect(Vector3 origin, Vector3 direction, float inflate, out float distance, out Vector3 normal)
		{
			Vector3 c = worldCenter, h = size * 0.5f + Vector3.one * inflate;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { direction.x, direction.y, direction.z }, e = { h.x, h.y, h.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				inside &= Mathf.Abs(o[i]) < e[i];
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (Mathf.Abs(o[i]) > e[i]) far = -1;
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				far = Mathf.Min(far, t2);
			}
			distance = near;
			float[] n = new float[3];
			n[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3(n[0], n[1], n[2]);
			return !inside && near <= far && near >= 0;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() { ignored.Clear(); touching.Clear(); }

		static IEnumerable<Collider> Colliders()
		{
			return Host.LiveObjects().SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed).ToList();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		/// <summary>
		/// Unlike Unity, this step only moves bodies and reports first contacts through
		/// OnCollisionEnter. It does not push bodies apart or change their velocities, so bodies
		/// pass through each other, and it never sends OnCollisionStay or OnCollisionExit.
		/// </summary>
		internal static void Step(float dt)
		{
			var now = new HashSet<(Collider, Collider)>();
			var enter = new List<(Collider, Collider, ContactPoint)>();
			List<Collider> all = Colliders().ToList();
			foreach (Rigidbody body in Host.LiveObjects().SelectMany(g => g.components).OfType<Rigidbody>().ToList())
			{
				if (body.destroyed) continue;
				// Velocity changes only through gravity and added force here; there is no drag,
				// and angular velocity never decays.
				body.velocity += (body.useGravity ? gravity : Vector3.zero) * dt + body.force * (dt / body.mass);
				body.force = Vector3.zero;
				Vector3 move = body.velocity * dt;
				body.transform.position += move;
				if (body.angularVelocity.sqrMagnitude > 0)
					body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * dt * Mathf.Rad2Deg, body.angularVelocity) * body.transform.rotation;
				foreach (Collider mine in all.Where(c => c.attachedRigidbody == body))
				{
					foreach (Collider other in all)
					{
						if (other.attachedRigidbody == body || ignored.Contains((mine, other))) continue;
						var key = mine.id < other.id ? (mine, other) : (other, mine);
						if (now.Contains(key) || !Touch(mine, other, move, out ContactPoint contact)) continue;
						now.Add(key);
						if (!touching.Contains(key)) enter.Add((mine, other, contact));
					}
				}
			}
			touching = now;
			foreach (var (a, b, contact) in enter)
			{
				Hit(a, b, contact);
				Hit(b, a, contact);
			}
		}

		static bool Touch(Collider mine, Collider other, Vector3 move, out ContactPoint contact)
		{
			Vector3 end = mine.worldCenter, start = end - move;
			float length = move.magnitude;
			if (length > 0 && other.Intersect(start, move / length, mine.extent, out float t, out Vector3 n) && t <= length)
			{
				contact = new ContactPoint { point = start + move / length * t - n * mine.extent, normal = n };
				return true;
			}
			Vector3 p = other.ClosestPoint(end);
			contact = new ContactPoint { point = p, normal = (end - p).normalized };
			return mine.ClosestPoint(p) == p;
		}

		static void Hit(Collider receiver, Collider other, ContactPoint contact)
		{
			if (receiver.destroyed) return;
			Rigidbody body = receiver.attachedRigidbody;
			var targets = new List<GameObject> { receiver.gameObject };
			if (body && body.gameObject != receiver.gameObject) targets.Add(body.gameObject);
			var collision = new Collision { gameObject = other.gameObject, contacts = new[] { contact } };
			Host.Send(targets, "OnCollisionEnter", collision, true, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, -5);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			var ray = new Ray(origin, direction);
			foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				if (c.Raycast(ray, out RaycastHit hit, distance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();
		}
	}
}
