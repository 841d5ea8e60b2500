/*
 * One hero entry in the selection grid. Init fills head, frame, level, name and star sprite from
 * HeroData. A click hands the hero to ChipUpManager.instance and closes the picker. A horizontal
 * drag over the entry pages the picker in the same way as the background drag in ChipSelectHero.
 */
using UnityEngine;

public class ChipheroPrefab : MonoBehaviour {

    public UISprite heroHead;
    public UISprite heroBack;
    public GameObject IsUsed;
    public UILabel heroLv;
    public UILabel heroName;
    private HeroData data;

    public ChipSelectHero manager;
    public UISprite heroStar;

    private Vector3 mLastPos;
    private Plane mPlane;
    private Transform mTrans;

    public void Init(HeroData data)
    {
        this.data = data;
        if (data == null)
        {
            Debuger.LogError("is empty");
        }
        heroHead.spriteName = data.heroPro.GetImg();
        heroBack.spriteName = data.heroPro.tColorTypeImg;
        heroLv.text = data.tLv.ToString();
        heroName.text = data.GetName();
       heroStar.spriteName = data.StarImg;
      
    }

    private void OnClick()
    {
        // The hero is passed to the star-up panel before the picker hides itself.
        ChipUpManager.instance.SelectHero(data);
        manager.Close(null);
    }

    /// <summary>
    /// Uses the same rule as ChipSelectHero.Drag: more than 0.2 units left on release goes to the
    /// next page and more than 0.2 right to the previous one. This lets swipes that start on an
    /// entry still change pages.
    /// </summary>
    private void OnPress(bool pressed)
    {

        if (mTrans == null)
        {
            mTrans = transform;
        }
        if (pressed)
        {
            mLastPos = UICamera.lastWorldPosition;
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
                if (offset.x < -0.2f)
                {
                    manager.SelectAfter( null);
                }
                else if (offset.x > 0.2f)
                {
                    manager.SelectBefore(null);
                }
            }
        }
    }
}
