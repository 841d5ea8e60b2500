/*
 * Runs a gem panel for one equipment. Init fills the picture and name, then InitMyGem binds each
 * slot to a position control, indexes inserted gems by type and shows the open-slot count.
 * Selecting a position calls ShowGemDetail, which remembers the gem and position that OffGem uses
 * to ask the server for removal. Insert and remove replies refresh this panel, the hero views and
 * the EquipmentManager together.
 */
using UnityEngine;
using System.Collections.Generic;

public class Equipment_Gem : MonoBehaviour
{
    public UISprite equipPic;
    public UISprite GemPic;
    public UILabel equipName;
    public UILabel equipGemState;
    public UILabel GemText;
    public UIButton GemListBtn;
    public UIButton OffGemBtn;

    public EquipmentManager equipmentManager;
    private EquipData equipData;
    public GameObject GemList;
    public Equipment_Gem_GemPosition[] GemPositionList;
    /// <summary>
    /// Keyed by gem type, so InitMyGem assumes no two open slots hold gems of the same type,
    /// because Dictionary.Add throws on a duplicate key.
    /// </summary>
    public Dictionary<GemTypeEnum, GemData> gemDict = new Dictionary<GemTypeEnum, GemData>();
    private GemData showGemData;//为了卸下宝石显示的宝石
    private Equipment_Gem_GemPosition thisPosition;//为了卸下宝石的position

    public void Init(EquipData data)
    {
        if (data == null)
        {
            Debuger.LogError("EquipData is null");
            return;
        }
        equipData = data;
        equipPic.spriteName = data.mEquipPro.tImg;
        equipName.text = data.GetName();
        InitMyGem();

    }

    void Start()
    {
        UIEventListener.Get(GemListBtn.gameObject).onClick = GemListShow;
        UIEventListener.Get(OffGemBtn.gameObject).onClick = OffGem;
        // The owned-gem list is built once on start and again on every click of the list button.
        equipmentManager.InitGem();
    }

    void OffGem(GameObject go)
    {
        // Removal needs a selected gem. The prompt shows the gold cost, and its confirm callback
        // sends the request for the remembered position.
        if(showGemData != null)
        {
            GlobalModule.Instance.ShowTips("你确定要卸下宝石吗？卸下需要" + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.EQUIP_REMOVE_GEM_COST_GOLD) + "元宝",
delegate
{
    Singleton<SendPacket>.Instance.EQUIP_REMOVE_GEM(equipData.GetId(), thisPosition.positionId);
}
);
            return;
        }
       GlobalModule.Instance.ShowTextTips("请选中想要卸下的宝石");
        
    }
    void GemListShow(GameObject go)
    {
        GemList.SetActive(!GemList.activeSelf);
        equipmentManager.InitGem();
    }

    void InitMyGem()
    {
        Dictionary<int, GemData> gemIDDict = new Dictionary<int, GemData>();
        gemDict = new Dictionary<GemTypeEnum, GemData>();
        foreach (EquipSlotData esd in equipData.mEquipSlotDataList)
        {
            if (esd.mGemData != null && esd.mIsOpen)
            {
                gemDict.Add(esd.mGemData.mGemPro.tGemTypeId, esd.mGemData);
            }
            // Positions are indexed by seat id minus one, so seat ids start at 1 and must not
            // exceed the GemPositionList length.
            GemPositionList[esd.mSeatId - 1].Init(esd);
        }
        InitGemNum();
        ShowGemDetail(null, null);
    }

    public void ShowGemDetail(GemData data, Equipment_Gem_GemPosition position)
    {
        showGemData = data;//显示的宝石
        // A null position keeps the previously stored one, so after InitMyGem clears the detail,
        // OffGem still targets the last clicked slot.
        if (position != null)
        {
            thisPosition = position;//这个位置的宝石
        }
        if (data == null)
        {
            GemPic.spriteName = string.Empty;
            GemText.text = string.Empty;
            if (position != null)
            {
                // For an empty slot above the current max gem count, the text names the evolution
                // that opens it: the next pro if its max equals the slot id, otherwise the one
                // after. E.g. with max 1, slot 3 and a next max of 2, it points two evolutions
                // ahead.
                if (position.equipSlotData.mEquipData.mEquipPro.tMaxGemNum < position.positionId)
                {
                    if(position.Icon.spriteName == null)
                    {
                        return;
                    }
                    if (position.equipSlotData.mEquipData.mEquipPro.NextPro.tMaxGemNum == position.positionId)
                    {
                        GemPic.spriteName = position.equipSlotData.mEquipData.mEquipPro.NextPro.tImg;
                        GemText.text = "要进化到" + position.equipSlotData.mEquipData.mEquipPro.NextPro.tName + "才能开启";
                    }
                    else
                    {
                        GemPic.spriteName = position.equipSlotData.mEquipData.mEquipPro.NextPro.NextPro.tImg;
                        GemText.text = "要进化到" + position.equipSlotData.mEquipData.mEquipPro.NextPro.NextPro.tName + "才能开启";
                    }


                }
            }
            return;
        }
        GemPic.spriteName = data.mGemPro.tImg;
        GemText.text = data.mGemPro.tDesc;
    }

    public void InitGemNum()
    {
        int num = 0;
        foreach (EquipSlotData esd in equipData.mEquipSlotDataList)
        {
            num += esd.mIsOpen ? 1 : 0;
        }
        // Shows inserted gems over open slots; e.g. two gems in three open slots reads (2/3).
        equipGemState.text = "已镶嵌(" + gemDict.Count + "/" + num + ")";
    }

    public void SendPack(int gemId, int seatId)
    {
        Singleton<SendPacket>.Instance.EQUIP_ADD_GEM(equipData.GetId(), gemId, seatId);
        
    }
    public void RefeshInf()
    {
        HeroData heroData = equipData.GetHeroData();
        Init(equipData);
        SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
        SelectHeroManager.instance.heroShowManager.UpdateHero(equipData.GetTroopSeat());
        equipmentManager.Init(equipData);
        equipmentManager.InitGem();
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.EQUIP_ADD_GEM:
                RefeshInf();
                break;
            case Opcodes.EQUIP_REMOVE_GEM:
                RefeshInf();
                // After a removal reply the panel is rebuilt first, then the remembered position
                // clears its own gem; without a stored position, only a log line is written.
                if (thisPosition != null)
                {
                    thisPosition.RemoveGem();
                }
                else
                {
                    Debuger.Log("position为空");
                }
                break;
        }
    }
}
