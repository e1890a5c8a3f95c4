// Stand-in for the Unity engine's physics, plainly: sphere colliders, and a segment test against
// the active ones.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 vOrigin, Vector3 vDirection)
		{
			origin = vOrigin;
			direction = vDirection.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>
		/// The first collider that the segment from vStart to vEnd meets, if any.
		/// </summary>
		public static bool Linecast(Vector3 vStart, Vector3 vEnd, out RaycastHit hit)
		{
			hit = new RaycastHit();
			var fBest = float.MaxValue;
			var vSegment = vEnd - vStart;
			foreach (var go in Engine.s_Objects)
			{
				var sphere = go.active ? go.GetComponent<SphereCollider>() : null;
				if (sphere == null)
					continue;
				var vFromCenter = vStart - sphere.transform.position;
				float a = Vector3.Dot(vSegment, vSegment), b = 2 * Vector3.Dot(vFromCenter, vSegment), c = Vector3.Dot(vFromCenter, vFromCenter) - sphere.radius * sphere.radius;
				var fDiscriminant = b * b - 4 * a * c;
				if (fDiscriminant < 0)
					continue;
				var t = Math.Max(0, (-b - (float)Math.Sqrt(fDiscriminant)) / (2 * a));
				if (t <= 1 && (c <= 0 || -b >= 0) && t < fBest)
				{
					fBest = t;
					hit.collider = sphere;
					hit.point = vStart + vSegment * t;
				}
			}
			return hit.collider != null;
		}
	}
}
