// A plain stand-in for the Unity engine: sphere colliders, rays, triggers, rigid bodies and a
// navigation agent that walks straight over flat ground, with Unity's names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
	}

	/// <summary>The one shape this stand-in knows.</summary>
	public class SphereCollider : Collider { }

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders()
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}

		/// <summary>Every solid collider the ray meets, nearest first; triggers are passed over.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
		{
			Vector3 d = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders().Where(c => !c.isTrigger))
			{
				Vector3 oc = origin - c.worldCenter;
				float b = Vector3.Dot(oc, d);
				float disc = b * b - (Vector3.Dot(oc, oc) - c.radius * c.radius);
				if (disc < 0f) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0f) t = -b + (float)Math.Sqrt(disc);
				if (t < 0f) continue;
				Vector3 p = origin + d * t;
				hits.Add(new RaycastHit { point = p, normal = (p - c.worldCenter).normalized, distance = t, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			RaycastHit[] hits = RaycastAll(origin, direction);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Sends OnTriggerEnter and OnTriggerExit to both objects when a collider enters or leaves a trigger.</summary>
		internal static void Triggers()
		{
			List<Collider> all = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in all.Where(c => c.isTrigger))
				foreach (Collider c in all)
					if (c != t && c.transform.root != t.transform.root && Vector3.Distance(t.worldCenter, c.worldCenter) <= t.radius + c.radius)
						now.Add((t, c));
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
			{
				Engine.Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
				Engine.Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
			}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (pair.Item1 && pair.Item2)
				{
					Engine.Send(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
					Engine.Send(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
				}
			touching = now;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		Vector3 force;

		/// <summary>The force acts over the next physics step.</summary>
		public void AddForce(Vector3 f) { force += f; }

		internal override void Tick()
		{
			velocity += force / mass * Time.fixedDeltaTime;
			force = Vector3.zero;
			transform.position += velocity * Time.deltaTime;
		}
	}

	/// <summary>Walks its object in a straight line over the ground toward the destination, facing the way it goes.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		bool stopped, hasPath;
		Vector3 destination;

		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		public void Stop() { stopped = true; velocity = Vector3.zero; }
		public void Resume() { stopped = false; }

		internal override void Tick()
		{
			if (stopped || !hasPath) return;
			Vector3 pos = transform.position;
			Vector3 to = new Vector3(destination.x, pos.y, destination.z) - pos;
			float step = speed * Time.deltaTime;
			if (to.magnitude <= step)
			{
				transform.position = pos + to;
				velocity = Vector3.zero;
				hasPath = false;
				return;
			}
			velocity = to.normalized * speed;
			transform.rotation = Quaternion.LookRotation(to);
			transform.position = pos + to.normalized * step;
		}
	}
}
