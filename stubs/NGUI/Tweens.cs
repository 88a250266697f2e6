// Stands in for the NGUI plug-in's tweens: UITweener with TweenScale, TweenPosition and TweenAlpha (linear, unscaled time).
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	Direction mDir = Direction.Forward;
	float mFactor;
	float mWait;
	bool mStarted;

	/// <summary>
	/// The delay is taken when the tween first runs after a reset, so callers may set it after ResetToBeginning.
	/// </summary>
	void Update ()
	{
		float dt = RealTime.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
			mWait = 0f;
		}
		mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? dt / duration : 1f) * (int)mDir);
		OnUpdate(mFactor);
		if (mFactor == (mDir == Direction.Forward ? 1f : 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void PlayForward () { Play(Direction.Forward); }

	public void PlayReverse () { Play(Direction.Reverse); }

	void Play (Direction dir)
	{
		mDir = dir;
		enabled = true;
	}

	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = mDir == Direction.Reverse ? 1f : 0f;
		OnUpdate(mFactor);
	}

	public abstract void SetStartToCurrentValue ();

	protected abstract void OnUpdate (float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	public override void SetStartToCurrentValue () { from = value; }

	protected override void OnUpdate (float f) { value = from * (1f - f) + to * f; }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	public override void SetStartToCurrentValue () { from = value; }

	protected override void OnUpdate (float f) { value = from * (1f - f) + to * f; }
}

/// <summary>
/// Fades the UIWidget on the same object; without one it only keeps the value.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mAlpha = 1f;

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color.a : mAlpha;
		}
		set
		{
			mAlpha = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = new Color(w.color.r, w.color.g, w.color.b, value);
		}
	}

	public override void SetStartToCurrentValue () { from = value; }

	protected override void OnUpdate (float f) { value = from * (1f - f) + to * f; }
}
