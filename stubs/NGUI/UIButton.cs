// Stand-in for the NGUI UI library (not available here): UIButton. A click arrives as the
// "OnClick" message sent to every component of the button's GameObject; the button then runs its
// onClick delegates, but only while it is enabled and active. Its tint (default colour when
// enabled, disabledColor when not) goes to the widget on its own object, whose alpha it leaves
// alone.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public List<EventDelegate> onClick = new List<EventDelegate>();

	Color mDefaultColor;
	bool mHasDefault;

	/// <summary>Colour of the target widget while the button is enabled (taken from the widget at
	/// first use).</summary>
	public Color defaultColor
	{
		set { InitColor(); mDefaultColor = value; UpdateColor(); }
	}

	/// <summary>Clickable: the component is enabled and its object active.</summary>
	public bool isEnabled
	{
		get { return this != null && enabled && gameObject.activeInHierarchy; }
	}

	protected virtual void OnEnable() { UpdateColor(); }

	protected virtual void OnDisable() { UpdateColor(); }

	/// <summary>NGUI's click message.</summary>
	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}

	void InitColor()
	{
		if (mHasDefault) return;
		mHasDefault = true;
		mDefaultColor = GetComponent<UIWidget>().color;
	}

	void UpdateColor()
	{
		InitColor();
		UIWidget w = GetComponent<UIWidget>();
		Color c = enabled ? mDefaultColor : disabledColor;
		c.a = w.color.a;	// alpha stays with the widget (fades, tweens)
		w.color = c;
	}
}
