/*
 * Fits this camera's viewport rectangle and orthographic size each frame to the screen area
 * between two marker transforms, as projected by a source camera (the main camera if none is set).
 */
using UnityEngine;

/// <summary>
/// Restricts this camera's viewport to the screen area between two corner transforms,
/// as seen by the source camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera used for calculations.
	/// </summary>

	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	/// <summary>
	/// Fit the camera's rectangle and orthographic size to the area between the two corners.
	/// </summary>

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen pixels become viewport fractions measured from the bottom-left. For example,
			// on a 1000x500 screen with tl at (100,400) and br at (600,100), the rect is x 0.1, y
			// 0.2, width 0.5, height 0.6, and the size is fullSize*0.6.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float size = (fullSize * rect.height);

			// Assigns only on change, so the camera is not rewritten every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
