// Stand-in for the NGUI UI library (not available here): the drawn widgets (widget, label, 2D
// sprite). Nothing is drawn; each widget keeps what it would draw (text, sprite, colour) and can
// tell whether it would be seen.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = Mathf.Clamp01(value); color = c; }
	}

	/// <summary>Alpha as drawn: its own alpha times that of the nearest widget above it.</summary>
	float finalAlpha
	{
		get
		{
			float a = alpha;
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIWidget above = t.GetComponent<UIWidget>();
				if (above != null) return a * above.finalAlpha;
			}
			return a;
		}
	}

	/// <summary>True when it would show on screen: enabled, active and not fully transparent.</summary>
	public bool isVisible
	{
		get { return this != null && enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; }
	}
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
