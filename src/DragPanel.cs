/*
 * Detects a horizontal swipe between press and release on this widget and steps the shared hero
 * display forward or back. Press stores the start point and a plane through it; release measures
 * how far the touch moved across that plane.
 */
using UnityEngine;

public class DragPanel : MonoBehaviour
{
    private Vector3 mLastPos;
    private Plane mPlane;

    void OnPress(bool pressed)
    {
        if (mTrans == null)
        {
            mTrans = transform;
        }
        if (pressed)
        {
            mLastPos = UICamera.lastWorldPosition;
            // The plane's normal is the panel's rotated back axis, so release rays land on the
            // panel's own surface even when the panel is rotated.
            mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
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
                // A left move past 0.2 units (e.g. offset.x of -0.5) goes to the next hero, and a
                // right move goes to the previous one; smaller moves do nothing.
                if (offset.x < -0.2f)
                {
                    Debuger.LogError("next");
                    HeroShowManger.instance.Next(null);
                }
                else if (offset.x > 0.2f)
                {
                    Debuger.LogError("previous");
                    HeroShowManger.instance.Previous(null);
                }
            }
        }
    }

    public System.Action Previous;
    public System.Action Next;
    Transform mTrans;
}
