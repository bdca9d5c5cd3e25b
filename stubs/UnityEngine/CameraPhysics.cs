// Stand-in for Unity's Camera, Ray, Physics, Physics2D and 2D colliders (the engine is not available here).
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		Rect viewport = new Rect(0, 0, 1, 1);

		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
		public static Camera[] allCameras => Engine.components.OfType<Camera>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToArray();
		public static int allCamerasCount => allCameras.Length;
		public static Camera current => main;

		public Rect rect
		{
			get => viewport;
			set
			{
				float x0 = Mathf.Clamp01(value.x), y0 = Mathf.Clamp01(value.y);
				viewport = new Rect(x0, y0, Mathf.Clamp01(value.xMax) - x0, Mathf.Clamp01(value.yMax) - y0);
			}
		}
		public Rect pixelRect
		{
			get => new Rect(viewport.x * Screen.width, viewport.y * Screen.height, viewport.width * Screen.width, viewport.height * Screen.height);
			set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
		}
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public float aspect { get { var p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } set { } }

		// Camera space: x right, y up, z forward from the camera's position.
		Vector3 ViewportToCamera(Vector3 v)
		{
			if (orthographic) return new Vector3((v.x * 2 - 1) * orthographicSize * aspect, (v.y * 2 - 1) * orthographicSize, v.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
			return new Vector3((v.x * 2 - 1) * h * aspect, (v.y * 2 - 1) * h, v.z);
		}
		Vector3 CameraToViewport(Vector3 c)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * c.z;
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
			Vector3 dir = orthographic ? transform.forward : (near - transform.position).normalized;
			return new Ray(near, dir);
		}
	}

	public struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get => o; set => o = value; }
		public Vector3 direction { get => d; set => d = value.normalized; }
		public Vector3 GetPoint(float distance) => o + d * distance;
		public override string ToString() => $"Origin: {o}, Dir: {d}";
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider?.transform;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		// The scenes here have no 3D colliders, so nothing is ever hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => false;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { hitInfo = default; return false; }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => new RaycastHit[0];
	}

	public struct RaycastHit2D
	{
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public float fraction { get; set; }
		public Vector2 centroid { get; set; }
		public Collider2D collider { get; set; }
		public Transform transform => collider?.transform;
		public Rigidbody2D rigidbody => collider?.attachedRigidbody;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		internal virtual bool Intersect(Vector2 origin, Vector2 dir, out float distance, out Vector2 normal) { distance = 0; normal = default; return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public float edgeRadius;

		// Ray against the box (offset, size, transform's world position and lossy scale; rotation ignored).
		internal override bool Intersect(Vector2 o, Vector2 d, out float distance, out Vector2 normal)
		{
			Vector3 s = transform.lossyScale;
			Vector2 c = transform.TransformPoint(offset);
			Vector2 half = new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
			Vector2 min = c - half, max = c + half;
			float tmin = 0, tmax = float.PositiveInfinity;
			normal = Vector2.zero;
			distance = 0;
			for (int axis = 0; axis < 2; axis++)
			{
				float oo = o[axis], dd = d[axis], lo = min[axis], hi = max[axis];
				if (Math.Abs(dd) < 1e-9f) { if (oo < lo || oo > hi) return false; continue; }
				float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
				float sign = -1;
				if (t1 > t2) { (t1, t2) = (t2, t1); sign = 1; }
				if (t1 > tmin) { tmin = t1; normal = axis == 0 ? new Vector2(sign, 0) : new Vector2(0, sign); }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			distance = tmin;
			return true;
		}
	}

	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
	public class PolygonCollider2D : Collider2D { }
	public class EdgeCollider2D : Collider2D { }

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1f, mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, simulated = true;
		public RigidbodyType2D bodyType;
		public void AddForce(Vector2 force) { velocity += force / Math.Max(mass, 1e-6f) * Time.fixedDeltaTime; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D best = default;
			Vector2 d = direction.normalized;
			if (d == Vector2.zero) return best;
			float bestDist = float.PositiveInfinity;
			foreach (var c in Engine.components.OfType<Collider2D>())
			{
				if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!c.Intersect(origin, d, out float dist, out Vector2 n) || dist > distance || dist >= bestDist) continue;
				bestDist = dist;
				best = new RaycastHit2D { collider = c, distance = dist, point = origin + d * dist, normal = n, centroid = origin + d * dist, fraction = float.IsInfinity(distance) ? 0 : dist / distance };
			}
			return best;
		}
	}
}
