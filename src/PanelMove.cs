/*
 * Forwards NGUI press events from a list element to the nearest Movemanager among its parents,
 * found on first use and skipped if there is none.
 */
using UnityEngine;
//滑动页签面板 
public class PanelMove : MonoBehaviour {
    Movemanager mMoveManager;

	void Start () {
	}
    void FindControl()
    {
        mMoveManager = NGUITools.FindInParents<Movemanager>(gameObject); 
    }
	
	void Update () {
	
	}
    void OnPress(bool press)
    {
        if (mMoveManager == null) FindControl();
        if (mMoveManager == null) return;
        mMoveManager.Press(press);
    }
    void OnDrag(Vector2 delta)
    {
    }    
}
