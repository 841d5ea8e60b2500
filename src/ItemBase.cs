/*
 * Bag item icon that shows its card's image and pops up one shared tooltip while pressed. InitBase
 * stores the card, sets the sprite and adds a collider sized to it so NGUI press events reach the
 * icon. Pressing calls ShowInfo, which creates the shared ItemInfo once and opens it beside the
 * icon. Releasing or dragging hides it.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour
{
    UISprite mSprite;
    ICard card;
    /// <summary>
    /// Static, so all items share one tooltip instance.
    /// </summary>
    public static ItemInfo itemInfo;
    void Start()
    {
    }

    /// <summary>
    /// 初始化该Item的信息
    /// </summary>
    public virtual void InitBase(ICard card)
    {
        this.card = card;
        
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }
        mSprite.spriteName = card.GetImg();
        KitBagAtlasManager.Instance.SetSprite(mSprite, card.GetImg());

        if (collider == null)
        {
            gameObject.AddComponent<BoxCollider>();
            mSprite.autoResizeBoxCollider = true;
            mSprite.ResizeCollider();
        }

    }

    void ShowInfo()
    {
        if (itemInfo == null)
        {
            GameObject infoPrefab = Resources.Load("PopView/Ini/ItemInfoPanel", typeof(GameObject)) as GameObject;
            GameObject objItemInfo = NGUITools.AddChild(PopViewManager.Instance.gameObject, infoPrefab);
            itemInfo = objItemInfo.GetComponent<ItemInfo>();
        }

        Vector3 posInScreen = Camera.main.WorldToScreenPoint(transform.position);
        itemInfo.transform.position = transform.position;

        Vector3 endPos;
        endPos = new Vector3();
        // The threshold scales with screen width up to 200 below 960 wide, but is 300 from 960 up;
        // e.g. 480 wide gives 100. Icons left of it open the tooltip 120 units to the right, all
        // others to the left.
        float maxWidth = 200 * (float)(Screen.width * 1f / 960f);
         if (Screen.width >= 960) maxWidth = 300;
        if (posInScreen.x < maxWidth) //这跟屏幕分辨率有关
        {
            endPos = itemInfo.transform.localPosition + new Vector3(120f, 0f, 0f);
        }
        else
        {
            endPos = itemInfo.transform.localPosition - new Vector3(120f, 0f, 0f);
        }
        itemInfo.Init(card, endPos);
    }

    void OnPress(bool pressed)
    {
        
     
        if (pressed)
        {

            ShowInfo();
        }
        else
        {
            if (itemInfo == null) return;
            itemInfo.Hide();
        }
    }

    void OnDrag()
    {

        if (itemInfo != null)
        itemInfo.Hide();
    }

    void Update()
    {

    }
}
