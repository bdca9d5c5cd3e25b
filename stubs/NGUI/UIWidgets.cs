// Stand-in for the NGUI UI library (not available here): the drawn widgets (rect base, widget,
// label, 2D sprite). Nothing is drawn; each widget keeps what it would draw (text, sprite, colour)
// and can tell whether it would be seen.
using UnityEngine;

/// <summary>Anything with an alpha that its child widgets inherit.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>Alpha as drawn: its own alpha times that of the nearest UIRect above it.</summary>
	public float finalAlpha
	{
		get
		{
			float a = alpha;
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect above = t.GetComponent<UIRect>();
				if (above != null) return a * above.finalAlpha;
			}
			return a;
		}
	}
}

public class UIWidget : UIRect
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = Mathf.Clamp01(value); color = c; }
	}

	/// <summary>True when it would show on screen: enabled, active and not fully transparent.</summary>
	public bool isVisible
	{
		get { return this != null && enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; }
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
