/*
 * Forwards NGUI drag and press events on this object to the shared MainLayer instance, which the
 * MainLayer property fetches on first use and caches.
 */
using UnityEngine;

//滑动层
public class DragLayer : MonoBehaviour {
	
	public int layer;
	public float velociy;

    private MainLayer mainLayer;

    public MainLayer MainLayer
    {
        get
        {
            if (mainLayer == null) { mainLayer = global::MainLayer.mainLayer; }
         
            return mainLayer;
        }
    }
    void OnDrag(Vector2 delta)
    {
        MainLayer.Drag(delta);
    }

    void OnPress(bool press)
    {
        MainLayer.Press(press);
    }
}
