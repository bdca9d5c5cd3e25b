// Stand-in for the NGUI UI library (not available here): UIScrollView. Dragging moves the scroll
// view's own transform (its content are its children) horizontally. Drag takes screen pixels and
// turns them into the transform's local units through Camera.main, so the content moves on screen
// by that many pixels. The content cannot be dragged past its ends: some piece of it always stays
// at the middle of the screen.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal }

	public Movement movement = Movement.Horizontal;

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

	/// <summary>Moves the content by a local offset along x.</summary>
	void MoveRelative(Vector3 relative)
	{
		RememberStart();
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x + relative.x, p.y, p.z);
	}

	/// <summary>A finger drag of dx screen pixels (right is positive).</summary>
	public void Drag(float dx)
	{
		MoveRelative(ScreenToLocal(dx));
		RestrictWithinBounds();
	}

	Vector3 ScreenToLocal(float dx)
	{
		Camera cam = Camera.main;
		Vector3 s = cam.WorldToScreenPoint(transform.position);
		Vector3 a = cam.ScreenToWorldPoint(s);
		Vector3 b = cam.ScreenToWorldPoint(new Vector3(s.x + dx, s.y, s.z));
		Vector3 world = new Vector3(b.x - a.x, b.y - a.y, b.z - a.z);
		Transform parent = transform.parent;
		return parent != null ? parent.InverseTransformVector(world) : world;
	}

	/// <summary>Pulls the content back so that the middle of the screen stays within the span of
	/// its pieces (all transforms below the scroll view).</summary>
	void RestrictWithinBounds()
	{
		Camera cam = Camera.main;
		float minX = float.MaxValue, maxX = float.MinValue;
		Span(transform, cam, ref minX, ref maxX);
		float cx = Screen.width * 0.5f;
		float sx = cx < minX ? cx - minX : cx > maxX ? cx - maxX : 0f;
		if (sx != 0f) MoveRelative(ScreenToLocal(sx));
	}

	static void Span(Transform t, Camera cam, ref float minX, ref float maxX)
	{
		foreach (Transform child in t)
		{
			Vector3 p = cam.WorldToScreenPoint(child.position);
			minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x);
			Span(child, cam, ref minX, ref maxX);
		}
	}
}
