// Stand-in for Unity's Camera, Ray, Physics, Physics2D and 2D colliders (the engine is not available here).
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Only orthographic projection is modelled: this flag defaults to true and is never read.
		/// A Unity camera defaults to perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float depth;
		Rect viewport = new Rect(0, 0, 1, 1);

		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
		public static Camera[] allCameras => Engine.components.OfType<Camera>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToArray();

		public Rect rect
		{
			get => viewport;
			set
			{
				float x0 = Mathf.Clamp01(value.x), y0 = Mathf.Clamp01(value.y);
				viewport = new Rect(x0, y0, Mathf.Clamp01(value.xMax) - x0, Mathf.Clamp01(value.yMax) - y0);
			}
		}
		public Rect pixelRect => new Rect(viewport.x * Screen.width, viewport.y * Screen.height, viewport.width * Screen.width, viewport.height * Screen.height);
		/// <summary>
		/// Unity lets a script set Camera.aspect. Here it is read-only and always follows the pixel
		/// rect, with 1 for an empty one.
		/// </summary>
		public float aspect { get { var p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } }

		// Camera space (orthographic): x right, y up, z forward from the camera's position.
		Vector3 ViewportToCamera(Vector3 v) => new Vector3((v.x * 2 - 1) * orthographicSize * aspect, (v.y * 2 - 1) * orthographicSize, v.z);
		Vector3 CameraToViewport(Vector3 c)
		{
			float h = orthographicSize;
			if (h == 0) h = 1e-6f;
			return new Vector3((c.x / (h * aspect) + 1) / 2, (c.y / h + 1) / 2, c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation * ViewportToCamera(v);
		public Vector3 WorldToViewportPoint(Vector3 p) => CameraToViewport(Quaternion.Inverse(transform.rotation) * (p - transform.position));
		public Vector3 ScreenToViewportPoint(Vector3 s) { var p = pixelRect; return new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { var p = pixelRect; return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(near, transform.forward);
		}
	}

	public struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin => o;
		public Vector3 direction => d;
	}

	public static class Physics
	{
		// The scenes here have no 3D colliders, so nothing is ever hit.
		public static bool Raycast(Vector3 origin, Vector3 direction) => false;
	}

	/// <summary>
	/// Only the collider is kept. Unity's hit also reports point, normal, distance and fraction,
	/// and converts to false when nothing was hit.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal virtual bool Intersect(Vector2 origin, Vector2 dir, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		// Ray against the box (offset, size, transform's world position and lossy scale; rotation ignored).
		internal override bool Intersect(Vector2 o, Vector2 d, out float distance)
		{
			Vector3 s = transform.lossyScale;
			Vector2 c = transform.TransformPoint(offset);
			Vector2 half = new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
			Vector2 min = c - half, max = c + half;
			float tmin = 0, tmax = float.PositiveInfinity;
			distance = 0;
			for (int axis = 0; axis < 2; axis++)
			{
				float oo = o[axis], dd = d[axis], lo = min[axis], hi = max[axis];
				if (Math.Abs(dd) < 1e-9f) { if (oo < lo || oo > hi) return false; continue; }
				float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) tmin = t1;
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			distance = tmin;
			return true;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D best = default;
			Vector2 d = direction.normalized;
			if (d == Vector2.zero) return best;
			float bestDist = float.PositiveInfinity;
			foreach (var c in Engine.components.OfType<Collider2D>())
			{
				if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				if (!c.Intersect(origin, d, out float dist) || dist >= bestDist) continue;
				bestDist = dist;
				best = new RaycastHit2D { collider = c };
			}
			return best;
		}
	}
}
