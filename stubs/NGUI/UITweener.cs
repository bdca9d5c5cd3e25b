// Stand-in for the NGUI UI library (not available here): UITweener and the scale, position,
// rotation and alpha tweens. A tween moves its factor from 0 to 1 (forward) or 1 to 0 (reverse)
// over `duration` seconds after `delay`, on Update (unscaled time when ignoreTimeScale), eases it
// by `method`, applies from→to at the eased factor to its GameObject, and, when a Once tween
// reaches its end, disables itself and runs onFinished. A tween enabled in the scene plays at
// start; Play/PlayForward/PlayReverse enable it again from where it stands.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tween whose onFinished is running, null otherwise.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	int mDirection = 1;
	bool mStarted;
	float mWait;

	/// <summary>Progress from 0 (from) to 1 (to), before easing.</summary>
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected virtual void Start() { Advance(0f); }

	protected virtual void Update()
	{
		Advance(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Plays towards `to` (forward) or `from` from the current factor; a stopped tween
	/// starts again, waiting its delay first.</summary>
	public void Play(bool forward)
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
		Sample(mFactor, false);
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

		if (duration <= 0f) mFactor = mDirection > 0 ? 2f : -1f;
		else mFactor += mDirection * dt / duration;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = Mathf.Max(0f, 2f - mFactor); mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = Mathf.Min(1f, -mFactor); mDirection = -mDirection; }
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current == this) return;	// no finishing again from inside its own onFinished
			UITweener before = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = before; }
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>Applies the tween at the given factor (eased by `method`).</summary>
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Ease(Mathf.Clamp01(factor)), isFinished);
	}

	float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseIn: return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
			case Method.EaseOut: return Mathf.Sin(f * Mathf.PI * 0.5f);
			case Method.EaseInOut: return 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI);
			case Method.BounceIn: return 1f - Bounce(1f - f);
			case Method.BounceOut: return Bounce(f);
			default: return f;
		}
	}

	// Ball dropped from 1 onto 0: falls, then three shrinking hops, settling at 1 at the end.
	static float Bounce(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f) return k * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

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

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }
}

/// <summary>Tweens transform.localPosition (transform.position when worldSpace).</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }
}

/// <summary>Tweens transform.localRotation through Euler angles (degrees) from→to.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Euler(Lerp(from, to, factor)); }
}

/// <summary>Tweens the alpha of the widgets (UIRect) on its object, or, when it has none, of the
/// first one found below it.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIRect[] rects = Targets();
			return rects.Length > 0 ? rects[0].alpha : 1f;
		}
		set
		{
			foreach (UIRect r in Targets()) r.alpha = value;
		}
	}

	UIRect[] Targets()
	{
		UIRect[] own = GetComponents<UIRect>();
		if (own.Length > 0) return own;
		UIRect below = GetComponentInChildren<UIRect>();
		return below != null ? new UIRect[] { below } : own;
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}
