// Stand-in for the NGUI UI plug-in (core): event delegates, UICamera's event dispatch, UIEventListener, NGUITools, NGUIMath, NGUIText, RealTime, UIRoot. Draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>A callback held by a widget: a delegate, or a method name on a target script.</summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	public bool oneShot;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public bool isValid { get { return mCallback != null || (target != null && !string.IsNullOrEmpty(methodName)); } }

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m == null) return false;
		m.Invoke(target, null);
		return true;
	}

	/// <summary>Runs every valid delegate of the list in order; one-shot ones are removed.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { list.RemoveAt(i); continue; }
			del.Execute();
			if (i >= list.Count || list[i] != del) continue;
			if (del.oneShot) list.RemoveAt(i); else ++i;
		}
	}
}

/// <summary>NGUI's event camera. Here it only holds the statics of the current touch and sends event messages.</summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public delegate void OnScreenResize();

	// Widgets register with this in a real scene; the stand-in starts it empty so that calling it is safe.
	public static OnScreenResize onScreenResize = delegate { };
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	public static Camera currentCamera;
	public static Vector3 lastWorldPosition;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	/// <summary>Sends the event message funcName (with obj, if any) to go, as a tap or key on it does.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		MouseOrTouch prevTouch = currentTouch;
		GameObject prevHover = hoveredObject;
		if (currentTouch == null) currentTouch = new MouseOrTouch { current = go, pressed = go };
		if (currentCamera == null) currentCamera = Camera.main;
		hoveredObject = go;
		try
		{
			if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
			else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			currentTouch = prevTouch;
			hoveredObject = prevHover;
		}
	}
}

/// <summary>Per-object event delegates, called from the event messages UICamera sends.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public object parameter;
	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public VoidDelegate onSubmit;
	public BoolDelegate onPress;
	public BoolDelegate onHover;
	public BoolDelegate onSelect;

	protected virtual void OnClick() { if (onClick != null) onClick(gameObject); }
	protected virtual void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	protected virtual void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	protected virtual void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	protected virtual void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	protected virtual void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public static class NGUITools
{
	/// <summary>A new empty child of parent, at its origin.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	/// <summary>A copy of prefab under parent, at its origin (layers are not kept by the stand-in).</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go != null) Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Math.Max(depth, w.depth + 1);
		UISprite sprite = AddChild(go).AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		return sprite;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static bool GetActive(this Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>The stand-in keeps no layers or culling masks: every layer is seen by the main camera.</summary>
	public static Camera FindCameraForLayer(int layer) { return Camera.main; }
}

public static class NGUIMath
{
	/// <summary>Bounds of every widget under trans, in trans's own space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

	/// <summary>Bounds of every widget under content, in relativeTo's space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		Bounds b = new Bounds();
		if (relativeTo == null || content == null) return b;
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(false))
		{
			if (!w.enabled) continue;
			foreach (Vector3 c in w.localCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(c));
				if (!any) { min = p; max = p; any = true; continue; }
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
		b.center = (min + max) * 0.5f;
		b.size = max - min;
		return b;
	}

	/// <summary>Lets velocity decay exponentially over deltaTime; returns the distance travelled meanwhile.</summary>
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		if (strength <= 0f) return velocity * deltaTime;
		float keep = (float)Math.Exp(-strength * deltaTime);
		Vector3 moved = velocity * ((1f - keep) / strength);
		velocity = velocity * keep;
		return moved;
	}

	/// <summary>The offset that moves the rectangle (minRect,maxRect) inside the area (minArea,maxArea);
	/// a rectangle larger than the area is moved so that it covers the area instead.</summary>
	public static Vector3 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		return new Vector3(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x), Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y), 0f);
	}

	static float Constrain(float minRect, float maxRect, float minArea, float maxArea)
	{
		bool larger = maxRect - minRect > maxArea - minArea;
		if (larger ? minRect > minArea : minRect < minArea) return minArea - minRect;
		if (larger ? maxRect < maxArea : maxRect > maxArea) return maxArea - maxRect;
		return 0f;
	}
}

public static class NGUIText
{
	static readonly Regex Symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuBISU]|/?sub|/?sup|/?url(?:=[^\]]*)?|[cC]|/[cC])\]");

	/// <summary>The text without NGUI's inline colour and style codes ([ff0000], [-], [b] …).</summary>
	public static string StripSymbols(string text) { return text == null ? null : Symbols.Replace(text, ""); }
}

/// <summary>Time unaffected by time scale: the stand-in has no time scale, so it is the engine's frame time.</summary>
public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.time; } }
	public static float deltaTime { get { return Time.deltaTime; } }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
	public int activeHeight { get { return manualHeight; } }
}
