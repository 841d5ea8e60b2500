// Stand-in for the NGUI UI plug-in (tweens): tweens run over their duration by the engine's frame time, apply their values, then fire their finish callbacks; UIPlayTween plays them.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>Moves a value from `from` to `to` over duration seconds once enabled, forward or back.
/// At the end of a Once tween it disables itself, runs onFinished and sends callWhenFinished to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	int mDir = 1;
	float mDelayLeft = -1f;

	/// <summary>How far along the tween is (0 = from, 1 = to).</summary>
	public float tweenFactor { get { return mFactor; } set { mFactor = Math.Max(0f, Math.Min(1f, value)); Sample(mFactor, false); } }

	public Direction direction { get { return mDir < 0 ? Direction.Reverse : Direction.Forward; } }

	protected virtual void Update()
	{
		float dt = Time.deltaTime;
		if (mDelayLeft < 0f) mDelayLeft = delay;
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}
		mFactor += duration > 0f ? mDir * dt / duration : mDir;
		bool finished = false;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
			else if (mFactor < 0f) mFactor += 1f - (float)Math.Floor(mFactor + 1f);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -mDir; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDir = -mDir; }
			mFactor = Math.Max(0f, Math.Min(1f, mFactor));
		}
		else
		{
			mFactor = Math.Max(0f, Math.Min(1f, mFactor));
			finished = mDir > 0 ? mFactor >= 1f : mFactor <= 0f;
		}
		Sample(mFactor, finished);
		if (!finished) return;

		enabled = false;
		UITweener prev = current;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		finally { current = prev; }
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(factor, isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mDir = forward ? 1 : -1;
		mDelayLeft = delay;
		enabled = true;
	}

	public virtual void PlayForward() { Play(true); }
	public virtual void PlayReverse() { Play(false); }

	/// <summary>Plays back from where it is, or forward when at the start.</summary>
	public virtual void Toggle()
	{
		if (mFactor > 0f) mDir = -mDir; else mDir = 1;
		mDelayLeft = delay;
		enabled = true;
	}

	/// <summary>Puts the tween at its start for the direction it plays in, and applies that value.</summary>
	public virtual void ResetToBeginning()
	{
		mFactor = mDir < 0 ? 1f : 0f;
		mDelayLeft = delay;
		Sample(mFactor, false);
	}

	protected static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
	protected static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
}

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

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localRotation = Quaternion.Euler(Lerp(from, to, factor)); }
}

/// <summary>Fades the UIRect (widget or panel) on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIRect mRect;

	public float value
	{
		get { UIRect r = rect; return r != null ? r.alpha : 1f; }
		set { UIRect r = rect; if (r != null) r.alpha = value; }
	}

	UIRect rect { get { if (mRect == null) mRect = GetComponent<UIRect>(); return mRect; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }
}

/// <summary>Plays the tweens (of tweenGroup) on tweenTarget, and its children when includeChildren, on click or by Play.
/// When they have all finished it runs onFinished and sends callWhenFinished to eventReceiver.</summary>
public class UIPlayTween : MonoBehaviour
{
	public static UIPlayTween current;

	public GameObject tweenTarget;
	public int tweenGroup;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay;
	public bool includeChildren;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	List<UITweener> mPlaying = new List<UITweener>();
	Direction mLast = Direction.Forward;

	protected virtual void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(true); }

	public virtual void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!NGUITools.GetActive(go))
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}
		Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
		mLast = dir;
		mPlaying.Clear();
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(false) : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (dir == Direction.Toggle) tw.Toggle();
			else
			{
				tw.Play(dir == Direction.Forward);
				if (resetOnPlay) tw.ResetToBeginning();
			}
			mPlaying.Add(tw);
		}
		if (mPlaying.Count == 0) Finish();
		else enabled = true;
	}

	protected virtual void Update()
	{
		if (mPlaying.Count == 0) return;
		foreach (UITweener tw in mPlaying) if (tw != null && tw.enabled) return;
		mPlaying.Clear();
		Finish();
	}

	void Finish()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if ((disableWhenFinished == DisableCondition.DisableAfterForward && mLast == Direction.Forward) ||
			(disableWhenFinished == DisableCondition.DisableAfterReverse && mLast == Direction.Reverse))
			go.SetActive(false);
		UIPlayTween prev = current;
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
		finally { current = prev; }
	}
}
