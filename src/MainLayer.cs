/*
 * Drags a horizontally scrolling layer that is clipped by its parent UIPanel, and lets it keep
 * coasting after release. Press(true) fixes a drag plane and a start point, and each Drag step
 * turns pointer movement into a horizontal world offset. That offset goes through MoveAbsolute
 * into MoveRelative, which keeps the background inside the panel's clip area and moves the static
 * backLayers only when no correction was needed. After release, LateUpdate spends the stored
 * momentum through the same MoveAbsolute path.
 */
using UnityEngine;
using System.Collections.Generic;


public class MainLayer : MonoBehaviour
{
	/// <summary>
	/// Static gate checked first by Drag and Press; while it is false those calls change nothing,
	/// so mDragID and mPressed keep their last values.
	/// </summary>
	public static bool canMove = true;
	public float velocity = 1.0f;
	#region Public variables
	public float MomentumAmount { get { return momentumAmount; } set { momentumAmount = value; } }
	/// <summary>
	/// Object's dimensions on the screen.
	/// </summary>
	public Bounds bounds
	{
		// Recomputed from the background's widgets on every read, so it reflects the current
		// layout; mBounds only holds a copy of the last result.
		get{
			mTrans = transform;
			mBounds = NGUIMath.CalculateRelativeWidgetBounds(background.transform);
			return mBounds;}
	}

	bool mPressed = false;
	Vector3 mMomentum = Vector3.zero;
	Vector3 lastPos;
	Plane mPlane;
	Transform mTrans;
	UIPanel mPanel;
	
	/// <summary>
	/// -10 means no touch owns the drag: the first Drag records the current touch ID, and a release
	/// by that same touch resets it.
	/// </summary>
	int mDragID = -10;

	public static MainLayer mainLayer;
	public GameObject background;

	public static List<BackLayer> backLayers;

	public float momentumAmount;

	Bounds mBounds;
	#endregion

	void Awake()
	{
		mainLayer = this;
		mTrans = transform;
		mPanel = transform.parent.GetComponent<UIPanel>();
	}

	public void Drag (Vector2 delta)
	{
		if (canMove == false)	return;


		if (mDragID == -10)
			mDragID = UICamera.currentTouchID;
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		
		// Casts the touch onto the plane built in Press, so Press(true) must run before Drag; the
		// world-space difference from the previous hit is this frame's step.
		Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
		float dist = 0f;
		
		if (mPlane.Raycast(ray, out dist))
		{
			Vector3 currentPos = ray.GetPoint(dist);

			Vector3 offset = currentPos - lastPos;
			lastPos = currentPos;
			
			if (offset.x != 0f || offset.y != 0f)
			{
				// Keeps only the part along the layer's own x axis: y and z are zeroed in local
				// space, then the vector is turned back into world space.
				offset = mTrans.InverseTransformDirection(offset);
				offset.y = 0f;
				offset.z = 0f;
				offset = mTrans.TransformDirection(offset);
			}
			
			// Adjust the momentum
			MoveAbsolute(offset);
			
			// Example: offset.x 5 with MomentumAmount 1 gives 0.4, which is clamped to 0.3. Only x
			// is clamped, and x is the only axis the projection above leaves.
			mMomentum = (offset * 0.08f) * MomentumAmount;
			mMomentum.x = Mathf.Clamp(mMomentum.x, -0.3f, 0.3f) ; 
		}
	}

	public void Press(bool pressed)
	{
		if (canMove == false)	return;

		if (!pressed && mDragID == UICamera.currentTouchID)
			mDragID = -10;
		
		mPressed = pressed;
		
		if (pressed)
		{
			lastPos = UICamera.lastHit.point;
			// The plane passes through the pressed point and faces along the layer's back
			// direction, so later drags are measured on the layer's own surface.
			mPlane = new Plane(mTrans.rotation * Vector3.back, lastPos);
			
			Vector3 localPos = mTrans.localPosition;
			// Snaps the local position to whole units at each press.
			localPos.x = Mathf.Round(localPos.x);
			localPos.y = Mathf.Round(localPos.y);
			mTrans.localPosition = localPos;
		}
	}
	
	public virtual void MoveRelative (Vector3 relative)
	{

		mTrans.localPosition += relative;
		// The move is applied first, then the bounds check pushes x back at once; back layers
		// follow by relative.x only when no push was needed, so they stop when this layer reaches
		// an edge.
		if (!ConstrainTargetToBounds(transform, true))
		{
			foreach(BackLayer layer in backLayers)
			{
				layer.Move(relative.x);
			}	
		}
	}

	public Vector3 CalculateConstrainOffset (Vector2 min, Vector2 max)
	{
		// The clip region packs the center in x,y and the size in z,w. Example: (0,0,800,600)
		// allows -400..400 across and -300..300 down; soft clipping with softness (10,0) narrows x
		// to -390..390.
		Vector4 bounds = mPanel.finalClipRegion;
		
		float hw = bounds.z * 0.5f;
		float hh = bounds.w * 0.5f;
		Vector2 minRect = new Vector2(min.x, min.y);
		Vector2 maxRect = new Vector2(max.x, max.y);
		Vector2 minArea = new Vector2(bounds.x - hw, bounds.y - hh);
		Vector2 maxArea = new Vector2(bounds.x + hw, bounds.y + hh);
		
		if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			// Soft clipping -- include the area within the soft edge
			minArea.x += mPanel.clipSoftness.x;
			minArea.y += mPanel.clipSoftness.y;
			maxArea.x -= mPanel.clipSoftness.x;
			maxArea.y -= mPanel.clipSoftness.y;
		}
		return NGUIMath.ConstrainRect(minRect, maxRect, minArea, maxArea);
	}

	public bool ConstrainTargetToBounds (Transform target, ref Bounds targetBounds, bool immediate)
	{
		Vector3 offset = CalculateConstrainOffset(targetBounds.min, targetBounds.max);
		// Only the horizontal correction is used, so the layer is never pushed vertically.
		offset.y = 0f;
		offset.z = 0f;
		
		if (offset.magnitude > 0f)
		{
			// An immediate correction also shifts targetBounds and disables any SpringPosition so
			// it cannot pull back; otherwise a spring of strength 13 eases there in local space,
			// ignoring time scale.
			if (immediate)
			{
				target.localPosition += offset;
				targetBounds.center += offset;
				
				SpringPosition sp = target.GetComponent<SpringPosition>();
				if (sp != null) sp.enabled = false;
			}
			else
			{
				SpringPosition sp = SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
				sp.ignoreTimeScale = true;
				sp.worldSpace = false;
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Restrict the target's bounds to be within this panel's bounds.
	/// </summary>
	
	public bool ConstrainTargetToBounds (Transform target, bool immediate)
	{
		// Measures the background relative to the panel's transform, the same space as the clip
		// region used by CalculateConstrainOffset.
		Bounds targetBounds = NGUIMath.CalculateRelativeWidgetBounds(mPanel.cachedTransform, background.transform);
		return ConstrainTargetToBounds(target, ref targetBounds, immediate);
	}
	#region absolute movement
	/// <summary>
	/// Move the panel to the specified world position.
	/// </summary>
	
	public void MoveAbsolute (Vector3 absolute)
	{
		// Treats absolute as a world displacement: converting it and the world origin into parent
		// space and subtracting cancels the parent's position, leaving the local offset.
		Vector3 a = mTrans.parent.InverseTransformPoint(absolute);
		Vector3 b = mTrans.parent.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	/// <summary>
	/// Move the panel to the specified world position.
	/// </summary>
	
	public void MoveToTarget(Transform target)
	{
		// Uses only the target's world x. Moving by b - a shifts the layer by the negative of that
		// x measured in parent space, e.g. 200 gives a move of -200.
		Vector3 o = new Vector3(target.position.x,0,0);
		Vector3 a = mTrans.parent.InverseTransformPoint(o);
		Vector3 b = mTrans.parent.InverseTransformPoint(Vector3.zero);
		MoveRelative(b - a);
	}

	/// <summary>
	/// Advance the dragging operation.
	/// </summary>
	
	void LateUpdate ()
	{
		// Momentum coasts only after release. SpringDampen returns this frame's step and shrinks
		// mMomentum in place with strength 9; once its magnitude is 0.0001 or less it is snapped
		// to zero.
		if (!mPressed)
		{
			float delta = RealTime.deltaTime;
		
			if (mMomentum.magnitude > 0.0001f)
			{
				Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
				MoveAbsolute(offset);
			}
			else
			{
				mMomentum = Vector3.zero;
				NGUIMath.SpringDampen(ref mMomentum, 7, delta);
				return;
			}
		}
	}
	
	/// <summary>
	/// The static mainLayer points at the instance that was enabled last and is cleared when that
	/// instance is disabled.
	/// </summary>
	void OnEnable(){mainLayer = this;}

	void OnDisable(){mainLayer = null;}
	#endregion
}
