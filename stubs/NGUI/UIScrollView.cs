// Stand-in for the NGUI UI library (not available here): UIScrollView. Dragging moves the scroll
// view's own transform (its content are its children) along its movement axes. Drag takes screen
// pixels and turns them into the transform's local units through the camera that shows it, so the
// content moves on screen by that many pixels. With restrictWithinPanel the content cannot be
// dragged past its ends: some piece of it always stays at the middle of the screen.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	/// <summary>Camera that shows the content; Camera.main when not set.</summary>
	public Camera uiCamera;

	Vector3 mStart;
	bool mHasStart;

	protected virtual void Awake() { RememberStart(); }

	void RememberStart()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStart = transform.localPosition;
	}

	/// <summary>Puts the content back where it was when the scroll view woke.</summary>
	public void ResetPosition()
	{
		RememberStart();
		transform.localPosition = mStart;
	}

	/// <summary>Moves the content by a local offset, keeping only the movement's axes.</summary>
	public void MoveRelative(Vector3 relative)
	{
		RememberStart();
		if (movement == Movement.Horizontal) relative.y = 0f;
		else if (movement == Movement.Vertical) relative.x = 0f;
		relative.z = 0f;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x + relative.x, p.y + relative.y, p.z);
	}

	/// <summary>A finger drag of dx, dy screen pixels (right and up are positive).</summary>
	public void Drag(float dx, float dy = 0f)
	{
		MoveRelative(ScreenToLocal(dx, dy));
		if (restrictWithinPanel) RestrictWithinBounds();
	}

	Camera ViewCamera()
	{
		return uiCamera != null ? uiCamera : Camera.main;
	}

	Vector3 ScreenToLocal(float dx, float dy)
	{
		Camera cam = ViewCamera();
		if (cam == null) return new Vector3(dx, dy, 0f);
		Vector3 s = cam.WorldToScreenPoint(transform.position);
		Vector3 a = cam.ScreenToWorldPoint(s);
		Vector3 b = cam.ScreenToWorldPoint(new Vector3(s.x + dx, s.y + dy, s.z));
		Vector3 world = new Vector3(b.x - a.x, b.y - a.y, b.z - a.z);
		Transform parent = transform.parent;
		return parent != null ? parent.InverseTransformVector(world) : world;
	}

	/// <summary>Pulls the content back so that the middle of the screen stays within the span of
	/// its pieces (all transforms below the scroll view).</summary>
	public void RestrictWithinBounds()
	{
		Camera cam = ViewCamera();
		if (cam == null || transform.childCount == 0) return;
		float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
		Span(transform, cam, ref minX, ref maxX, ref minY, ref maxY);
		float cx = Screen.width * 0.5f, cy = Screen.height * 0.5f;
		float sx = movement == Movement.Vertical ? 0f : cx < minX ? cx - minX : cx > maxX ? cx - maxX : 0f;
		float sy = movement == Movement.Horizontal ? 0f : cy < minY ? cy - minY : cy > maxY ? cy - maxY : 0f;
		if (sx != 0f || sy != 0f) MoveRelative(ScreenToLocal(sx, sy));
	}

	static void Span(Transform t, Camera cam, ref float minX, ref float maxX, ref float minY, ref float maxY)
	{
		foreach (Transform child in t)
		{
			Vector3 p = cam.WorldToScreenPoint(child.position);
			minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x);
			minY = Mathf.Min(minY, p.y); maxY = Mathf.Max(maxY, p.y);
			Span(child, cam, ref minX, ref maxX, ref minY, ref maxY);
		}
	}
}
