// Stand-in for the NGUI UI plug-in (widgets): labels, sprites, textures, panels, atlases and the sprite animation keep their values and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	/// <summary>Rebuilds the geometry in NGUI; there is none to build here.</summary>
	public virtual void Update() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>The four corners in the widget's own space, from its size and pivot.</summary>
	public Vector3[] localCorners
	{
		get
		{
			int p = (int)pivot;
			float left = -(p % 3) * 0.5f * width;
			float bottom = -(2 - p / 3) * 0.5f * height;
			float right = left + width, top = bottom + height;
			return new Vector3[] { new Vector3(left, bottom, 0f), new Vector3(left, top, 0f), new Vector3(right, top, 0f), new Vector3(right, bottom, 0f) };
		}
	}

	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Math.Max(0f, Math.Min(1f, value)); } }
	public virtual Vector4 border { get { return Vector4.zero; } }
}

public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;
	public int borderLeft;
	public int borderRight;
	public int borderTop;
	public int borderBottom;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		return spriteList.Find(s => s.name == name);
	}
}

public class UIFont : MonoBehaviour { }

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
	public bool autoResizeBoxCollider;
	public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

	UISpriteData data { get { return atlas != null ? atlas.GetSprite(spriteName) : null; } }

	public override Vector4 border
	{
		get
		{
			UISpriteData d = data;
			return d == null ? Vector4.zero : new Vector4(d.borderLeft, d.borderBottom, d.borderRight, d.borderTop);
		}
	}

	public override void MakePixelPerfect()
	{
		UISpriteData d = data;
		if (d == null || d.width <= 0 || d.height <= 0) return;
		width = d.width;
		height = d.height;
	}

	/// <summary>Fits the box collider to the widget in NGUI; the stand-in has no collider geometry.</summary>
	public void ResizeCollider() { }
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public override void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = (int)mainTexture.width;
		height = (int)mainTexture.height;
	}
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public int fontSize = 16;
	public UIFont bitmapFont;
	public int maxLineCount;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>Size of the text as laid out: lines wrapped at the widget's width, fontSize pixels a character.</summary>
	public Vector2 printedSize
	{
		get
		{
			if (mText.Length == 0) return Vector2.zero;
			int perLine = Math.Max(1, width / Math.Max(1, fontSize));
			int lines = 0, longest = 0;
			foreach (string line in NGUIText.StripSymbols(mText).Split('\n'))
			{
				lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
				longest = Math.Max(longest, Math.Min(line.Length, perLine));
			}
			if (maxLineCount > 0) lines = Math.Min(lines, maxLineCount);
			return new Vector2(longest * fontSize, lines * fontSize);
		}
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	public static List<UIPanel> list = new List<UIPanel>();

	float mAlpha = 1f;
	public int depth;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
	public Vector2 clipOffset;
	public Vector2 clipSoftness;

	public override float alpha { get { return mAlpha; } set { mAlpha = Math.Max(0f, Math.Min(1f, value)); } }

	/// <summary>One more than the highest depth of the panels there are.</summary>
	public static int nextUnusedDepth
	{
		get
		{
			int depth = int.MinValue;
			foreach (UIPanel p in list) if (p != null) depth = Math.Max(depth, p.depth);
			return depth == int.MinValue ? 0 : depth + 1;
		}
	}

	protected virtual void Awake() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDestroy() { list.Remove(this); }

	/// <summary>The visible area (centre x, y, width, height) in the panel's space; the screen when it does not clip.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			if (clipping == UIDrawCall.Clipping.None) return new Vector4(0f, 0f, Screen.width, Screen.height);
			return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
		}
	}

	public float width { get { return finalClipRegion.z; } }
	public float height { get { return finalClipRegion.w; } }

	public Vector3[] worldCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float hw = r.z * 0.5f, hh = r.w * 0.5f;
			Transform t = transform;
			return new Vector3[] {
				t.TransformPoint(new Vector3(r.x - hw, r.y - hh, 0f)), t.TransformPoint(new Vector3(r.x - hw, r.y + hh, 0f)),
				t.TransformPoint(new Vector3(r.x + hw, r.y + hh, 0f)), t.TransformPoint(new Vector3(r.x + hw, r.y - hh, 0f)) };
		}
	}

	/// <summary>Moves target so that its widgets lie inside the visible area: at once, or by a spring.</summary>
	public virtual void ConstrainTargetToBounds(Transform target, bool immediate)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target);
		Vector4 r = finalClipRegion;
		float hw = r.z * 0.5f, hh = r.w * 0.5f;
		Vector2 minArea = new Vector2(r.x - hw + clipSoftness.x, r.y - hh + clipSoftness.y);
		Vector2 maxArea = new Vector2(r.x + hw - clipSoftness.x, r.y + hh - clipSoftness.y);
		Vector3 offset = NGUIMath.ConstrainRect(new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y), minArea, maxArea);
		if (offset.x == 0f && offset.y == 0f) return;
		if (immediate) target.localPosition = target.localPosition + offset;
		else SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
	}
}

/// <summary>Steps a UISprite through the atlas sprites whose names start with namePrefix.
/// This project's copy adds reverse order and playEndDelegate, called when a pass that does not loop ends.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public bool reverse;
	public Action playEndDelegate;

	protected UISprite mSprite;
	protected List<string> mSpriteNames = new List<string>();
	protected string mPrefix = "";
	float mDelta;
	int mIndex;
	bool mActive = true;

	public string namePrefix
	{
		get { return mPrefix; }
		set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } }
	}

	public int frames { get { return mSpriteNames.Count; } }
	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		// With no frames (blank placeholder art) a pass that does not loop is over at once.
		if (mSpriteNames.Count == 0) { if (!loop) Finish(); return; }
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				if (!loop) { mIndex = mSpriteNames.Count - 1; Finish(); break; }
				mIndex = 0;
			}
			ShowFrame();
		}
	}

	void Finish()
	{
		mActive = false;
		if (playEndDelegate != null) playEndDelegate();
	}

	void ShowFrame()
	{
		if (mSprite != null && mIndex < mSpriteNames.Count) mSprite.spriteName = mSpriteNames[mIndex];
	}

	public virtual void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData s in mSprite.atlas.spriteList)
			if (string.IsNullOrEmpty(mPrefix) || s.name.StartsWith(mPrefix)) mSpriteNames.Add(s.name);
		mSpriteNames.Sort();
		if (reverse) mSpriteNames.Reverse();
	}

	/// <summary>Starts again from the first frame.</summary>
	public virtual void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		ShowFrame();
	}
}

/// <summary>Types a label's text out letter by letter in NGUI; the stand-in leaves the whole text shown.</summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
}

/// <summary>A scrolling list of text lines, shown in textLabel.</summary>
public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;
	readonly List<string> mLines = new List<string>();

	public void Add(string text)
	{
		mLines.Add(text);
		if (mLines.Count > paragraphHistory) mLines.RemoveAt(0);
		Show();
	}

	public void Clear() { mLines.Clear(); Show(); }

	void Show() { if (textLabel != null) textLabel.text = string.Join("\n", mLines); }
}

public class UITooltip : MonoBehaviour
{
	/// <summary>The tooltip text now shown; null when hidden.</summary>
	public static string current;

	public static void ShowText(string tooltipText) { current = string.IsNullOrEmpty(tooltipText) ? null : tooltipText; }
}
