// A stand-in for the Unity engine: rigidbodies, box colliders and their contacts, and rays against the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public bool freezeRotation;

		// No torque is simulated: a velocity change goes into the velocity.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			velocity += force;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;

		internal abstract Vector3 min { get; }
		internal abstract Vector3 max { get; }
	}

	// An axis-aligned box, scaled by lossyScale.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		Vector3 worldCenter { get { return transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale); } }
		Vector3 halfSize
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}

		internal override Vector3 min { get { return worldCenter - halfSize; } }
		internal override Vector3 max { get { return worldCenter + halfSize; } }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = Vector3.From(System.Numerics.Vector3.Normalize(direction.numerics));
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		// Every box that the ray enters within maxDistance, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach(Collider collider in Engine.Find<Collider>())
			{
				Vector3 min = collider.min, max = collider.max;
				float near = 0, far = maxDistance;
				int face = -1;
				for(int axis = 0; axis < 3 && near <= far; axis++)
				{
					float origin = ray.origin[axis], direction = ray.direction[axis];
					if(direction == 0)
					{
						if(origin < min[axis] || origin > max[axis])
							far = -1;
						continue;
					}
					float t1 = (min[axis] - origin) / direction, t2 = (max[axis] - origin) / direction;
					if(Math.Min(t1, t2) > near)
					{
						near = Math.Min(t1, t2);
						face = axis;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if(face < 0 || near > far)
					continue;
				Vector3 normal = new Vector3();
				normal[face] = -Math.Sign(ray.direction[face]);
				hits.Add(new RaycastHit { collider = collider, point = ray.origin + ray.direction * near, normal = normal, distance = near });
			}
			return hits.OrderBy(hit => hit.distance).ToArray();
		}

		// Moves the bodies, then sends the contacts that begin this frame.
		internal static void Step()
		{
			foreach(Rigidbody body in Engine.Find<Rigidbody>())
			{
				if(body.useGravity)
					body.velocity += gravity * Time.deltaTime;
				body.velocity = body.velocity * Math.Max(0, 1 - body.drag * Time.deltaTime);
				body.transform.position += body.velocity * Time.deltaTime;
			}

			List<Collider> colliders = Engine.Find<Collider>();
			Vector3[] mins = colliders.Select(c => c.min).ToArray(), maxs = colliders.Select(c => c.max).ToArray();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = Body(a), bodyB = Body(b);
					if((bodyA is null && bodyB is null) || bodyA == bodyB || !Overlap(mins[i], maxs[i], mins[j], maxs[j]))
						continue;
					touching.Add((a, b));
					if(contacts.Contains((a, b)))
						continue;
					if(a.isTrigger || b.isTrigger)
					{
						SendAll(a, "OnTriggerEnter", b);
						SendAll(b, "OnTriggerEnter", a);
					}
					else
					{
						SendAll(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						SendAll(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			contacts = touching;
		}

		static Rigidbody Body(Collider collider)
		{
			for(Transform t = collider.transform; t != null; t = t.parent)
			{
				Rigidbody body = t.GetComponent<Rigidbody>();
				if(body != null)
					return body;
			}
			return null;
		}

		static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
		{
			for(int axis = 0; axis < 3; axis++)
			{
				if(aMin[axis] > bMax[axis] || bMin[axis] > aMax[axis])
					return false;
			}
			return true;
		}

		static void SendAll(Collider receiver, string message, object arg)
		{
			foreach(Component component in receiver.gameObject.components.ToArray())
				Engine.Send(component, message, arg);
		}
	}
}
