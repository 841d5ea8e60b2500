/*
 * Shows a read-only detail popup for one equipped item and lets the player unequip it. Init stores
 * the data and fills the icon, coloured name, stat line, level text and three gem rows. OffEquip
 * later reads that stored data, so Init must run before the button is clicked. The back sprite and
 * a successful unequip both close the popup through the pop-view manager.
 */
using UnityEngine;

public class Equip_Show : MonoBehaviour {
    public UIButton EquipBtn;
    public UISprite icon;
    public UILabel EquipName;
    public UILabel EquipLevel;
    public UILabel EquipAtk;
    public UISprite backGroud;
    public MySlotEquip mySlotEquip;
    private EquipData equipData;
    public GemDes[] equipGem;

    void Start()
    {
        UIEventListener.Get(backGroud.gameObject).onClick = Close;
        UIEventListener.Get(EquipBtn.gameObject).onClick = OffEquip;          
    }
    void OffEquip(GameObject go)
    {   
        // The server call returns a result code at once; any non-zero code is shown as an error,
        // and the popup stays open with nothing refreshed.
        int result = Singleton<SendPacket>.Instance.TROOP_CHANGE_EQUIP(HeroShowManger.instance.seatData.tSeatId, equipData.mEquipPro.tType, equipData.tEquipId);
        if(result != 0)
        {
            Singleton<PacketManager>.Instance.ShowErrCode(result);
            return;
        }
        SelectHeroManager.instance.Init(); //刷新底部装备信息
        HeroShowManger.instance.UpdateHero(HeroShowManger.instance.seatData);

        //关闭包裹
        BagTweenManager bagTweenManager = HeroShowManger.instance.gameObject.GetComponent<BagTweenManager>();
        // The bag is closed through its own click handler only when it is showing, so a hidden bag
        // is not toggled open.
        if (bagTweenManager.Package.activeSelf)
        {
            bagTweenManager.BagClick(null);
        }
        AudioManager.Instance.PlayAudio(1010);
        PopViewManager.ClosePopPanel(gameObject);
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        PopViewManager.ClosePopPanel(gameObject);
    }

    public void Init(EquipData data)
    {
        equipData = data;
        KitBagAtlasManager.Instance.SetSprite(icon,data.mEquipPro.tImg);
        icon.spriteName = data.mEquipPro.tImg;
        EquipName.text = data.mEquipPro.mCommonColorTypePro.tRGBColor + data.mEquipPro.GetName();
        string s = string.Empty;
        switch (data.mEquipPro.tType)
        {
            case EquipType.EQUIP_TYPE_WEAPON:
                s = "攻击力:+";
                break;
            case EquipType.EQUIP_TYPE_DEFEND:
                s = "防御力:+";
                break;
            case EquipType.EQUIP_TYPE_HP:
                s = "生命值:+";
                break;
            case EquipType.EQUIP_TYPE_RANKER:
                s = "统帅:+";
                break;
        }
        EquipAtk.text = s + data.GetThisLvValue;
        // Levels below the item's max are shown as a number; at or above max, a fixed full-level
        // text replaces it.
        if (data.tLv < data.mEquipPro.tMaxLv)
        {
            EquipLevel.text = data.tLv.ToString() + "级";
        }
        else
        {
            EquipLevel.text = "武器等级已经满";
        }
        // Assumes equipGem and the slot list both hold at least three entries; a slot without a
        // gem passes its null gem data to the row.
        for (int i = 0; i < 3; i++ )
        {
            equipGem[i].Init(data.mEquipSlotDataList[i].mGemData);
        }
    }
}
