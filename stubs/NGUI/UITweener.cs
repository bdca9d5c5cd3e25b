// Stand-in for the NGUI UI library (not available here): UITweener and the scale, position,
// rotation and alpha tweens. A tween moves its factor from 0 to 1 (forward) or 1 to 0 (reverse)
// over `duration` seconds after `delay`, on Update (unscaled time), applies from→to at that factor
// (linearly) to its GameObject, and, when it reaches its end, disables itself and runs onFinished.
// Play/PlayForward/PlayReverse enable it again from where it stands.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	int mDirection = 1;
	bool mStarted;
	float mWait;

	protected virtual void Update()
	{
		Advance(Time.unscaledDeltaTime);
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Plays towards `to` (forward) or `from` from the current factor; a stopped tween
	/// starts again, waiting its delay first.</summary>
	void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		if (!enabled)
		{
			mStarted = false;
			enabled = true;
		}
		Advance(0f);
	}

	/// <summary>Back to the start of the current direction, applied at once; the delay counts again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		OnUpdate(mFactor);
	}

	void Advance(float dt)
	{
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
			dt = 0f;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
			mWait = 0f;
		}

		mFactor += mDirection * dt / duration;

		if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			OnUpdate(mFactor);
		}
	}

	/// <summary>Applies the tween at the given factor.</summary>
	protected abstract void OnUpdate(float factor);

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}

/// <summary>Tweens transform.localScale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void OnUpdate(float factor) { transform.localScale = Lerp(from, to, factor); }
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = Lerp(from, to, factor); }
}

/// <summary>Tweens transform.localRotation through Euler angles (degrees) from→to.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Euler(Lerp(from, to, factor)); }
}

/// <summary>Tweens the alpha of the widgets on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		foreach (UIWidget w in GetComponents<UIWidget>()) w.alpha = Mathf.Lerp(from, to, factor);
	}
}
