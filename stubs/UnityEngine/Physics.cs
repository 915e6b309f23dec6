// Stand-in for the game engine's physics (Unity), with no solver: bodies do not move by themselves.
// Box colliders are axis-aligned boxes around their objects; they give trigger events and raycast
// hits. Wheel colliders report the rolling rpm of their body and the ground below them, with the
// slips that the host sets. Collision and ContactPoint carry what the host delivers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 min => transform.TransformPoint(center) - size * 0.5f;
		internal Vector3 max => transform.TransformPoint(center) + size * 0.5f;
		internal bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x > lo.x && p.x < hi.x && p.y > lo.y && p.y < hi.y && p.z > lo.z && p.z < hi.z;
		}
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public Collider collider;
		public float forwardSlip, sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;
		public float radius = 0.5f, suspensionDistance = 0.3f, wheelDampingRate = 0.25f;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
		// Set by the host in the physics' place.
		public float forwardSlip, sidewaysSlip;

		// Rolling rpm of the body's speed along its heading.
		public float rpm
		{
			get
			{
				Rigidbody body = attachedRigidbody;
				if (body == null) return 0;
				float v = Vector3.Dot(body.velocity, body.transform.forward);
				return v / (2 * Mathf.PI * radius) * 60;
			}
		}

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default;
			if (!Physics.Raycast(transform.position, -transform.up, out RaycastHit ground, radius + suspensionDistance)) return false;
			hit.point = ground.point;
			hit.collider = ground.collider;
			hit.forwardSlip = forwardSlip;
			hit.sidewaysSlip = sidewaysSlip;
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		internal static HashSet<(BoxCollider trigger, BoxCollider other)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Boxes() => Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled).ToList();

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

		// Against the boxes of active solid colliders, leaving out any that the ray starts inside.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (BoxCollider b in Boxes())
			{
				if (b.isTrigger || b.Contains(origin)) continue;
				Vector3 min = b.min, max = b.max;
				float near = 0, far = float.MaxValue;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
					|| !Slab(origin.z, d.z, min.z, max.z, ref near, ref far) || near > best) continue;
				best = near;
				found = true;
				hit = new RaycastHit { point = origin + d * near, distance = near, collider = b };
			}
			return found;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Mathf.Abs(d) < 1e-8f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) (t1, t2) = (t2, t1);
			if (t1 > near) near = t1;
			if (t2 < far) far = t2;
			return near <= far;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}

		// Enter on the first overlap of a trigger and a collider with a body, Stay while they
		// overlap, Exit when they part; sent to the scripts of both objects.
		internal static void Triggers()
		{
			List<BoxCollider> boxes = Boxes();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			foreach (BoxCollider t in boxes)
				if (t.isTrigger)
					foreach (BoxCollider c in boxes)
						if (c != t && !c.isTrigger && c.attachedRigidbody != null && Overlap(t, c)) now.Add((t, c));
			foreach ((BoxCollider t, BoxCollider c) in now)
				Tell(t, c, contacts.Contains((t, c)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((BoxCollider t, BoxCollider c) in contacts)
				if (!now.Contains((t, c)) && t != null && c != null && t.gameObject.activeInHierarchy && c.gameObject.activeInHierarchy
					&& t.enabled && c.enabled)
					Tell(t, c, "OnTriggerExit");
			contacts = now;
		}

		static void Tell(BoxCollider t, BoxCollider c, string message)
		{
			t.gameObject.SendMessage(message, c);
			c.gameObject.SendMessage(message, t);
		}
	}
}
