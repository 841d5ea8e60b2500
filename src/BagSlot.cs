/*
 * Displays one bag item and passes clicks on it to the bag window or to an equipment view. Init
 * fills the icon, name, count and optional level badge from a card, and with a null card it
 * schedules its own destruction. BagManager reuses these objects from a pool, so Init clears the
 * level badge first. A click sends the slot's key to BagManager, which redraws its detail panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BagSlot : MonoBehaviour
{
    public UISprite icon;
    public string slotName;
    public UILabel numberText;
    public string Description;
    public AudioClip Sound;
    public ICard iCard;
    public BagManager bagManager;
    public int num;

    public EquipmentManager equipmentManager;

	public UISprite levelBack;
	public UILabel levelText;
    public bool isInBag=false;
    /// <summary>
    /// 删除背包格子
    /// </summary>
    /// <returns></returns>
    IEnumerator DestorySlot()
    {
        // Waits one frame before destroying the object.
        yield return null;
        Destroy(this.gameObject);
    }

    public void Init(ICard data)
    {
        // Cleared first because a pooled slot may still show the badge of its previous card.
        levelBack.spriteName=string.Empty;
        levelText.text=string.Empty;
        if (data == null)
        {
            Debuger.Log("更换的装备为空");
			//检测是否在新手指引过程中，是否还是存在下一步
			if(GameObject.FindGameObjectWithTag("Novice")!=null)
			{
				//将新手指引父对象更换掉
				this.transform.parent = GameObject.FindGameObjectWithTag("PopViewParent").transform;
				//用新手指引执行下一步操作
				NoviceLead.instance.PlayQueue();
				NoviceLead.instance.ResetHand();
			}
            StartCoroutine(DestorySlot());
            return;
        }
        ItemData temp = data as ItemData;
        // A chip for one specific hero name gets a fixed tag and name.
        if (temp!=null&&temp.mItemPro.tType==ItemTypeEnum.ITEM_TYPE_CHIP&&temp.mItemPro.mHeroPro.GetName()=="关平")
        {
            gameObject.tag = "Chip";
            gameObject.name = "0";
        }
        this.iCard = data;
        KitBagAtlasManager.Instance.SetSprite(icon, data.GetImg());
        icon.spriteName = data.GetImg();
        this.slotName = data.GetName();

        GemData gm = data as GemData;
        if (gm == null)
        {
            this.num = data.GetNum();
        }
        else
        {
            num = gm.mNum;
			levelBack.spriteName="heise";
			levelText.text="LV"+gm.mGemPro.tLevel;
        }
        // Counts of 0 or 1 show no number; a count of 5 shows "5".
        numberText.text = (num == 1 || num == 0) ? string.Empty : num.ToString();
        this.Description = data.GetDesc();
        EquipData eData = data as EquipData;
        if (eData != null)
        {
			// Both equipment and gems show a level badge; for gems the level comes from the gem's
			// data.
			levelBack.spriteName="heise";
			levelText.text="LV"+eData.tLv;
        }      
    }
    //点击物体事件
    void OnClick()
    {
        //点击物品的时候，如果该物品显示在背包中则弹出装备展示面板
        Debuger.Log(isInBag);
        // Slots flagged as inside the bag open the equipment show panel; otherwise the slot must
        // have an owner before it can drive the detail panel.
        if (isInBag)
        {
                GameObject go = PopViewManager.CreatePopPanel("Lobby/EquipShow");
                go.GetComponent<Equip_Show>().Init(this.iCard as EquipData);
                
        } 
        else if (bagManager != null)
        {
            bagManager.slot = new ICardId(iCard.GetTableType(), iCard.GetId());
            bagManager.UpdateDetail(this);
            bagManager.MoveFoward();
        }
        
    }
    //按下物体事件
    void OnPress(bool show)
    {
        if (show)
        {
            // Holding the press shows a tooltip, and releasing it clears the tooltip with null.
            UITooltip.ShowText("装备详情\n" + iCard.GetName());
        }
        else
        {
             UITooltip.ShowText(null);

        }
    }
}
