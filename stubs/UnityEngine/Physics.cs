// Stand-in for the Unity engine's physics (not the engine itself): sphere colliders, ray casts and
// trigger entry; no bodies are simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<SphereCollider> Live() =>
			Engine.components.OfType<SphereCollider>().Where(s => s.gameObject.activeInHierarchy).ToList();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

		/// <summary>The nearest non-trigger collider that the ray enters within maxDistance; one holding the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			foreach (SphereCollider s in Live())
			{
				Vector3 oc = origin - s.transform.position;
				float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - s.radius * s.radius, disc = b * b - c;
				if (s.isTrigger || c <= 0 || disc < 0)
					continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
					hitInfo = new RaycastHit { collider = s, distance = t };
			}
			return hitInfo.collider != null;
		}

		/// <summary>OnTriggerEnter to both objects when a collider starts to overlap a trigger.</summary>
		internal static void Step()
		{
			List<SphereCollider> all = Live();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					SphereCollider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject ||
						Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
					Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
				}
			touching = now;
		}
	}
}
