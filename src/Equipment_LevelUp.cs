/*
 * Equipment level-up panel. Init fills the labels from an EquipData, and the confirm button checks
 * the level cap and silver cost before sending the upgrade. Each EQUIP_UP_LV reply raises
 * levelCount, reruns Init through Refresh and opens a level-up popup. The progress bar runs one
 * full sweep per counted reply, so several quick replies queue several sweeps rather than starting
 * parallel chains.
 */
using UnityEngine;
using System.Collections;

public class Equipment_LevelUp : MonoBehaviour
{
    public EquipmentManager equipmentManager;
    public EquipData equipData;
    public UISprite equipPic;
    public UILabel equipName;
    public UILabel equipLevel;
    public UILabel equipAtk;
    public UILabel Store;
    public UILabel Cast;
    public UIButton ConfirmBtn;
    public UIProgressBar ProgressBar;
    public GameObject trans; 
    /// <summary>
    /// Replies not yet shown as a full progress-bar sweep.
    /// </summary>
    private int levelCount = 0;
    private bool isAnimation = false;
    /// <summary>
    /// The bar grows by this much every 0.02 s step, so about 20 steps fill it.
    /// </summary>
    float num = 0.05f;

    public void Init(EquipData data)
    {
        if (data == null) { Cast.text = "读取装备错误"; return; }

        equipData = data;

        KitBagAtlasManager.Instance.SetSprite(equipPic, data.GetImg());
        equipPic.spriteName = data.mEquipPro.tImg;
        equipName.text = data.mEquipPro.mCommonColorTypePro.tRGBColor + data.mEquipPro.GetName();
        Store.text = "金币存量 :" + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER);
        equipLevel.text = "等级" + data.tLv + "→" + (data.tLv + 1);
        if (equipData.IsLvFull()) { equipLevel.text = "达到玩家等级上限"; }
        if (data.tLv < data.mEquipPro.tMaxLv)
        {
            // The cost is read from the level table at the current level, so an item at level 5
            // pays the cost stored at index 5. The amount gets NGUI red markup when the player's
            // silver is below it.
            Cast.text = "金币消耗 : " + (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER) < Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[data.tLv].tEquipLvUpCostSliver ? "[FF0000]" : string.Empty) + Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[data.tLv].tEquipLvUpCostSliver.ToString();
            equipAtk.text = string.Empty;
            // Lists each gem effect's value at the current level and at the next level, one line
            // per effect.
            for (int i = 0; i < data.mEquipPro.mGemEffectProList.Count; i++)
            {
                equipAtk.text += data.mEquipPro.mGemEffectProList[i].tDesc + "+" + data.mEquipPro.mGemEffectProList[i].GetIntValue(data.tLv) + "→" +
                                 data.mEquipPro.mGemEffectProList[i].GetIntValue(data.tLv + 1) +
                                 "\n";
            }
        }
        else
        {
            equipLevel.text = "达到玩家等级上限";
            Cast.text = "升级花费 :已满级";
            equipAtk.text = string.Empty;
            equipAtk.text = data.mEquipPro.GetName() + data.GetThisLvValue;
        }

    }
    void Start()
    {
        UIEventListener.Get(ConfirmBtn.gameObject).onClick = LevelUp;
    }
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
        PacketManager.ErrOnReceiveEvent += OnRrr;
        // Unity stops coroutines when the object is disabled, so an animation that was running
        // resumes here.
        if (isAnimation)
        {
            StartCoroutine(AddSoldier(1f));
        }
    }
    void OnRrr(Opcodes protocolID)
    {       
        switch (protocolID)
        {
            case Opcodes.EQUIP_UP_LV:break;              
        }
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
        PacketManager.ErrOnReceiveEvent -= OnRrr;
    }
    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.EQUIP_UP_LV:
                levelCount++;
                if (!isAnimation)
                {
                    // Only one animation chain runs; a reply that arrives during a sweep only
                    // raises levelCount.
                    StartCoroutine(AddSoldier(1f));
                }
                Refresh();
                GameObject go = Resources.Load("PopView/Lobby/LevelUpPanel", typeof(GameObject)) as GameObject;
                NGUITools.AddChild(trans, go);
                break;
        }

    }
    void LevelUp(GameObject go)
    {
        if (equipData.IsLvFull())
        {
            GlobalModule.Instance.ShowTextTips("到达玩家等级上限");
            return;
        }
        // The request goes out only when IsRequestEnough accepts the silver cost; Refresh is
        // passed to it as a callback.
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[equipData.tLv].tEquipLvUpCostSliver, Refresh)) Singleton<SendPacket>.Instance.EQUIP_UP_LV(equipData.tEquipId);
    }
    IEnumerator AddSoldier(float p)
    {
        isAnimation = true;
        ProgressBar.value += num;
        yield return new WaitForSeconds(0.02f);
        // With p = 1 the two branches cover every value. Below 1, another step is scheduled;
        // otherwise the bar resets, one queued level is used, and the chain either starts the next
        // sweep or clears isAnimation. Example: two replies give levelCount 2, two sweeps run, and
        // the count ends at 0.
        if (ProgressBar.value < p)
        {
            StartCoroutine(AddSoldier(p));
        }
        else if (ProgressBar.value >= 1)
        {
            ProgressBar.value = 0;

            levelCount--;

            if (levelCount > 0)
            {
                StartCoroutine(AddSoldier(p));
            }
            else
            {
                isAnimation = false;
            }
        }
    }
    void Refresh()
    {
        // Hero data is taken before Init reruns; the hero view and the equipment manager are then
        // redrawn for the same equipment.
        HeroData heroData = equipData.GetHeroData();
        Init(equipData);
        SelectHeroManager.instance.UpdateHeroPosition(heroData.tHeroId);
        SelectHeroManager.instance.heroShowManager.UpdateHero(equipData.GetTroopSeat());
        equipmentManager.Init(equipData);


    }
}
