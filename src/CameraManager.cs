/*
 * Pinch-to-zoom for an orthographic camera that also resizes an NGUI panel's clip region so it
 * keeps covering the visible area. Update compares the distance between two touches with the
 * previous frame's distance. isEnlarge sets the step size from that change as a side effect. The
 * size then moves by that step and is clamped between limits derived from the UIRoot's
 * manualHeight.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	float cameraSize;//相机视野大小
	Vector3 touchPosition;
	Vector3 startPosition ;
	Vector3 endPosition ;
	float startTime;
	float endTime;
	public float cameraMaxSize=0.75f;
	public float cameraMinSize=0.5f;
	public float sizeValue=0.08f;

	public UIRoot root;
	public UIPanel panel;
	
	Vector3 oldPosition1 = Vector3.zero;
	Vector3 oldPosition2 = Vector3.zero;
	
	UIScrollView scrollView;
	
	void Awake(){
		cameraMaxSize = 1.24f;
		cameraMinSize = 1f;
	}
	void Start () {
		
		// These limits replace both the inspector values and the ones set in Awake; e.g.
		// manualHeight 800 gives max 0.992 and min 0.496.
		cameraMaxSize = 793.6f/root.manualHeight;
		cameraMinSize = cameraMaxSize *0.5f;
		
		cameraSize = camera.orthographicSize;
		
		Vector4 clip = panel.baseClipRegion;
		panel.baseClipRegion = new Vector4(clip.x , clip.y , root.activeHeight * ((float)Screen.width / Screen.height) * camera.orthographicSize , root.activeHeight * camera.orthographicSize);
		
		scrollView = panel.GetComponent<UIScrollView>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.touchCount > 1)
		{
			cameraMaxSize = 793.6f/root.manualHeight;
			cameraMinSize = cameraMaxSize *0.5f;
			// Re-anchors the reference points when either finger lands, so the first move is
			// measured from the touch start rather than from a stale pinch.
			if(Input.GetTouch(0).phase == TouchPhase.Began ||  Input.GetTouch(1).phase == TouchPhase.Began)
			{
				oldPosition1 = Input.GetTouch(0).position;
				oldPosition2 = Input.GetTouch(1).position;
			}
			
			//放大
			if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				Vector3 currentPosition1 = Input.GetTouch(0).position;
				Vector3 currentPosition2 = Input.GetTouch(1).position;
				
				// Fingers spreading apart shrink the orthographic size, which zooms in; pinching
				// them together grows it.
				if(isEnlarge(oldPosition1 , oldPosition2 , currentPosition1 , currentPosition2)){
					if(cameraSize > cameraMinSize){
						cameraSize -= sizeValue;
					}
				}else{
					if(cameraSize < cameraMaxSize){
						cameraSize += sizeValue;
					}
				}
				
				if(cameraSize<cameraMinSize){
					cameraSize=cameraMinSize;
				}
				
				if(cameraSize>cameraMaxSize){
					cameraSize = cameraMaxSize;
				}
				
				oldPosition1 = currentPosition1;
				oldPosition2 = currentPosition2;
				
				camera.orthographicSize = cameraSize;
				Vector4 clip = panel.baseClipRegion;
				panel.baseClipRegion = new Vector4(clip.x , clip.y , root.activeHeight * ((float)Screen.width / Screen.height) * camera.orthographicSize , root.activeHeight * camera.orthographicSize);
			}
		}
		
	}
	
	bool isEnlarge (Vector3 oP1 , Vector3 oP2 , Vector3 nP1 , Vector3 nP2){
		float oP2ToO = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
		float nP2ToO = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
		// The step is 1% of the change in finger distance scaled by 320 over screen height; e.g. a
		// 100-pixel spread on a 640-high screen gives 0.5.
		sizeValue = Mathf.Abs((nP2ToO-oP2ToO) * 0.01f *(320f/Screen.height));
		if(oP2ToO < nP2ToO){
			return true;
		}
		return false;
	}
}
