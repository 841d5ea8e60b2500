/*
 * Turns a press and release on the hero list into page turns on the SelectHeroManager on the same
 * object. PanelMove children forward their presses to Press, which compares where the release
 * lands with where the press began.
 */
using UnityEngine;
//滑动页签面板 
public class Movemanager : MonoBehaviour {    
    private Vector3 mLastPos;
    private Plane mPlane;
    private Transform mTrans;
    private SelectHeroManager selectHeroManager;
    void Awake()
    {
        selectHeroManager = GetComponent<SelectHeroManager>();
    }
	void Start () {        
	}
    public void Press(bool pressed)
    {
        if (mTrans == null) mTrans = transform;
        if (pressed)
        {
            mLastPos = UICamera.lastWorldPosition; 
            // Plane through the press point, facing out of the panel, so the release ray can be
            // projected onto the same surface.
            mPlane = new Plane(mTrans.rotation* Vector3.back, mLastPos);
        }
        else
        {

           Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
           float dist = 0f;
           if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;
                // A move more than 0.2 world units to the left goes to the next page and one to
                // the right to the previous page; smaller moves, such as taps, change nothing.
                if (offset.x < -0.2f)
                {
                    selectHeroManager.NowPage++;
                }
                else if (offset.x > 0.2f)
                {
                    selectHeroManager.NowPage--;
                }
            }
        }
    }
    public void Drag()
    {              
     }
  
    void Update () {
	
	}
}
