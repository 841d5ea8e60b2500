// Stand-in for the NGUI UI plug-in (layout): grids and tables lay their children out in cells; scroll views, springs and centring move positions directly.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in cells of cellWidth x cellHeight, maxPerLine to a line (0 = no limit).</summary>
public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;
	public OnReposition onReposition;
	public Func<Transform, Transform, int> onCustomSort;
	bool mStarted;

	protected virtual void Start() { mStarted = true; Reposition(); }

	protected virtual void Update()
	{
		if (repositionNow && mStarted) { repositionNow = false; Reposition(); }
	}

	/// <summary>The children that take a cell, in order: by onCustomSort when set, else by name when sorted.</summary>
	protected List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (onCustomSort != null) list.Sort(new Comparison<Transform>(onCustomSort));
		else if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0, y = 0;
		foreach (Transform c in list)
		{
			float z = c.localPosition.z;
			c.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (onReposition != null) onReposition();
	}
}

/// <summary>Lays its children out by their widgets' sizes in rows of `columns` (0 = one row), top to bottom.</summary>
public class UITable : UIWidgetContainer
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;
	public UIGrid.OnReposition onReposition;
	bool mStarted;

	protected virtual void Start() { mStarted = true; Reposition(); }

	protected virtual void Update()
	{
		if (repositionNow && mStarted) { repositionNow = false; Reposition(); }
	}

	public virtual void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform c = transform.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform c in list)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(c);
			// The cell's top-left corner goes to (x, -y); the child is placed relative to its own bounds.
			c.localPosition = new Vector3(x + padding.x - b.min.x, -(y + padding.y) - b.max.y, c.localPosition.z);
			x += b.size.x + padding.x * 2f;
			rowHeight = Math.Max(rowHeight, b.size.y + padding.y * 2f);
			if (columns > 0 && ++col >= columns) { col = 0; x = 0f; y += rowHeight; rowHeight = 0f; }
		}
		if (onReposition != null) onReposition();
	}
}

/// <summary>A clipped panel whose content is dragged; the stand-in only resets it to where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	UIPanel mPanel;
	bool mHasStart;
	Vector3 mStartPos;
	Vector2 mStartOffset;

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; }
	}

	protected virtual void Awake() { Remember(); }

	void Remember()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPos = transform.localPosition;
		if (panel != null) mStartOffset = panel.clipOffset;
	}

	/// <summary>Scrolls back to the start: the panel's first position and clip offset.</summary>
	public virtual void ResetPosition()
	{
		Remember();
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPos;
		if (panel != null) panel.clipOffset = mStartOffset;
	}
}

/// <summary>Moves a panel to target over a short time (faster with more strength), shifting its clip area with it.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;
	UIPanel mPanel;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	protected virtual void Update()
	{
		Vector3 before = transform.localPosition;
		float k = 1f - (float)Math.Exp(-strength * Time.deltaTime);
		Vector3 after = before + (target - before) * k;
		bool done = (target - after).magnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		if (mPanel != null)
		{
			Vector3 moved = after - before;
			mPanel.clipOffset = new Vector2(mPanel.clipOffset.x - moved.x, mPanel.clipOffset.y - moved.y);
		}
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}

/// <summary>Moves an object to target over a short time (faster with more strength).</summary>
public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;
	public bool ignoreTimeScale;
	public OnFinished onFinished;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = NGUITools.AddMissingComponent<SpringPosition>(go);
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	protected virtual void Update()
	{
		Vector3 now = worldSpace ? transform.position : transform.localPosition;
		float k = 1f - (float)Math.Exp(-strength * Time.deltaTime);
		Vector3 next = now + (target - now) * k;
		bool done = (target - next).magnitude < 0.01f;
		if (done) next = target;
		if (worldSpace) transform.position = next; else transform.localPosition = next;
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}

/// <summary>Scrolls the panel above it so that one of its children sits at the panel's centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onStart;
	public SpringPanel.OnFinished onFinished;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	/// <summary>Centres on the active child nearest to the panel's centre.</summary>
	public virtual void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null) return;
		Vector3 centre = PanelCentre(panel);
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform c = transform.GetChild(i);
			if (!c.gameObject.activeInHierarchy) continue;
			Vector3 d = panel.transform.InverseTransformPoint(c.position) - centre;
			float dist = d.x * d.x + d.y * d.y;
			if (dist < bestDist) { bestDist = dist; best = c; }
		}
		if (best != null) CenterOn(best);
	}

	public virtual void CenterOn(Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (target == null || panel == null) return;
		mCenteredObject = target.gameObject;
		if (onStart != null) onStart();
		Transform pt = panel.transform;
		Vector3 offset = pt.InverseTransformPoint(target.position) - PanelCentre(panel);
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
	}

	static Vector3 PanelCentre(UIPanel panel)
	{
		Vector4 r = panel.finalClipRegion;
		return new Vector3(r.x, r.y, 0f);
	}
}
