/*
 * Drives the equipment detail panel and three side panels for levelling up, evolving and gem
 * filling. Each button handler slides EquipDetail aside and toggles its own panel's TweenPosition.
 * When that panel is opening, the handler reverses the other two so only one is out, and
 * EquipDetail slides back once all three point Reverse. Init fills the name, up to three effect
 * lines, level text, gem rows and the level-up, evolve and fillable-gem hints. Init reruns when
 * the server confirms a gem insert, and InitGem rebuilds the draggable list of owned gems.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentManager : MonoBehaviour
{
    public UIButton fillBtn;
    public UIButton offBtn;
    public UIButton levelUpBtn;
    public UIButton composeBtn;
    public UISprite icon;
    public UILabel EquipName;
    public UILabel EquipLevel;
    public UILabel EquipAtk;
    public UISprite backGroud;
    public MySlotEquip mySlotEquip;
    public EquipData equipData;
    public Equipment_LevelUp equipment_LevelUp;
    public Equipment_Evolve equipment_Evolve;  //进化
    public NewEquip_Gem equipment_Gem;
    public GemDes[] equipGem;
    public GameObject GemGrid;
    public GameObject prefab;
    public GameObject EquipDetail;
    public GameObject GemList;
    public GameObject CanFillSprite;
    public UILabel CanFillNumber;
    public GameObject IsCanLp;   //lp是能否升级的标记
    public GameObject IsCanEvo;
    public UILabel atk2;
    public UILabel atk3;

    void Start()
    {
        UIEventListener.Get(backGroud.gameObject).onClick = Close;
        UIEventListener.Get(offBtn.gameObject).onClick = OffEquip;
        UIEventListener.Get(levelUpBtn.gameObject).onClick = levelUp;
        UIEventListener.Get(composeBtn.gameObject).onClick = Compose;
        UIEventListener.Get(fillBtn.gameObject).onClick = FillGem;
    }
    void FillGem(GameObject go)
    {
        EquipDatailMoveFoward();
        // The panel is activated before toggling because an inactive object does not run its
        // tween. Direction is read after Toggle, so Forward below means the panel is now opening.
        if (!equipment_Gem.gameObject.activeSelf)
            equipment_Gem.gameObject.SetActive(true);
        equipment_Gem.gameObject.GetComponent<TweenPosition>().Toggle();
        if (equipment_Gem.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Forward)
        {
            equipment_Evolve.GetComponent<TweenPosition>().PlayReverse();
            equipment_LevelUp.GetComponent<TweenPosition>().PlayReverse();
        }
        // Init runs on every click, including the one that closes the panel, so the panel's
        // contents track the current equipData.
        equipment_Gem.Init(equipData);
        EquipDatailMoveReverse();
    }
    void Compose(GameObject go)
    {
        // Equipment without a next pro cannot evolve, so the player gets a tip and no panel moves.
        if (equipData.mEquipPro.NextPro == null)
        {
            GlobalModule.Instance.ShowTextTips("装备已经不能进化了");
            return;
        }

        EquipDatailMoveFoward();
        if (!equipment_Evolve.gameObject.activeSelf)
            equipment_Evolve.gameObject.SetActive(true);
        equipment_Evolve.gameObject.GetComponent<TweenPosition>().Toggle();
        if (equipment_Evolve.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Forward)
        {
            equipment_Gem.GetComponent<TweenPosition>().PlayReverse();
            equipment_LevelUp.GetComponent<TweenPosition>().PlayReverse();
        }

        equipment_Evolve.Init(equipData);
        // The evolve panel gets this back-reference so its EQUIP_TURN reply can rerun Init on this
        // manager.
        equipment_Evolve.equipmentManager = this;
        EquipDatailMoveReverse();
    }

    void levelUp(GameObject go)
    {
        EquipDatailMoveFoward();
        if (!equipment_LevelUp.gameObject.activeSelf)
            equipment_LevelUp.gameObject.SetActive(true);
        equipment_LevelUp.gameObject.GetComponent<TweenPosition>().Toggle();
        if(equipment_LevelUp.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Forward)
        {
            equipment_Gem.GetComponent<TweenPosition>().PlayReverse();
            equipment_Evolve.GetComponent<TweenPosition>().PlayReverse();
        }
        equipment_LevelUp.Init(equipData);
        equipment_LevelUp.equipmentManager = this;
        EquipDatailMoveReverse();
    }

    void OffEquip(GameObject go)
    {
        mySlotEquip.RemoveEquip();
        PopViewManager.ClosePopPanel(gameObject);
    }

    void Close(GameObject go)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.OtherAudioPathList.ButtonCloseAudio);
        PopViewManager.ClosePopPanel(gameObject);
    }

    /// <summary>
    /// Read-only variant that hides all four action buttons and both hint markers after the normal
    /// Init. The order matters because Init's IsCanShow would switch the markers back on.
    /// </summary>
    public void InitArenaShow(EquipData data)
    {
        Init(data);
        composeBtn.gameObject.SetActive(false);
        fillBtn.gameObject.SetActive(false);
        levelUpBtn.gameObject.SetActive(false);
        offBtn.gameObject.SetActive(false);
        IsCanEvo.SetActive(false);
        IsCanLp.SetActive(false);
    }

    public void Init(EquipData data)
    {
        equipData = data;
        KitBagAtlasManager.Instance.SetSprite(icon, data.GetImg());
        icon.spriteName = data.mEquipPro.tImg;
        EquipName.text = data.mEquipPro.mCommonColorTypePro.tRGBColor + data.mEquipPro.GetName();
        string s = string.Empty;
        atk2.gameObject.SetActive(false);
        atk3.gameObject.SetActive(false);
        // The first effect entry is shown unconditionally, so the effect list must not be empty;
        // each value is computed for the current level.
        EquipAtk.text = data.mEquipPro.mGemEffectProList[0].tDesc + "+" + data.mEquipPro.mGemEffectProList[0].GetIntValue(data.tLv);
        // Two entries add the second line, and three add the second and third; any other count
        // leaves both extra lines hidden as set above.
        if (data.mEquipPro.mGemEffectProList.Count == 2)
        {
            atk2.gameObject.SetActive(true);
            atk2.text = data.mEquipPro.mGemEffectProList[1].tDesc + "+" + data.mEquipPro.mGemEffectProList[1].GetIntValue(data.tLv);
        }
        if (data.mEquipPro.mGemEffectProList.Count == 3)
        {
            atk2.gameObject.SetActive(true);
            atk3.gameObject.SetActive(true);
            atk2.text = data.mEquipPro.mGemEffectProList[1].tDesc + "+" + data.mEquipPro.mGemEffectProList[1].GetIntValue(data.tLv);
            atk3.text = data.mEquipPro.mGemEffectProList[2].tDesc + "+" + data.mEquipPro.mGemEffectProList[2].GetIntValue(data.tLv);
        }
       
        if (data.tLv < data.mEquipPro.tMaxLv)
        {
            EquipLevel.text = data.tLv.ToString() + "级";
        }
        else
        {
            EquipLevel.text = "达到玩家等级上限";
        }
        // Gem rows are filled for the first three slots whether or not each slot is open.
        for (int i = 0; i < 3; i++)
        {
            equipGem[i].Init(data.mEquipSlotDataList[i].mGemData);
        }
        // Both hint checks read equipData, so they run last, after it was set at the top.
        IsCanShow();
        IsCanFillGem();
    }

    /// <summary>
    /// Copies the equipment's level-up and evolve flags onto the two hint markers; it also runs
    /// alone when a hero is added.
    /// </summary>
    void IsCanShow()
    {
        if (equipData.IsCanLevelUp)
        {
            IsCanLp.SetActive(true);
        }
        else
        {
            IsCanLp.SetActive(false);
        }

        if (equipData.IsCanEvolve)
        {
            IsCanEvo.SetActive(true);
        }
        else
        {
            IsCanEvo.SetActive(false);
        }
    }
    public void InitGem()
    {
        // Destroy is deferred to the end of the frame, so destroying children while iterating them
        // is allowed, though the old items still exist this frame.
        foreach (Transform child in GemGrid.transform)//ui会来回创建，所以destroy之前的。
        {
            Object.Destroy(child.gameObject);
        }
        List<GemData> gemDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGem();
       
        foreach (GemData gemData in gemDataList)
        {
            if (gemData.tIsTemp == 1)
            {
                continue;
            }
            GameObject gridTest = NGUITools.AddChild(GemGrid, prefab);
            // Each item gets a horizontal-only drag component and, through its BagSlot, a
            // back-reference to this manager.
            GemDropItem di = gridTest.AddComponent<GemDropItem>();
            di.restriction = UIDragDropItem.Restriction.Horizontal;
            BagSlot bagSlot = gridTest.GetComponent<BagSlot>();
            bagSlot.Init(gemData);
            bagSlot.equipmentManager = this;
        }
        UIGrid grid = GemGrid.GetComponent<UIGrid>();
        // Asks UIGrid to lay out the new children on its next update instead of at once.
        grid.repositionNow = true;
    }
    void EquipDatailMoveFoward()
    {
        EquipDetail.GetComponent<TweenPosition>().PlayForward();

    }
    /// <summary>
    /// Slides the detail view back only when all three side panels point Reverse, meaning the last
    /// click closed the only open panel. E.g. clicking Level Up twice opens and then closes it, and
    /// only the second click returns the detail view.
    /// </summary>
    void EquipDatailMoveReverse()
    {
        if (equipment_LevelUp.gameObject.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse && equipment_Evolve.gameObject.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse && equipment_Gem.gameObject.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse)
        {
            EquipDetail.GetComponent<TweenPosition>().PlayReverse();

        }
    }
    /// <summary>
    /// These three helpers deactivate a side panel only when its tween points Reverse, so a closing
    /// panel can be switched off while an open one is left alone.
    /// </summary>
    public void equipment_LevelUpFalse()
    {
        if (equipment_LevelUp.gameObject.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse)
        {
            equipment_LevelUp.gameObject.SetActive(false);
        }
    }

    public void equipment_EvolveFalse()
    {
        if (equipment_Evolve.gameObject.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse)
        {
            equipment_Evolve.gameObject.SetActive(false);
        }
    }

    public void equipment_GemFalse()
    {
        if (equipment_Gem.gameObject.GetComponent<TweenPosition>().direction == AnimationOrTween.Direction.Reverse)
        {
            equipment_Gem.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The handler is attached only while enabled, so a hidden panel ignores packets and the static
    /// event keeps no reference to it after disable.
    /// </summary>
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
        // A gem insert rebuilds the whole view; adding a hero only rechecks the level-up and
        // evolve hints.
        switch (opCode)
        {
            case Opcodes.EQUIP_ADD_GEM:
                Init(equipData);
                break;
            case Opcodes.HERO_ADD:
                IsCanShow();
                break;
        }
    }

    /// <summary>
    /// Counts open slots that the bag could improve. An empty slot needs a level-1 gem of the type
    /// listed for that slot index in tGemIdType; a filled slot needs a same-type gem one level
    /// higher. It counts slots, not gems: e.g. with three open slots, an empty first slot whose
    /// level-1 gem is owned, a level-2 gem in the second with level 3 owned, and a third with no
    /// next level, the count is 2.
    /// </summary>
    void IsCanFillGem()
    {
        // The dictionary values are copied into lists so List.Find can search them.
        List<GemPro> gemProList = new List<GemPro>(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemProList.Values);
        List<GemData> gemDataList = new List<GemData>(Singleton<UserDataManager>.Instance.mKitBagDataManager.mGemDataList.Values);
        int count = 0;       
        for (int i = 0; i < equipData.mEquipSlotDataList.Length; i++)
        {
            //判断这个孔有没有开启
            if (!equipData.mEquipSlotDataList[i].mIsOpen)
            {
                continue;
            }
            //这个孔没有镶嵌宝石
            if (equipData.mEquipSlotDataList[i].mGemData == null) 
            {
                GemPro gem = gemProList.Find(
                    delegate(GemPro a)
                    {
                        return (int)a.tGemTypeId == equipData.mEquipPro.tGemIdType[i] && a.tLevel == 1;
                    }
                    );
                if (gem == null)
                {
                    continue;
                }
                GemData data = gemDataList.Find(
                  delegate(GemData a)
                  {
                      return a.mGemPro.GetId() == gem.GetId();
                  }
                  );
                 
                if (data != null)
                {
                    count++; 
                }
            }
            //这个孔已经镶嵌了宝石
            else
            {
                GemPro gem = gemProList.Find(
                    delegate(GemPro a)
                    {                        
                        return a.tGemTypeId == equipData.mEquipSlotDataList[i].mGemData.mGemPro.tGemTypeId && a.tLevel == equipData.mEquipSlotDataList[i].mGemData.mGemPro.tLevel + 1;
                    }
                    );
                if (gem == null)
                {
                    continue;
                }
                GemData data = gemDataList.Find(
                  delegate(GemData a)
                  {
                      return a.mGemPro.GetId() == gem.GetId();
                  }
                  );
                if (data != null)
                {
                    count++;
                }
            }
        }
        // A zero count hides the badge; otherwise the badge shows the number.
        if (count == 0)
        {
            CanFillSprite.SetActive(false);
        }
        else
        {
            CanFillSprite.SetActive(true);
            CanFillNumber.text = count.ToString();
        }
    }
}
