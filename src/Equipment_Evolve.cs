/*
 * Runs the evolution panel. Init shows the equipment's next picture, the cost and price icon, and
 * lays out one to three EvolvePosition prefabs from the equip-train manager's show data, plus one
 * for the equipment itself when there are fewer than three. ConfirmEvolve records the
 * pre-evolution state and sends EQUIP_TURN once the silver check passes. The EQUIP_TURN reply
 * refreshes this panel, the hero views and the owning EquipmentManager, then opens the success
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Equipment_Evolve : MonoBehaviour {

    /// <summary>
    /// Set by EquipmentManager each time it opens this panel; OnReceive needs it to rerun the
    /// manager's Init.
    /// </summary>
    public EquipmentManager equipmentManager;
    public EquipData equipData;//突破装备
    public UISprite line1;
    public UISprite line2;
    public Transform trans1;
    public Transform trans2;
    public Transform trans3;
    public GameObject step1;
    public GameObject step2;
    public EvolvePosition prefab;
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UISprite beforePic;
    public UISprite AfterPic;
    public UISprite AfterPic2;
    public UIButton ConfirmBtn;
    public UILabel EvolveCast;
    public UISprite Sliver;
    public UISprite god;
    /// <summary>
    /// Every prefab spawned under step1 is stored here so the next Init can destroy the previous
    /// layout before drawing a new one.
    /// </summary>
    private List<GameObject> prefabList = new List<GameObject>();
    void Start()
    {
        UIEventListener.Get(toggle1.gameObject).onClick = ShowStep1;
        UIEventListener.Get(ConfirmBtn.gameObject).onClick = ConfirmEvolve;
        toggle2.gameObject.SetActive(false);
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
            case Opcodes.EQUIP_TURN:
                
                // The after-state is recorded and every view refreshed before the success popup is
                // created, and the popup then reads the stored before-state in its own Init.
                Singleton<UserDataManager>.Instance.mKitBagDataManager.InitAfterEquipTurnSuccessMsg(equipData);
                HeroData heroData = equipData.GetHeroData();
                Init(equipData);
                SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
                SelectHeroManager.instance.heroShowManager.UpdateHero(equipData.GetTroopSeat());
                equipmentManager.Init(equipData);
                GameObject go = PopViewManager.CreatePopPanel("Lobby/EquipEvolveSuccess");
                go.GetComponent<EquipEvolveSuccess>().Init(equipData);
                break;
        }
    }

    void ConfirmEvolve(GameObject go)
    {
        // The before-state is captured ahead of the request so the success popup can compute the
        // stat as it was before the turn.
        Singleton<UserDataManager>.Instance.mKitBagDataManager.InitBeforeEquipTurnSuccessMsg(equipData);
        // When the silver check fails, nothing is sent here; the delegate handed to the check
        // holds the same EQUIP_TURN send.
        if (!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, equipData.mEquipPro.tTurnCostPrice, delegate() { Singleton<SendPacket>.Instance.EQUIP_TURN(equipData.GetId()); } ))
        {
            return;
        }
        Singleton<SendPacket>.Instance.EQUIP_TURN(equipData.GetId());
    }

    public void Init(EquipData data)
    {
        // Old prefabs are cleared before the null check, so a null call still empties the layout.
        foreach (GameObject prefab in prefabList)
        {
            Object.Destroy(prefab);
        }
        prefabList.Clear();
        if (data == null)
        {
            Debuger.LogError("EquipData is null");
            return;
        }
        equipData = data;
        KitBagAtlasManager.Instance.SetSprite(beforePic, data.mEquipPro.GetNextPic());
        beforePic.spriteName = data.mEquipPro.GetNextPic();
        KitBagAtlasManager.Instance.SetSprite(AfterPic, data.mEquipPro.GetNextPic());
        AfterPic.spriteName = data.mEquipPro.GetNextPic();
        KitBagAtlasManager.Instance.SetSprite(AfterPic2, data.mEquipPro.GetNextPic());
        AfterPic2.spriteName = data.mEquipPro.GetNextPic();
        // The cost is prefixed with the NGUI red colour code when the player's silver is below the
        // price.
        EvolveCast.text = "进化消耗 :" +
            (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) < data.mEquipPro.tTurnCostPrice ? "[FF0000]" : string.Empty)
            + data.mEquipPro.tTurnCostPrice.ToString();
        // Any price type other than silver shows the gold icon.
        if (data.mEquipPro.tTurnPriceType == PriceType.PRICE_TYPE_SLIVER)
        {
            Sliver.enabled = true;
            god.enabled = false;
        }
        else
        {
            Sliver.enabled = false;
            god.enabled = true;
        }


        List<EquipTurnShowData> equipTurnDataShowList = Singleton<UserDataManager>.Instance.mEquipTrainDataManager.GetEquipTurnShowDataList(data);
        // With no show data, both line sprites are cleared and no prefabs are drawn; counts above
        // three fall through the switch and also draw nothing.
        if(equipTurnDataShowList.Count == 0)
        {
            line2.spriteName = string.Empty;
            line1.spriteName = string.Empty;
            return;
        }
        switch (equipTurnDataShowList.Count)
        {
            case 1:
                CastOne(equipTurnDataShowList);
                break;
            case 2:
                CastTwo(equipTurnDataShowList);
                break;
            case 3:
                CastThree(equipTurnDataShowList);
                break;
        }
    }

    /// <summary>
    /// Three entries fill trans1, trans2 and trans3 in list order under the three-way line, which
    /// leaves no position for the equipment itself.
    /// </summary>
    void CastThree(List<EquipTurnShowData> list)
    {
        line2.spriteName = "3ge";
        line1.spriteName = string.Empty;
        //几个地方分别显示一个预置
        GameObject obj1 = NGUITools.AddChild(step1, prefab.gameObject);
        prefabList.Add(obj1);
        obj1.transform.position =trans1.position;
        EvolvePosition evolvePosition1 = obj1.GetComponent<EvolvePosition>();
        evolvePosition1.equipment_Evolve = this;
        evolvePosition1.Init(list[0]);
        GameObject obj2 = NGUITools.AddChild(step1, prefab.gameObject);
        prefabList.Add(obj2);
        obj2.transform.position = trans2.position; 
        EvolvePosition evolvePosition2 = obj2.GetComponent<EvolvePosition>();
        evolvePosition2.equipment_Evolve = this;
        evolvePosition2.Init(list[1]);
        GameObject obj3 = NGUITools.AddChild(step1, prefab.gameObject);
        prefabList.Add(obj3);
        obj3.transform.position = trans3.position;
        EvolvePosition evolvePosition3 = obj3.GetComponent<EvolvePosition>();
        evolvePosition3.equipment_Evolve = this;
        evolvePosition3.Init(list[2]);
    }
    
    /// <summary>
    /// Two entries take trans2 and trans3, and ShowSelf puts the equipment at trans1.
    /// </summary>
    void CastTwo(List<EquipTurnShowData> list)
    {
        line2.spriteName = "3ge";
        //几个地方分别显示一个预置
        GameObject obj1 = NGUITools.AddChild(step1, prefab.gameObject);
        prefabList.Add(obj1);
        obj1.transform.position = trans2.position;
        EvolvePosition evolvePosition1 = obj1.GetComponent<EvolvePosition>();
        evolvePosition1.equipment_Evolve = this;
        evolvePosition1.Init(list[0]);
        GameObject obj2 = NGUITools.AddChild(step1, prefab.gameObject);
        prefabList.Add(obj2);
        obj2.transform.position = trans3.position;
        EvolvePosition evolvePosition2 = obj2.GetComponent<EvolvePosition>();
        evolvePosition2.equipment_Evolve = this;
        evolvePosition2.Init(list[1]);
        ShowSelf();
    }

    /// <summary>
    /// One entry takes trans3 under the two-way line, and ShowSelf fills trans1.
    /// </summary>
    void CastOne(List<EquipTurnShowData> list)
    {
        line2.spriteName = "2ge";
        //几个地方分别显示一个预置
        GameObject obj1 = NGUITools.AddChild(step1, prefab.gameObject);
        prefabList.Add(obj1);
        obj1.transform.position = trans3.position;
        EvolvePosition evolvePosition1 = obj1.GetComponent<EvolvePosition>();
        evolvePosition1.equipment_Evolve = this;
        evolvePosition1.Init(list[0]);
       
        ShowSelf();
    }

    /// <summary>
    /// Draws the current equipment at trans1; unlike the cost entries, it is given no
    /// equipment_Evolve reference.
    /// </summary>
    void ShowSelf()
    {
        GameObject obj1 = NGUITools.AddChild(step1, prefab.gameObject);
        prefabList.Add(obj1);
        obj1.transform.position = trans1.position;
        EvolvePosition evolvePosition1 = obj1.GetComponent<EvolvePosition>();
        evolvePosition1.Init(equipData);
    }

    /// <summary>
    /// Returns to the cost layout and hides the second tab.
    /// </summary>
    public void ShowStep1(GameObject go)
    {
        toggle1.value = true;
        toggle2.gameObject.SetActive(false);
        step1.SetActive(true);
        step2.SetActive(false);
    }

    /// <summary>
    /// Switches to the second step, fills its PropLootManager with the chosen entry and shows that
    /// entry's card image in AfterPic.
    /// </summary>
    public void ShowStep2(EquipTurnShowData equipTurnShowData)
    {
        toggle2.value = true;
        step2.SetActive(true);
        step1.SetActive(false);
        PropLootManager propLootManager = step2.GetComponent<PropLootManager>();
        propLootManager.Init(equipTurnShowData);
        toggle2.gameObject.SetActive(true);
        KitBagAtlasManager.Instance.SetSprite(AfterPic, equipTurnShowData.offerPro.mCard.GetImg());
        AfterPic.spriteName = equipTurnShowData.offerPro.mCard.GetImg();
    }
}
