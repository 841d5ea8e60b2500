/*
 * Background layer that scrolls in step with the shared main layer and stays clamped inside its
 * clipping panel. Start derives its speed from how much wider it is than the panel compared with
 * the main layer, and Move shifts it by offset times that speed and then clamps it. OnEnable and
 * OnDisable keep it in the static MainLayer.backLayers list.
 */
using UnityEngine;
using System.Collections.Generic;

//背景-2层
public class BackLayer : MonoBehaviour {

    public float velocity;  //移动速度

    private UIPanel mPanel;
    private UIRoot root;

    private Bounds mBounds;

    public Bounds bounds
    {
        get
        {
            mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
            return mBounds;
        }
    }
	void Awake () 
	{
        mPanel = transform.parent.GetComponent<UIPanel>();
        root = NGUITools.FindInParents<UIRoot>(transform);
	}

    void Start()
    {
        float background = MainLayer.mainLayer.bounds.size.x;
        float mPanelSize = mPanel.finalClipRegion.z;
        float backgroundSize = background - mPanelSize;
        // Speed is this layer's overflow past the panel divided by the main layer's overflow,
        // times the main speed; e.g. main 2000 wide, panel 1000 and this layer 1500 give 500/1000
        // = 0.5 of the main speed.
        velocity = (bounds.size.x - mPanelSize) / backgroundSize * MainLayer.mainLayer.velocity;
    }

    public void Move(float offset)
    {
        Vector3 mVector = transform.localPosition;
        Vector3 mainVector = MainLayer.mainLayer.transform.localPosition;

        transform.localPosition = new Vector3(mVector.x + offset * velocity, mVector.y, mVector.z);

        ConstrainTargetToBounds(transform, true);
    }

    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        Bounds mBounds = NGUIMath.CalculateRelativeWidgetBounds(mPanel.cachedTransform, transform);

        return MainLayer.mainLayer.ConstrainTargetToBounds(target, ref mBounds, immediate);
    }


    void OnEnable()
    {
        if (MainLayer.backLayers == null) MainLayer.backLayers = new List<BackLayer>();
        MainLayer.backLayers.Add(this);

    }

    void OnDisable()
    {
        MainLayer.backLayers.Remove(this);
    }


}
