// Stand-in for the Unity engine's physics, plainly: axis-aligned box colliders, bodies moved by their
// velocity, trigger and collision messages when colliders start to overlap, and raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// An axis-aligned box, center and size, around its transform's position.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collision
	{
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		internal Collision(Collider collider) => this.collider = collider;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<T> Active<T>() where T : Component =>
			Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();

		// Moves the bodies that aren't kinematic, then sends the messages of overlaps that began or ended.
		internal static void Step(float deltaTime)
		{
			foreach (var body in Active<Rigidbody>())
				if (!body.isKinematic) body.transform.position += body.velocity * deltaTime;
			var colliders = Active<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
						now.Add((colliders[i], colliders[j]));
			foreach (var (a, b) in now.Except(contacts).ToList())
			{
				if (a.isTrigger || b.isTrigger)
				{
					Host.Send(a.gameObject, "OnTriggerEnter", b);
					Host.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Host.Send(a.gameObject, "OnCollisionEnter", new Collision(b));
					Host.Send(b.gameObject, "OnCollisionEnter", new Collision(a));
				}
			}
			// A collider that was deactivated or destroyed leaves without an exit message.
			foreach (var (a, b) in contacts.Except(now).ToList())
				if ((a.isTrigger || b.isTrigger) && a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{
					Host.Send(a.gameObject, "OnTriggerExit", b);
					Host.Send(b.gameObject, "OnTriggerExit", a);
				}
			contacts = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int i = 0; i < 3; i++)
				if (amin[i] >= bmax[i] || bmin[i] >= amax[i]) return false;
			return true;
		}

		// The nearest active collider that the ray enters within maxDistance; one it starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Active<Collider>())
			{
				float near = float.MinValue, far = float.MaxValue;
				Vector3 min = c.min, max = c.max;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
						continue;
					}
					float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near <= maxDistance && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { point = origin + d * near, collider = c, distance = near };
				}
			}
			return best < float.MaxValue;
		}
	}
}
