// Stand-in for the NGUI UI plug-in (interaction): buttons, toggles, inputs, popup lists, progress bars, sliders and drag-and-drop, driven by the event messages UICamera.Notify sends.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

/// <summary>Tints its target on hover and press in NGUI; the stand-in keeps the colours.</summary>
public class UIButtonColor : UIWidgetContainer
{
	public GameObject tweenTarget;
	public Color defaultColor = Color.white;
	public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
	public Color disabledColor = Color.gray;
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mIsEnabled = true;
	string mNormalSprite;

	/// <summary>A disabled button ignores clicks.</summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	/// <summary>The sprite the button shows when idle; setting it shows it on the button's UISprite.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	protected virtual void OnClick()
	{
		if (!isEnabled) return;
		UIButton prev = current;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = prev; }
	}
}

/// <summary>A check box or radio button. Toggles of the same non-zero group are exclusive.</summary>
public class UIToggle : UIWidgetContainer
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (mStarted) Set(value); else startsActive = value; }
	}

	/// <summary>The toggle of the group that is on, if any.</summary>
	public static UIToggle GetActiveToggle(int group)
	{
		foreach (UIToggle t in list) if (t != null && t.group == group && t.value) return t;
		return null;
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	protected virtual void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (startsActive) Set(true);
	}

	protected virtual void OnClick()
	{
		if (!enabled) return;
		if (!mStarted) Start();
		// A radio button that is on stays on when clicked, unless its group may have none on.
		if (mIsActive && group != 0 && !optionCanBeNone) return;
		Set(!mIsActive);
	}

	void Set(bool state)
	{
		if (state == mIsActive) return;
		mIsActive = state;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t != null && t.group == group && t.value) t.value = false;
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}

/// <summary>A text field. Setting value (typing) shows it in the label and raises onChange; Submit raises onSubmit.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public int characterLimit;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (v == mValue) return;
			mValue = v;
			if (label != null) label.text = mValue;
			Raise(onChange);
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set { if (value) selection = this; else if (selection == this) selection = null; }
	}

	/// <summary>What the Enter key does: runs onSubmit with this input as UIInput.current.</summary>
	public void Submit() { Raise(onSubmit); }

	protected virtual void OnSelect(bool isSelected) { this.isSelected = isSelected; }

	void Raise(List<EventDelegate> list)
	{
		UIInput prev = current;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = prev; }
	}
}

/// <summary>A drop-down list; the stand-in keeps the items and the chosen value.</summary>
public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}
}

/// <summary>A bar filled to value (0..1).</summary>
public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;
	float mAlpha = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Math.Max(0f, Math.Min(1f, value));
			if (v == mValue) return;
			mValue = v;
			UIProgressBar prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}

	public float alpha { get { return mAlpha; } set { mAlpha = value; } }

	/// <summary>Redraws the bar at its value in NGUI; nothing is drawn here.</summary>
	public virtual void ForceUpdate() { }
}

public class UISlider : UIProgressBar { }

/// <summary>A widget that can be dragged onto another. The drag messages call the overridable start and release steps.</summary>
public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical, PressAndHold }

	public Restriction restriction = Restriction.None;
	public bool cloneOnDrag;
	protected Transform mTrans;
	protected Transform mParent;
	protected bool mDragging;

	protected virtual void Start()
	{
		mTrans = transform;
		mParent = mTrans.parent;
	}

	protected virtual void OnDragStart() { if (enabled && !mDragging) OnDragDropStart(); }
	protected virtual void OnDragEnd() { if (mDragging) OnDragDropRelease(UICamera.hoveredObject); }

	protected virtual void OnDragDropStart() { mDragging = true; }

	/// <summary>Drops the item on surface (or nothing) and puts it back under its parent.</summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mDragging = false;
		if (mTrans != null && mTrans.parent != mParent) mTrans.parent = mParent;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Plays an Animator clip on click in NGUI; the stand-in has no animation clips.</summary>
public class UIPlayAnimation : MonoBehaviour { }
